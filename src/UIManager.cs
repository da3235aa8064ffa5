/*
 * Opens screens by loading the prefab of that name from Resources and parenting the clone under
 * UIParent at a chosen z. Awake stores the static UIManagerScript and finds UIParent, so it must
 * run before any Show call. Only the background and the game scene are tracked, so each of these
 * replaces its previous copy.
 */
using UnityEngine;

// 界面管理:在 UI Root (2D)/Camera/UIParent 下打开各个界面
public class UIManager : MonoBehaviour {
	
	public enum GameState { run, Shop, GameOver, GameWin }
	public enum gameLibao { GiftBag }
	
	public static UIManager UIManagerScript;
	public static GameState gameState = GameState.run;
	public static GameObject MultiLanguageMgr;
	
	public static float FirTime, SecTime, TrdTime;
	public static int num0, num1, num2;
	public static int limitnum0, limitnum2;
	public static bool LimitFirst, LimitSecond, LimitThird;
	public static float shieldProp;
	public static bool useSkill;
	
	Transform ui_parent;
	GameObject background;
	GameObject game_scene;
	
	void Awake() {
		UIManagerScript = this;
		MultiLanguageMgr = GameObject.Find("MultiLanguageMgr");
		ui_parent = transform.FindChild("Camera").FindChild("UIParent");
	}
	
	void Start() {
		ShowBackGround(0, 0);
		Show("MainMenu", 0);
	}
	
	GameObject Show(string name, float z) {
		// Instantiate names the copy "<name>(Clone)", which ShowPopUpShop relies on to find a
		// screen again.
		GameObject go = (GameObject)Instantiate(Resources.Load(name));
		go.transform.parent = ui_parent;
		go.transform.localPosition = new Vector3(0, 0, z);
		return go;
	}
	
	public static void SaveData() {
		GameData.Instance.WriteUserData();
	}
	
	public void ShowGameMenu() {
		Show("GameMenu", 0);
	}
	
	public void ShowGameLevel() {
		Show("GameLevel", 0);
	}
	
	public void ShowGameSetting() {
		Show("GameSetting", 0);
	}
	
	public void ShowGameHelp() {
		Show("GameHelp", 0);
	}
	
	public void ShowGameInfo() {
		Show("GameInfo", 0);
	}
	
	public void ShowInfo() {
		Show("Information", 0);
	}
	
	public void ShowLoading(float z) {
		Show("Loading", z);
	}
	
	public void ShowGoldShop(float z) {
		Show("GoldShop", z);
	}
	
	public void ShowMoneyShop(float z) {
		ShowMoneyGoldShop(string.Empty, gameState, z);
	}
	
	public void ShowMoneyGoldShop(string lastUI, GameState state, float z) {
		ShowPopUpShop("MoneyGoldShop", lastUI, state, z);
	}
	
	// 打开商店,关闭它所来自的界面(lastUI),商店关闭时再打开
	public void ShowPopUpShop(string name, string lastUI, GameState state, float z) {
		// With an empty lastUI the lookup is for a child named just "(Clone)", so no opened screen
		// is closed.
		Transform last = ui_parent.FindChild(lastUI + "(Clone)");
		if (last != null) {
			NGUITools.Destroy(last.gameObject);
		}
		// The prefab must carry a MoneyGoldShop, or GetComponent returns null and the next line
		// throws.
		MoneyGoldShop shop = Show(name, z).GetComponent<MoneyGoldShop>();
		shop.lastUI = lastUI;
		shop.preGameState = state;
	}
	
	public void GiftBagPopUpShop(string prop_name, GameState state, float z) {
		// Closes nothing, unlike ShowPopUpShop, so the game scene stays open beneath it.
		HintShop shop = Show("HintShop", z).GetComponent<HintShop>();
		shop.prop_name = prop_name;
		shop.lastUI = "GameScene";
		shop.preGameState = state;
	}
	
	public void ShowGameScene(float z = 0) {
		// Closing first keeps at most one tracked scene; the destroy is deferred to the frame's
		// end, so both copies exist until then.
		CloseGameScene();
		game_scene = Show("GameScene", z);
		// Each new scene resets the shared state to run, whatever it was.
		gameState = GameState.run;
	}
	
	public void CloseGameScene() {
		if (game_scene != null) {
			NGUITools.Destroy(game_scene);
			game_scene = null;
		}
	}
	
	public void ShowBackGround(int index, float z) {
		CloseBackGround();
		background = Show("BackGround" + index, z);
	}
	
	public void CloseBackGround() {
		if (background != null) {
			NGUITools.Destroy(background);
			background = null;
		}
	}
	
	public void SoundChange(float val) {
		// Only the in-memory setting changes; SaveData writes it to disk.
		UserData.Instance.user_setting.sound_volume = val;
	}
	
	public void MusicChange(float val) {
		UserData.Instance.user_setting.music_volume = val;
	}
}
