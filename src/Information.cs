/*
 * Info screen that, on its first click only, destroys itself and shows background 0 and the game
 * menu.
 */
using UnityEngine;

public class Information : MonoBehaviour
{
	private bool isClickButton = true;
	
	
	void ButtonMessage()
	{
		if(!isClickButton)
		{
			return;
		}
		isClickButton = false;
		NGUITools.Destroy(this.gameObject);
		UIManager.UIManagerScript.ShowBackGround(0,0f);
		UIManager.UIManagerScript.ShowGameMenu();
	}
}
