/*
 * Main menu whose buttons stay inert until AnimateFinished runs. Each button destroys the menu and
 * opens another screen, except ExitGame, which saves and quits.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	private bool isClickButton = false;
	
	void AnimateFinished()
	{
		isClickButton = true;
	}
	
	void ButtonMessage(GameObject obj)
	{
		if(!isClickButton)
		{
			return;
		}
	
		string objName = obj.name;
		switch(objName)
		{
			case "StartGame":
				NGUITools.Destroy(this.gameObject);
				UIManager.UIManagerScript.ShowGameLevel();
				break;
			case "SetAnOption":
				NGUITools.Destroy(this.gameObject);
				UIManager.UIManagerScript.ShowGameSetting();
				break;
			case "HelpAbout":
			NGUITools.Destroy(this.gameObject);
				UIManager.UIManagerScript.ShowInfo();
				break;
			case "ExitGame":
				// Saving first keeps progress from being lost when the application quits.
				UIManager.SaveData();
				Application.Quit();
				break;
			
		}
	}
}
