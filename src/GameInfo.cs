/*
 * Info panel that closes on an Escape key release or a Close button click, removing its own
 * GameObject and returning to the game menu.
 */
using UnityEngine;

public class GameInfo : MonoBehaviour {
	
	void Awake() {
		
	}
	
	
	void Start() {
		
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
