/*
 * Pop-up that confirms buying the single prop named by prop_name. Start pauses time and asks the
 * SDK for a status code on the prop's id. From that code it shows one of four hint labels and one
 * of two confirm labels, each filled from a localized template. Confirm passes the purchase to the
 * SDK, MaiProp grants the prop and saves, and Close or Cancel resume time; every one of these ends
 * by destroying this object.
 */
using UnityEngine;

public class HintShop : MonoBehaviour {
	public static HintShop hintshop;
	public string prop_name;
	public string lastUI;
	public UIManager.GameState preGameState;
	public int money_gold_id;
	MoneyProp mp;
	MoneyGold mg;
	
	// Use this for initialization
	void Start ()
	{
		Time.timeScale = 0.0f;
		MoneyProp mp= MoneyPropConfig.Instance.getMoneyPropByPropName(prop_name);
			
			// Children are found by fixed paths under Camera/Anchor/ConfirmPanel, so renaming or
			// moving any of these nodes makes FindChild return null here.
			GameObject hintText0 = transform.FindChild("Camera").FindChild("Anchor").FindChild("ConfirmPanel").FindChild("Label").gameObject;
			GameObject hintText1 = transform.FindChild("Camera").FindChild("Anchor").FindChild("ConfirmPanel").FindChild("Label1").gameObject;
			GameObject hintText2 = transform.FindChild("Camera").FindChild("Anchor").FindChild("ConfirmPanel").FindChild("Label2").gameObject;
			GameObject hintText3 = transform.FindChild("Camera").FindChild("Anchor").FindChild("ConfirmPanel").FindChild("Label3").gameObject;
			
			GameObject confirmText0 = transform.FindChild("Camera").FindChild("Anchor").FindChild("ConfirmPanel").FindChild("Confirm").FindChild("Label").gameObject;
			GameObject confirmText1 = transform.FindChild("Camera").FindChild("Anchor").FindChild("ConfirmPanel").FindChild("Confirm").FindChild("Label1").gameObject;
			
			// The prop id, as a string, is both the call key and its only argument; only the first
			// comma-separated field of the reply is checked.
			string[] returnDataArray0 = UnityCallSDK.U3dCallSDKReturnString(MoneyPropConfig.Instance.StringToPropId(prop_name).ToString(),new string[]{MoneyPropConfig.Instance.StringToPropId(prop_name).ToString()}).Split(',');
		// Codes "2" and "3" show the second confirm label with hint labels 1 and 2; a reply
		// matching none of the three checks leaves every label as the prefab set it.
		if(returnDataArray0[0]=="2"||returnDataArray0[0]=="3")
		{
			confirmText0.SetActive(false);
			confirmText1.SetActive(true);
			
			hintText1.SetActive(true);
			hintText2.SetActive(true);
			hintText0.SetActive(false);
			hintText3.SetActive(false);
			
			Debug.Log ("1获取");
			// The "##" placeholder in the localized text is replaced by the prop's display name,
			// and the other two branches follow the same pattern.
			hintText1.GetComponent<UILabel>().text = UIManager.MultiLanguageMgr.GetComponent<Localization>().Get("GameShop.HintInfo1").Replace("##",mp.name);
	        
		}
		if(returnDataArray0[0]=="0")
		{
			this.gameObject.SetActive(true);
			
			confirmText0.SetActive(true);
			confirmText1.SetActive(false);
			
			hintText0.SetActive(true);
			hintText1.SetActive(false);
			hintText2.SetActive(false);
			hintText3.SetActive(false);
			
			Debug.Log ("2购买");
			hintText0.GetComponent<UILabel>().text = UIManager.MultiLanguageMgr.GetComponent<Localization>().Get("GameShop.HintInfo").Replace("##",mp.name);
		}
	    // Code "1" switches only labels 0 and 3, leaving labels 1 and 2 in whatever state the
	    // prefab gave them.
	    if(returnDataArray0[0]=="1")
		{
			this.gameObject.SetActive(true);
			
			confirmText0.SetActive(false);
			confirmText1.SetActive(true);
			
			hintText0 .SetActive(false);
			hintText3.SetActive(true);
			
			Debug.Log ("2购买");
			hintText3.GetComponent<UILabel>().text = UIManager.MultiLanguageMgr.GetComponent<Localization>().Get("GameShop.HintInfo2").Replace("##",mp.name);
		}
	}	
		
		
	
		
		
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void ButtonMessage(GameObject obj)
	{
		string objName = obj.name;
		switch(objName)
		{
			case "Confirm":
				Confirm();
				break;
			case "Cancel":
				Cancel();
				break;
		}
	}
	void Confirm()
	{
		// Time stays paused after the SDK call, unlike Cancel and Close, which set the scale back
		// to 1.
		UnityCallSDK.U3dCallSDK(MoneyPropConfig.Instance.StringToPropId(prop_name).ToString(),new string[]{"购买道具"});
		Time.timeScale = 0.0f;
		NGUITools.Destroy(this.gameObject);
	}
	
	public void MaiProp()
	{
		// Registers this object on MMPurchase.obj before granting, then reloads the prop and
		// money-gold entries into the fields.
		MMPurchase.obj=this.gameObject;
		
		mp = MoneyPropConfig.Instance.getMoneyPropByPropName(prop_name);
		mg = MoneyGoldConfig.Instance.getMoneyGoldByItemId(mp.prop_id);
		int prop_id=MoneyPropConfig.Instance.StringToPropId(prop_name);
		Debug.Log("prop_name"+prop_name);
		// Adds the prop by id, passing 4 and the config ratio, then saves so the grant is stored
		// before the pop-up closes.
		UserData.Instance.AddUserProp(prop_id,4,mp.ratio);
		GameData.Instance.WriteUserData();
		NGUITools.Destroy(this.gameObject);
	}
	public void Close()
	{
		Time.timeScale = 1.0f;
		NGUITools.Destroy(this.gameObject);
	}
	
	void Cancel()
	{
		Time.timeScale = 1.0f;
		NGUITools.Destroy(this.gameObject);
	}
	
	void OnDestroy()
	{
		if(UIManager.gameState == UIManager.GameState.run&&lastUI.Equals("GameScene"))
		{
		}
	}
}
