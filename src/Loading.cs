/*
 * Loading screen that hides one of its two sprites at random and asks the SDK about code "113". It
 * then either leaves the rest to the SDK or loads scene index 2 asynchronously before handing over
 * to the game scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Loading : MonoBehaviour
{
	public Transform[] loadSprite;
	private int index ;
	public GameObject [] loadsprite;
	AsyncOperation async = null;
	private float t;
	// Use this for initialization
	void Start ()
	{
		// Random.Range with int bounds excludes the upper one, so index 0 or 1 is hidden.
		loadsprite [Random.Range(0,2)].SetActive(false);
		string[] returnDataArray0 = UnityCallSDK.U3dCallSDKReturnString("113",new string[]{"113"}).Split(',');
		
		if(returnDataArray0[0]=="1"||returnDataArray0[0]=="3")
		{
			UnityCallSDK.U3dCallSDK("113",new string[]{"113"});
		}
		else
		{
			StartCoroutine (Load ());
		}
	}
    public IEnumerator  Load()
    {
			async = Application.LoadLevelAsync(2);
			// Execution resumes here only after the scene load completes.
			yield return async;
			async = null;
			NGUITools.Destroy(this.gameObject);
			UIManager.UIManagerScript.CloseBackGround();
			UIManager.UIManagerScript.ShowGameScene();
    }
	// Update is called once per frame
	void Update ()
	{
	}
	void OnDestroy()
	{
	}
}
