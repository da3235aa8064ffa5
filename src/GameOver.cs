/*
 * Result screen after a match. Start records a win, saves, and freezes time. Each button click
 * plays the panel tween in reverse and remembers its name, and AnimateFinished then runs the
 * matching action: reload scene 2 and go to level select, restart, or move on to the next sub
 * level through GameLevel's shared static ids. When the screen is destroyed, the background is
 * closed.
 */
using UnityEngine;
using System.Collections;

public class GameOver : MonoBehaviour {

    public static GameOver gameover = null;
	
	public UITweener tweenTrans;
	
	public  UIImageButton next_level_button;
	
	public UISprite result;
	AsyncOperation async = null;
	private int waveNum;

    public string lastUI;

    /// <summary>
    /// Starts as "init", so ButtonMessage ignores clicks until AnimateFinished first runs and
    /// clears the name to empty. After that, one click is accepted per tween.
    /// </summary>
    string buttonName = "init";
	
	void Awake() {
		
	}
	
	void Start() {
        UIManager.UIManagerScript.ShowBackGround(1,0.0f);
        if(UIManager.gameState == UIManager.GameState.GameOver)
        {
			result.ChangeSprite("lose_bg");
			next_level_button.transform.localScale = Vector3.zero;
			next_level_button.enabled = false;
        }
		if(UIManager.gameState == UIManager.GameState.GameWin)
		{
            // Only a win advances the saved progress. The save below runs for both wins and
            // losses.
            UserData.Instance.setPassedUserLevelAndSubLevelId(GameLevel.current_level_id, GameLevel.current_sub_level_id);
			result.ChangeSprite("win_bg");
			next_level_button.transform.localScale = Vector3.one;
			next_level_button.enabled = true;
		}
        GameData.Instance.WriteUserData();
		// Time stays frozen until the chosen action sets timeScale back to 1.
		Time.timeScale = 0.0f;
	}

    void AnimateFinished() {
        switch (buttonName) {
            case "Close":
            case "Return":
                StartCoroutine(ReturnGameLevel());
                break;
            case "Restart":
                StartCoroutine(Restart());
                // Time resumes right away, while the scene reload is still running.
                Time.timeScale = 1.0f;
                break;
            case "NextLevel":
                
                NextLevel();
                break;
            case "init":
                break;
        }
        buttonName = string.Empty;
    }

    void ButtonMessage(GameObject obj) {
        if (buttonName != string.Empty) {
            return;
        }
        buttonName = obj.name;
        switch (buttonName) {
            case "Close":
            case "Return":
                tweenTrans.Toggle();
                break;
            case "Restart":
                tweenTrans.Toggle();
                break;
            case "NextLevel":
                tweenTrans.Toggle();
                break;
        }
    }

    void OnDestroy() {
		UIManager.UIManagerScript.CloseBackGround();
        async = null;
    }

    /// <summary>
    /// Scene index 2 is loaded before any screen changes, so the panels are rebuilt on the newly
    /// loaded scene.
    /// </summary>
    IEnumerator ReturnGameLevel() {
		async = Application.LoadLevelAsync(2);
		yield return async;

		UIManager.UIManagerScript.CloseGameScene();
		UIManager.UIManagerScript.ShowBackGround(0,0);
        UIManager.UIManagerScript.ShowGameLevel();
        NGUITools.Destroy(this.gameObject);
        Time.timeScale = 1.0f;
    }

    IEnumerator ReturnMainMenu() {
		async = Application.LoadLevelAsync(2);
		yield return async;
		
		UIManager.UIManagerScript.CloseGameScene();
		UIManager.UIManagerScript.ShowBackGround(0,0);
        UIManager.UIManagerScript.ShowGameMenu();
        NGUITools.Destroy(this.gameObject);
    }

    IEnumerator Restart() {
		async = Application.LoadLevelAsync(2);
		yield return async;
		
		UIManager.UIManagerScript.ShowGameScene(-1);
        NGUITools.Destroy(this.gameObject);

    }

    void NextLevel() {
        //当前为最后通关
        //至此游戏已经通关了。
        if (GameLevel.current_level_id == 8 && GameLevel.current_sub_level_id == 3)
        {
            Debug.Log("wotiaole");
			NGUITools.Destroy(this.gameObject);
			UIManager.UIManagerScript.CloseGameScene();
            Application.LoadLevel("GameOver");
			Time.timeScale = 1.0f;
            return;
        }

		// The next ids come from LevelConfig and are copied into the current ids. The matching
		// sub-level info is loaded before the loading screen is shown at z -1.
		Hashtable ht = LevelConfig.Instance.getNextLevelAndSubLevelId(GameLevel.current_level_id,  GameLevel.current_sub_level_id);
		GameLevel.next_level_id = (int)ht["next_level_id"];
		GameLevel.next_sub_level_id = (int)ht["next_sub_level_id"];
        Debug.Log("GameLevel.current_level_id, GameLevel.current_sub_level_id" + GameLevel.current_level_id + GameLevel.current_sub_level_id);


		GameLevel.current_level_id = GameLevel.next_level_id;
		GameLevel.current_sub_level_id = GameLevel.next_sub_level_id;
		GameLevel.current_sub_level_info = LevelConfig.Instance.getSubLevel(GameLevel.current_level_id, GameLevel.current_sub_level_id);

		NGUITools.Destroy(this.gameObject);

		UIManager.UIManagerScript.CloseGameScene();
		UIManager.UIManagerScript.ShowLoading(-1);


        // If the first comma-separated field of the SDK reply is "2" or "3", time stays paused and
        // the gift bag pops up over the loading screen. Any other reply, including an empty one
        // after a failure, resumes time.
        string[] result = UnityCallSDK.U3dCallSDKReturnString("16", new string[] { "16" }).Split(new char[] { ',' });

        if (result[0] == "2" || result[0] == "3")
        {
            Debug.Log("woshilibao");

            //时间暂停
            Time.timeScale = 0.0f;
            //显示礼包
            UIManager.UIManagerScript.GiftBagPopUpShop(UIManager.gameLibao.GiftBag.ToString(),UIManager.gameState,this.transform.localPosition.z - 5);
        }
        else
        {
            Time.timeScale = 1.0f;
        }
    }

}
