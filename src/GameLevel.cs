/*
 * Level-selection screen: it works out the next unplayed sub level from saved progress, marks each
 * level flag and sub-level button as locked or unlocked, and on a click stores the chosen ids in
 * static fields before handing over to the loading screen. Those static ids and the sub-level info
 * outlive this panel; GameOver reads and advances them after a match. Start also raises six
 * gold-prop attributes to at least level 3 and saves.
 */
using UnityEngine;
using System.Collections;

public class GameLevel : MonoBehaviour {
	
	public UIAtlas atlas;
	
	/// <summary>
	/// Shared with GameOver, which replaces these with the following sub level when the player
	/// moves on.
	/// </summary>
	public static int current_level_id;
	public static int next_level_id;
	
	public static int next_sub_level_id;
	
	public static int current_sub_level_id;
	public static SubLevelInfo current_sub_level_info;
	
	public UISprite level_bar;
    public UILabel[] level_label;
	
	public GameObject[] levels;
	
	void Awake() {
		
	}
	
	void Start() {
		
        //刷新角色属性加成
        UserData.Instance.player_attribute.RefreshAttributes();

		current_sub_level_info = new SubLevelInfo();
		
		Hashtable ht = LevelConfig.Instance.getNextLevelAndSubLevelId( UserData.Instance.max_passed_level_id,  UserData.Instance.max_passed_sub_level_id);
		next_level_id = (int)ht["next_level_id"];
		next_sub_level_id = (int)ht["next_sub_level_id"];
			
		// Until a button is picked, the current ids point at the first sub level not yet passed.
		current_level_id = next_level_id;
		current_sub_level_id = next_sub_level_id;
	
		RefreshLevelInfo();


        for (int i = 0; i < 6; i++)
        {
            // Covers prop ids 11 to 16. Any attribute below level 3 is set to level 3 with that
            // level's ratio, and the save is written at once for each raised prop.
            int prop_id = 11 + i;
            int max_level = ((GoldProp)GoldPropConfig.Instance.gold_prop_list[prop_id]).max_level;
            int level = UserData.Instance.player_attribute.getAttributeLevelByPropId(prop_id);
            Debug.Log("level:" + level);
            Debug.Log("prop_id:" + prop_id);
            if (level < 3)
            {
                //直接平安无条件补发
                PropLevel propLevel= GoldPropConfig.Instance.GetGoldPropByPropAndLevel(prop_id, 3);

                UserData.Instance.player_attribute.setAttributeByPropId(prop_id, 3, propLevel.ratio);
                UserData.Instance.player_attribute.RefreshAttributes();
                GameData.Instance.WriteUserData();
            }
        }


		
	}
	
	void Update () {
		
	}
	
	/// <summary>
	/// A sub level is open when the next unplayed level is later than level_id, or is the same
	/// level and its next sub level is at or past sub_level_id. If the next ids are 3 and 1, all of
	/// level 2 is open, level 3 sub level 1 is open and level 3 sub level 2 is locked.
	/// </summary>
	private bool isSubLevelOpenForUser(int level_id, int sub_level_id) {
		Hashtable ht = LevelConfig.Instance.getNextLevelAndSubLevelId( UserData.Instance.max_passed_level_id,  UserData.Instance.max_passed_sub_level_id);
		int lid = (int)ht["next_level_id"];
		int lsid = (int)ht["next_sub_level_id"];
		if(lid > level_id)
			return true;
		if(lid == level_id && lsid >= sub_level_id)
			return true;
		return false;
	}
	
	private void RefreshLevelInfo() {
		
		Hashtable ht = LevelConfig.Instance.getNextLevelAndSubLevelId( UserData.Instance.max_passed_level_id,  UserData.Instance.max_passed_sub_level_id);
		int lid = (int)ht["next_level_id"];
        level_label[1].text = lid.ToString();
		
		for(int i = 0; i < levels.Length; i++) {
			// Each entry must be named Level_ followed by a number, or int.Parse throws. The flag
			// shows unlocked when the level's first sub level is open.
			int level_id = int.Parse( levels[i].name.Substring("Level_".Length) );
			GameObject flag_sprite = levels[i].transform.FindChild("Flag").gameObject;
			if(isSubLevelOpenForUser(level_id, 1)) {
				flag_sprite.GetComponent<UISprite>().spriteName = "level_unlocked";
			} else {
				flag_sprite.GetComponent<UISprite>().spriteName = "level_locked";
			}
			for(int sub_level_id = 1; sub_level_id <= LevelConfig.Instance.max_sub_level_num; sub_level_id++) {
				// Every child from SubLevel_1 to SubLevel_max_sub_level_num must exist, because
				// the lookup result is dereferenced without a check.
				GameObject button_sub_level = levels[i].transform.FindChild("SubLevel_" + sub_level_id).gameObject;
				if(isSubLevelOpenForUser(level_id, sub_level_id)) {
					button_sub_level.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "sublevel_unlocked";
				} else {
					button_sub_level.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "sublevel_locked";
				}
			}
		}
		
	}
	
	void ButtonMessage(GameObject obj) {
		switch (obj.name) {
			case "Close":
				Close();
				break;
			case "GoldShop":
				GoldShop();
				break;
			case "MoneyShop":
				MoneyShop();
				break;
			default:
				Debug.Log(obj.name);
                // A button named SubLevel_2 under a parent named Level_3 gives EnterSubLevel(3,
                // 2).
                if (obj.name.Contains("SubLevel_"))
                {
                    string sub_level = obj.name.Substring("SubLevel_".Length);
                    string level = obj.transform.parent.name.Substring("Level_".Length);
                    Debug.Log(level + ":" + sub_level);
                    int sub_level_id = int.Parse(sub_level);
                    int level_id = int.Parse(level);
                    EnterSubLevel(level_id, sub_level_id);
                }
                break;
		}
    }
	
	private void EnterSubLevel(int level_id, int sub_level_id) {
		// Clicks on locked sub levels are ignored. The ids are stored before the loading screen
		// appears, because the screens that follow read these static fields.
		if(isSubLevelOpenForUser(level_id, sub_level_id)) {
			current_level_id = level_id;
			current_sub_level_id = sub_level_id;
			current_sub_level_info = LevelConfig.Instance.getSubLevel(current_level_id, current_sub_level_id);
			UIManager.UIManagerScript.ShowLoading(this.transform.localPosition.z-25);
			NGUITools.Destroy(this.gameObject);
		} 
	}
	
	void Close() {
		NGUITools.Destroy(this.gameObject);
		UIManager.UIManagerScript.ShowBackGround(0,0);
		UIManager.UIManagerScript.ShowGameMenu();
	}
	
	void GoldShop() {
		UIManager.UIManagerScript.ShowBackGround(1,0);
		// The shop opens 5 units below this panel's z, and the level screen is not destroyed.
		UIManager.UIManagerScript.ShowGoldShop(this.transform.localPosition.z-5);
	}
	
	void MoneyShop() {
		UIManager.UIManagerScript.ShowBackGround(1,0);
		UIManager.UIManagerScript.ShowMoneyShop(this.transform.localPosition.z-5);
	}
	
}
