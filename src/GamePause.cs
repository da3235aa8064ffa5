/*
 * Pause panel whose sliders start from the saved sound and music volumes and forward changes to
 * UIManager. Its buttons quit, resume, retry, or return to level select. Quit and retry reload
 * scene 2 first. Time only resumes on destroy when the game state is run, which Close sets before
 * destroying the panel.
 */
using UnityEngine;
using System.Collections;

public class GamePause : MonoBehaviour {
	
	public UISlider[] slider;
	
	public UITweener[] tweenTrans;

    private string buttonName;
	AsyncOperation async = null;
	
	void Awake() {
        // The slider order is fixed: index 0 is sound and index 1 is music.
        slider[0].sliderValue = UserData.Instance.user_setting.sound_volume;
        slider[1].sliderValue = UserData.Instance.user_setting.music_volume;
	}

    void SoundChange(float val) {
        UIManager.UIManagerScript.SoundChange(val);
    }

    void MusicChange(float val) {
        UIManager.UIManagerScript.MusicChange(val);
    }

    void Start() {
		
	}
	
	void Update() {
		
	}
	
    void OnDestroy() {
        // Close sets the state to run before destroying the panel, so closing resumes play. Other
        // exits restore timeScale themselves.
        if (UIManager.gameState == UIManager.GameState.run) {
            Time.timeScale = 1.0f;
        } 
        async = null;
    }

    void PlayAnimate() {
        for (int i = 0; i < tweenTrans.Length; i++) {
            tweenTrans[i].Toggle();
        }
    }

    void ButtonMessage(GameObject obj) {
        switch (obj.name) {
            case "Quit":
				// Data is saved before Application.Quit.
				UIManager.SaveData();
				GameData.Instance.WriteUserData();
                Application.Quit();
                break;
            case "ReturnGameLevel":
				StartCoroutine(ReturnGameLevel());
                break;
            case "Continue"://不买游戏直接继续
            case "Close":
                Close();
                break;
            case "Retry":
                StartCoroutine(Restart());
                break;
        }
    }

    void Close() {
        UIManager.gameState = UIManager.GameState.run;
        UIManager.UIManagerScript.CloseBackGround();
        NGUITools.Destroy(this.gameObject);
    }
    IEnumerator ReturnMainMenu() {
        async = Application.LoadLevelAsync(2);
        yield return async;

        NGUITools.Destroy(this.gameObject);
        UIManager.UIManagerScript.ShowGameMenu();
        UIManager.UIManagerScript.CloseGameScene();
    }

    IEnumerator ReturnGameLevel() {
		// Time is resumed before the async load, so the return does not rely on OnDestroy.
		Time.timeScale = 1.0f;
        async = Application.LoadLevelAsync(2);
        yield return async;
        
        NGUITools.Destroy(this.gameObject);
        UIManager.UIManagerScript.ShowGameLevel();
        UIManager.UIManagerScript.CloseGameScene();
    }

    IEnumerator Restart() {
        async = Application.LoadLevelAsync(2);
        yield return async;
        
        UIManager.UIManagerScript.CloseBackGround();
        UIManager.UIManagerScript.ShowGameScene(-1);
        // The game scene is shown first, and then time resumes.
        Time.timeScale = 1.0f;
        NGUITools.Destroy(this.gameObject);
    }
}
