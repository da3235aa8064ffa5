/*
 * Upgrade shop that spends gold on levelled player attributes. Start pauses a running game and
 * draws every slot through Refresh. An upgrade button maps to a prop id, and Upgrade checks that
 * prop against the config's max level and next-level cost before it charges UserData and saves.
 * When gold runs short, it opens the money-gold pop-up instead. Close sets the game state back to
 * run, so that OnDestroy can resume time.
 */
using UnityEngine;

public class GoldShop : MonoBehaviour
{
	public UIPanel[] items;
	public UILabel[] price_labels;
	public UILabel[] level_labels;
	public UISprite[] levelbar_sprites;
	public UILabel gold_num_label;
	public UISprite[] icons;
	public UILabel[] title_labels;
	
	UIManager.GameState preGameState = UIManager.GameState.run;
	
	/// <summary>
	/// Converts a slot index to a prop id by adding 11, so slot 0 is prop 11 and slot 5 is prop 16.
	/// </summary>
	public int GoldShopIdxToPropId(int idx)
	{
		return idx+11;
	}
	
	void Awake()
	{
		Debug.Log("GoldShop awake");
	}
	
	// Use this for initialization
	void Start ()
	{
		Debug.Log("GoldShop start");
	
		// Pausing happens only when entering from the run state, and the state is marked Shop so
		// that OnDestroy leaves time paused.
		if(UIManager.gameState == UIManager.GameState.run)
		{
			preGameState = UIManager.gameState;
			UIManager.gameState = UIManager.GameState.Shop;
			Time.timeScale = 0.0f;
		}
	
		Refresh ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Close();
		}
	}
	
	void OnDestroy()
	{
		if(UIManager.gameState == UIManager.GameState.run)
		{
			Time.timeScale=1.0f;
		}
	}
	
	public void Refresh()
	{
		for(int i=0;i<items.Length;i++)
		{
			int prop_id = GoldShopIdxToPropId(i);
			int level = UserData.Instance.player_attribute.getAttributeLevelByPropId(prop_id);
			int max_level = ((GoldProp)GoldPropConfig.Instance.gold_prop_list[prop_id]).max_level;
			level_labels[i].text = level+"/"+max_level;
		
			// The price shown is for the next level, capped at the max: level 3 of 5 shows the
			// level-4 cost, and level 5 of 5 shows the level-5 cost again.
			int goalLevel = 0;
			if(level+1>max_level)
			{
				goalLevel = max_level;
			}
			else
			{
				goalLevel = level+1;
			}
			PropLevel prop = GoldPropConfig.Instance.GetGoldPropByPropAndLevel(prop_id,goalLevel);
			price_labels[i].text = prop.cost.ToString()+"\n"+((GoldProp)GoldPropConfig.Instance.gold_prop_list[prop_id]).unit;
			// The float cast stops integer division from truncating the fill to zero; level 3 of 5
			// fills 0.6.
			levelbar_sprites[i].fillAmount= (float)level/max_level;
			title_labels[i].text = ((GoldProp)GoldPropConfig.Instance.gold_prop_list[prop_id]).name;
		}
		gold_num_label.text = UserData.Instance.player_gold_num.ToString();
	}
	
	void ButtonMessage(GameObject obj)
	{
		string objName = obj.name;
		switch(objName)
		{
			case "Button1":
			case "Button2":
			case "Button3":
			case "Button4":
			case "Button5":
			case "Button6":
				// "Button4".Substring(6) is "4", which Upgrade turns into slot 3 and prop 14.
				int idx = int.Parse(objName.Substring(6));
				Upgrade(idx);
				Refresh();
				break;
			case "Close":
				Close();
				break;
			case "MoreGold":
				MoreGold();
				break;
		}
	}
	
	void MoreGold()
	{
		UIManager.UIManagerScript.ShowMoneyGoldShop("GoldShop",UIManager.gameState,transform.localPosition.z-5);
	}
	
	void Close()
	{
		Debug.Log("GoldShop close");
		if(preGameState == UIManager.GameState.run)
		{
			Debug.Log("preGameState == UIManager.GameState.run");
			// Setting run before destroying lets OnDestroy see run and put Time.timeScale back to
			// 1.
			UIManager.gameState = UIManager.GameState.run;
			UIManager.UIManagerScript.CloseBackGround();
			NGUITools.Destroy(this.gameObject);
		}
		else
		{
			Debug.Log("preGameState != UIManager.GameState.run");
			NGUITools.Destroy(this.gameObject);		
		}
	}
	
	void Upgrade(int idx)
	{
		int prop_id = GoldShopIdxToPropId(idx-1);
		int max_level = ((GoldProp)GoldPropConfig.Instance.gold_prop_list[prop_id]).max_level;
		int level = UserData.Instance.player_attribute.getAttributeLevelByPropId(prop_id);
		Debug.Log("level:"+level);
		Debug.Log("idx:"+idx);
		Debug.Log("prop_id:"+prop_id);
	
		// Fully upgraded props are ignored, so the cost lookup for level+1 never goes past
		// max_level.
		if(level>=max_level)
		{
			return;
		}
		
		PropLevel prop = GoldPropConfig.Instance.GetGoldPropByPropAndLevel(prop_id,level+1);
		// With enough gold, the cost is deducted, the new level and its ratio are stored, the
		// attributes are recomputed and then the save is written, so the saved data already holds
		// the new level.
		if(UserData.Instance.player_gold_num>=prop.cost)
		{
			UserData.Instance.player_gold_num-=prop.cost;
			UserData.Instance.player_attribute.setAttributeByPropId(prop_id,level+1,prop.ratio);
			UserData.Instance.player_attribute.RefreshAttributes();
			GameData.Instance.WriteUserData();
		}
		else
		{
			// Without enough gold, this opens the money-gold shop, tells it to return to
			// "GoldShop", and places it at a z 5 lower than this panel's.
			UIManager.UIManagerScript.ShowPopUpShop("MoneyGoldShop","GoldShop",UIManager.gameState,transform.localPosition.z-5);
		}
	}
}
