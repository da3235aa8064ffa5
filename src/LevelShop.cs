/*
 * Level purchase prompt that pauses the game while open. Confirm sends money_gold_id to the SDK,
 * while Close or Escape swaps to background 1 and the level screen; OnDestroy resumes time in
 * every case.
 */
using UnityEngine;

public class LevelShop : MonoBehaviour {
	public int money_gold_id = 1;
	// Use this for initialization
	void Start ()
	{
		Time.timeScale = 0.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Close();
		}
	}
	
	void ButtonMessage(GameObject obj)
	{
		string objName = obj.name;
		switch(objName)
		{
			case "Close":
				Close();
				break;
			case "Confirm":
				Confirm();
				break;
		}
	}
	
	void OnDestroy()
	{
				Time.timeScale = 1.0f;
	}
	
	public void Confirm()
	{
		// This only starts the SDK call, and the panel stays open afterwards.
		UnityCallSDK.U3dCallSDK(money_gold_id.ToString(),new string[]{"购买道具"});
	}
	
	public void Close()
	{
		UIManager.UIManagerScript.CloseBackGround();
		UIManager.UIManagerScript.ShowBackGround(1,0f);
		UIManager.UIManagerScript.ShowGameLevel();
		NGUITools.Destroy(this.gameObject);
	}

}
