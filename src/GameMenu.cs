/*
 * Main menu that hides or shows an anchored label depending on an SDK query and sends each button
 * to UIManager's matching screen. The menu destroys itself before the next screen is shown.
 * Exiting saves progress first.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour {
	
	void Awake() {
		
	}
	
	
	void Start() {
        GameObject Label=transform.FindChild("Camera").FindChild("Anchor").FindChild("Label").gameObject;
        // The SDK reply is split on commas and only its first field is checked. If the call fails
        // it returns an empty string, so result[0] is "" and the label is hidden.
        string[] result = UnityCallSDK.U3dCallSDKReturnString("100", new string[] { "100" }).Split(new char[] { ',' });

        if (result[0] == "2" || result[0] == "3")
        {
            Label.SetActive(true);
        }
        else
        {
            Label.SetActive(false);
        }
    }
	
	
	void Update() {
		
	}
	
	void ButtonMessage(GameObject obj) {
        switch (obj.name) {
            case "StartGame":
                NGUITools.Destroy(this.gameObject);
                UIManager.UIManagerScript.ShowGameLevel();
                break;
            case "SetAnOption":
                NGUITools.Destroy(this.gameObject);
                UIManager.UIManagerScript.ShowGameSetting();
                break;
            case "Help":
                NGUITools.Destroy(this.gameObject);
                UIManager.UIManagerScript.ShowGameHelp();
                break;
			case "Guanyu":
                NGUITools.Destroy(this.gameObject);
                UIManager.UIManagerScript.ShowGameInfo();
                break;
            case "ExitGame":
                // Both save steps run before Application.Quit so progress is written.
                GameData.Instance.WriteUserData();
                UIManager.SaveData();
                Application.Quit();
                break;
        }
    }
}
