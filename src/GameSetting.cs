/*
 * Settings screen: the sliders start at the saved volumes, and slider moves update UserData
 * through UIManager. The Close button or Escape destroys the screen and reopens the game menu.
 */
using UnityEngine;

// 设置界面:音效和音乐音量
public class GameSetting : MonoBehaviour {
	
	public UISlider[] slider;
	
	void Awake() {
		// Index 0 is sound, 1 is music.
		slider[0].sliderValue = UserData.Instance.user_setting.sound_volume;
		slider[1].sliderValue = UserData.Instance.user_setting.music_volume;
	}
	
	void SoundChange(float val) {
		UIManager.UIManagerScript.SoundChange(val);
	}
	
	void MusicChange(float val) {
		UIManager.UIManagerScript.MusicChange(val);
	}
	
	void Update() {
		if(Input.GetKeyUp(KeyCode.Escape)) {
			Close();
		}
	}
	
	void ButtonMessage(GameObject obj) {
		switch (obj.name) {
			case "Close":
				Close();
				break;
		}
	}
	
	void Close() {
		NGUITools.Destroy(this.gameObject);
		UIManager.UIManagerScript.ShowGameMenu();
	}
}
