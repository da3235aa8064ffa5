/*
 * Plays the game through the GameTest helpers, starting from the fresh game and empty save folder
 * each test gets. Buttons are clicked by name through Click, and the on-screen state is read
 * through Open, Top, Screen and Text. Saved rereads the saved game rather than UserData.Instance,
 * so a check through it passes only if the code under test wrote to disk. Restart resets the
 * engine and the in-memory user data but not U3dPlugin, so modes set with SetMode, payments made
 * with Pay and recorded requests all survive it.
 */
using System.Collections.Generic;
using System.Linq;
using com.obritra.sdk;
using UnityEngine;
using Xunit;

// One test a feature of the game, clicking as a user does from the start.
public class FeatureTests : GameTest {
	[Fact]
	public void Start_ShowsMainMenuOnBackgroundAndItsButtonsAnswer() {
		// Open strips "(Clone)" from the instantiated names, so a fresh start shows exactly the
		// main menu over one background. Top skips names that begin with BackGround.
		Assert.Equal(new[] { "MainMenu", "BackGround0" }, Open());
		Click("StartGame");
		Assert.Equal("GameLevel", Top());
	}

	[Fact]
	public void MainMenu_OpensSettingsAndInformationAndExitSavesAndQuits() {
		Click("SetAnOption");
		Assert.Equal("GameSetting", Top());
		// Restart is the way back to the main menu here, so each next button is clicked from the
		// same untouched menu.
		Restart();
		Click("HelpAbout");
		Assert.Equal("Information", Top());
		Restart();
		// Set in memory only: the Saved check after ExitGame passes only if exiting writes
		// UserData to disk.
		UserData.Instance.player_gold_num = 7;
		Click("ExitGame");
		Assert.True(Engine.quit);
		Assert.Equal(7, Saved().player_gold_num);
	}

	[Fact]
	public void GameMenu_OpensItsScreensShowsLabelInModes2And3AndExitQuits() {
		// Close on the level select returns to the game menu, whose Label starts hidden in the
		// default mode.
		Click("StartGame", "Close");
		Assert.False(Screen("GameMenu").FindChild("Camera").FindChild("Anchor").FindChild("Label").gameObject.activeSelf);
		Click("Help");
		Assert.Equal("GameHelp", Top());
		// Item "100" in mode "2" should show the Label. It is checked only after GameInfo closes,
		// so the menu must pick up the mode when it comes back.
		U3dPlugin.SetMode("100", "2");
		Click("Close", "Guanyu");
		Assert.Equal("GameInfo", Top());
		Click("Close");
		Assert.True(Screen("GameMenu").FindChild("Camera").FindChild("Anchor").FindChild("Label").gameObject.activeSelf);
		Click("SetAnOption");
		Assert.Equal("GameSetting", Top());
		// The game menu's own StartGame opens the level select, as the main menu's does.
		Click("Close", "StartGame");
		Assert.Equal("GameLevel", Top());
		Click("Close", "ExitGame");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void HelpAboutAndInformation_GoBackToGameMenuByCloseOrEscape() {
		// Information closes to GameMenu, not to MainMenu; Game.Escape must do the same from
		// GameHelp and GameInfo.
		Click("HelpAbout", "Close");
		Assert.Equal("GameMenu", Top());
		Click("Help");
		Game.Escape();
		Assert.Equal("GameMenu", Top());
		Click("Guanyu");
		Game.Escape();
		Assert.Equal("GameMenu", Top());
	}

	[Fact]
	public void Settings_SlidersChangeAndKeepTheVolumes() {
		Click("SetAnOption");
		// Assert.True fails the test whenever Game.Do reports false, and the volumes are then read
		// from UserData.Instance.user_setting.
		Assert.True(Game.Do("SoundSlider 0.25"));
		Assert.True(Game.Do("MusicSlider 0.5"));
		Assert.Equal(0.25f, UserData.Instance.user_setting.sound_volume);
		Assert.Equal(0.5f, UserData.Instance.user_setting.music_volume);
		Game.Escape();
		Assert.Equal("GameMenu", Top());
		Click("SetAnOption");
		// After the screen is left and opened again, slider[0] reads 0.25, so the first slider is
		// filled from the stored sound volume, not from a default.
		Assert.Equal(0.25f, Screen("GameSetting").GetComponent<GameSetting>().slider[0].sliderValue);
	}

	[Fact]
	public void LevelSelect_ShowsProgressRaisesGoldPropsAndOpensOnlyOpenSubLevels() {
		// Passing 1-3 makes level 2 next: NextLevel shows 2, Level_2 and its first sub-level are
		// unlocked, and Level_3 and Level_2's second sub-level are locked.
		UserData.Instance.setPassedUserLevelAndSubLevelId(1, 3);
		Click("StartGame");
		Assert.Equal("2", Text("GameLevel", "NextLevel"));
		Transform level = Screen("GameLevel");
		Assert.Equal("level_unlocked", level.FindChild("Level_2").FindChild("Flag").GetComponent<UISprite>().spriteName);
		Assert.Equal("level_locked", level.FindChild("Level_3").FindChild("Flag").GetComponent<UISprite>().spriteName);
		Assert.Equal("sublevel_unlocked", level.FindChild("Level_2").FindChild("SubLevel_1").FindChild("Background").GetComponent<UISprite>().spriteName);
		Assert.Equal("sublevel_locked", level.FindChild("Level_2").FindChild("SubLevel_2").FindChild("Background").GetComponent<UISprite>().spriteName);
		// Each of props 11 to 16 must be at level 3 in the saved game once the level select has
		// opened with this progress.
		for (int prop_id = 11; prop_id <= 16; prop_id++)
			Assert.Equal(3, Saved().player_attribute.getAttributeLevelByPropId(prop_id));
		// A locked sub-level still takes the click, but the level select stays on top.
		Click("Level_2/SubLevel_2");
		Assert.Equal("GameLevel", Top());
		Click("GoldShop");
		Assert.Equal("GoldShop", Top());
		Click("Close", "MoneyShop");
		Assert.Equal("MoneyGoldShop", Top());
		// An open sub-level replaces every screen with GameScene and sets current_level_id to 2.
		Click("Close", "Level_2/SubLevel_1");
		Assert.Equal(new[] { "GameScene" }, Open());
		Assert.Equal(2, GameLevel.current_level_id);
	}

	[Fact]
	public void LevelSelect_CloseGoesBackToGameMenu() {
		Click("StartGame", "Close");
		Assert.Equal(new[] { "GameMenu", "BackGround0" }, Open());
	}

	[Fact]
	public void Loading_LoadsTheLevelOrWaitsForTheSdkInModes1And3() {
		Click("StartGame", "Level_1/SubLevel_1");
		Assert.Equal(new[] { "GameScene" }, Open());
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(UIManager.GameState.run, UIManager.gameState);
		Restart();
		// With item "113" in mode "1" the same path stops on Loading. After Pay("113") and a
		// restart, which keeps the plugin's state, it reaches GameScene, and "113" is among the
		// requests.
		U3dPlugin.SetMode("113", "1");
		Click("StartGame", "Level_1/SubLevel_1");
		Assert.Equal("Loading", Top());
		U3dPlugin.Pay("113");
		Restart();
		Click("StartGame", "Level_1/SubLevel_1");
		Assert.Equal(new[] { "GameScene" }, Open());
		Assert.Contains("113", U3dPlugin.requests);
	}

	[Fact]
	public void GoldShop_UpgradesWhenTheGoldSufficesAndStopsAtMax() {
		// 5000 gold covers the 4000 upgrade of Item1 from 3/5 to 4/5. That leaves 1000, and the
		// bar fills 4 / 5 = 0.8.
		UserData.Instance.player_gold_num = 5000;
		Click("StartGame", "GoldShop");
		Assert.Equal("3/5", Text("GoldShop", "Item1/Level"));
		Assert.Equal("4000\n金币", Text("GoldShop", "Item1/Price"));
		Assert.Equal("火力", Text("GoldShop", "Item1/Title"));
		Click("Button1");
		Assert.Equal("4/5", Text("GoldShop", "Item1/Level"));
		Assert.Equal("1000", Text("GoldShop", "Gold"));
		Assert.Equal(0.8f, Screen("GoldShop").FindChild("Item1").FindChild("Bar").GetComponent<UISprite>().fillAmount);
		Assert.Equal(1000, Saved().player_gold_num);
		Assert.Equal(4, Saved().player_attribute.getAttributeLevelByPropId(11));
		// Prop 12 is put at level 5, its maximum, so Button2 must spend none of the 99999 gold and
		// GoldShop stays open.
		UserData.Instance.player_attribute.setAttributeByPropId(12, 5, 0.25f);
		UserData.Instance.player_gold_num = 99999;
		Click("Button2");
		Assert.Equal(99999, UserData.Instance.player_gold_num);
		Assert.Equal("GoldShop", Top());
		Game.Escape();
		Assert.Equal("GameLevel", Top());
	}

	[Fact]
	public void GoldShop_WithoutEnoughGoldOpensTheMoneyGoldShopAndComesBack() {
		// A fresh save has 0 gold, so Button1 cannot pay. MoneyGoldShop opens, nothing is spent
		// and prop 11 stays at 3.
		Click("StartGame", "GoldShop", "Button1");
		Assert.Equal("MoneyGoldShop", Top());
		Assert.Equal(0, UserData.Instance.player_gold_num);
		Assert.Equal(3, UserData.Instance.player_attribute.getAttributeLevelByPropId(11));
		Click("Close");
		Assert.Equal("GoldShop", Top());
		// Close goes back to GoldShop, but MoreGold opens MoneyGoldShop in its place, leaving no
		// GoldShop open.
		Click("MoreGold");
		Assert.Equal("MoneyGoldShop", Top());
		Assert.DoesNotContain("GoldShop", Open());
	}

	[Fact]
	public void MoneyGoldShop_ConfirmsAPackAndBuysItOnlyWhenPaid() {
		// Opened from battle in run state, the shop sets timeScale to 0, and its Close sets it
		// back to 1.
		Battle("MoneyGoldShop", UIManager.GameState.run);
		Assert.Equal(0f, Time.timeScale);
		Click("Close");
		Assert.Equal(1f, Time.timeScale);
		Click("StartGame", "MoneyShop");
		Assert.Same(Screen("MoneyGoldShop").GetComponent<MoneyGoldShop>(), MoneyGoldShop.Instance);
		Assert.Equal("15000金币", Text("MoneyGoldShop", "List/Item1/Title"));
		Assert.Equal("¥2", Text("MoneyGoldShop", "List/Item1/Price"));
		Click("Button1");
		// The list shows "¥2" while the confirm panel shows "2¥", both for the 15000-gold pack.
		Assert.Equal("2¥", Text("MoneyGoldShop", "ConfirmPanel/Money"));
		Assert.Equal("15000金币", Text("MoneyGoldShop", "ConfirmPanel/Name"));
		// Before payment, Confirm only records request "2" and adds no gold. After Pay("2"), the
		// same confirm adds 15000 to the saved gold.
		Click("Confirm");
		Assert.Equal(new[] { "2" }, U3dPlugin.requests);
		Assert.Equal(0, UserData.Instance.player_gold_num);
		U3dPlugin.Pay("2");
		Click("Button1", "Confirm");
		Assert.Equal(15000, Saved().player_gold_num);
		Assert.Equal("15000", Text("MoneyGoldShop", "List/Gold"));
		Click("Button2", "Cancel");
		Assert.False(Screen("MoneyGoldShop").GetComponent<MoneyGoldShop>().panels[1].enabled);
		Click("Close");
		Assert.Equal("GameLevel", Top());
	}

	[Fact]
	public void MoneyGoldShop_EscapeWithTheConfirmPanelOpenGoesBackToTheList() {
		// With a pack chosen, the first Escape returns to the list (panels[0] enabled,
		// money_gold_id reset to 0). Only the second Escape leaves the shop.
		Click("StartGame", "MoneyShop", "Button3");
		Game.Escape();
		MoneyGoldShop shop = Screen("MoneyGoldShop").GetComponent<MoneyGoldShop>();
		Assert.True(shop.panels[0].enabled);
		Assert.Equal(0, shop.money_gold_id);
		Game.Escape();
		Assert.Equal("GameLevel", Top());
	}

	[Fact]
	public void HintShop_OffersThePropPerModeAndBuysIt() {
		// Called directly, as the battle would call it.
		UIManager.UIManagerScript.GiftBagPopUpShop("GiftBag", UIManager.GameState.run, -5);
		Game.Settle();
		Assert.Equal("是否花费购买GiftBag？", Text("HintShop", "Camera/Anchor/ConfirmPanel/Label"));
		Assert.Equal(0f, Time.timeScale);
		Click("Cancel");
		Assert.Equal(1f, Time.timeScale);
		U3dPlugin.SetMode("16", "2");
		UIManager.UIManagerScript.GiftBagPopUpShop("GiftBag", UIManager.GameState.run, -5);
		Game.Settle();
		// With item "16" in mode "2", the text moves to Label1 and offers the item free instead of
		// asking to spend.
		Assert.Equal("免费领取GiftBag！", Text("HintShop", "Camera/Anchor/ConfirmPanel/Label1"));
		U3dPlugin.Pay("16");
		// Paid before Confirm, the purchase goes through: request "16" is sent and the saved gold
		// rises from 0 to 50000.
		Click("Confirm");
		Assert.Equal(new[] { "16" }, U3dPlugin.requests);
		Assert.Equal(50000, Saved().player_gold_num);
		UIManager.UIManagerScript.GiftBagPopUpShop("FixBox", UIManager.GameState.run, -5);
		Game.Settle();
		Screen("HintShop").GetComponent<HintShop>().MaiProp();
		Assert.Equal(4 + 2, Saved().user_props.Find(p => p.prop_id == 11).num);
	}

	[Fact]
	public void LevelShop_PausesRequestsItsItemAndClosesToLevelSelect() {
		// LevelShop in run state pauses the game. Confirm requests item "1", and Close unpauses
		// and returns to the level select.
		Battle("LevelShop", UIManager.GameState.run);
		Assert.Equal(0f, Time.timeScale);
		Click("Confirm");
		Assert.Equal(new[] { "1" }, U3dPlugin.requests);
		Click("Close");
		Assert.Equal("GameLevel", Top());
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void GamePause_SlidersQuitReturnContinueAndRetry() {
		Click("StartGame", "Level_1/SubLevel_1");
		// State Shop is how the pause view is opened here. The volume is checked in memory now and
		// on disk only after Quit, so quitting must save.
		Battle("GamePause", UIManager.GameState.Shop);
		Assert.True(Game.Do("MusicSlider 0.4"));
		Assert.Equal(0.4f, UserData.Instance.user_setting.music_volume);
		Click("Continue");
		Assert.Equal(new[] { "GameScene" }, Open());
		Assert.Equal(UIManager.GameState.run, UIManager.gameState);
		Battle("GamePause", UIManager.GameState.Shop);
		Click("Retry");
		Assert.Equal(new[] { "GameScene" }, Open());
		Battle("GamePause", UIManager.GameState.Shop);
		Click("ReturnGameLevel");
		Assert.Equal("GameLevel", Top());
		Assert.DoesNotContain("GameScene", Open());
		Battle("GamePause", UIManager.GameState.Shop);
		Click("Quit");
		Assert.True(Engine.quit);
		Assert.Equal(0.4f, Saved().user_setting.music_volume);
	}

	[Fact]
	public void GameOver_AWinIsSavedAndNextLevelLoadsTheNextSubLevel() {
		Click("StartGame", "Level_1/SubLevel_1");
		// The win is saved at once: max_passed_sub_level_id already reads 1 from disk before any
		// button is pressed.
		Battle("GameOver", UIManager.GameState.GameWin);
		Assert.Equal("win_bg", Screen("GameOver").FindChild("Result").GetComponent<UISprite>().spriteName);
		Assert.Equal(1, Saved().max_passed_sub_level_id);
		// Item "16" in mode "3" makes the next sub-level open with HintShop over GameScene, and
		// Cancel closes it.
		U3dPlugin.SetMode("16", "3");
		Click("NextLevel");
		Assert.Equal(new[] { 1, 2 }, new[] { GameLevel.current_level_id, GameLevel.current_sub_level_id });
		Assert.Equal(new[] { "HintShop", "GameScene" }, Open());
		Click("Cancel");
		Battle("GameOver", UIManager.GameState.GameOver);
		Assert.Equal("lose_bg", Screen("GameOver").FindChild("Result").GetComponent<UISprite>().spriteName);
		// After a loss there is no NextLevel to click, so Game.Click returns false.
		Assert.False(Game.Click("NextLevel"));
		Click("Restart");
		Assert.Contains("GameScene", Open());
		Battle("GameOver", UIManager.GameState.GameOver);
		Click("Return");
		Assert.Equal("GameLevel", Top());
	}

	[Fact]
	public void GameOver_NextLevelAfterTheLastSubLevelEndsTheGame() {
		UserData.Instance.setPassedUserLevelAndSubLevelId(8, 2);
		Click("StartGame", "Level_8/SubLevel_2");
		Battle("GameOver", UIManager.GameState.GameWin);
		Click("NextLevel");
		// From 8-2, NextLevel moves to 8-3 but loads no scene. From 8-3, the last sub-level, it
		// loads the GameOver scene with no screens open and saves 8-3 as passed.
		Assert.Equal(new[] { 8, 3 }, new[] { GameLevel.current_level_id, GameLevel.current_sub_level_id });
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Battle("GameOver", UIManager.GameState.GameWin);
		Click("NextLevel");
		Assert.Equal("GameOver", Application.loadedLevelName);
		Assert.Empty(Open());
		Assert.Equal(8, Saved().max_passed_level_id);
		Assert.Equal(3, Saved().max_passed_sub_level_id);
	}

	[Fact]
	public void UnlockTip_ShowsTheLabelOfItsType() {
		UIManager.gameState = UIManager.GameState.run;
		GameObject tip = (GameObject)Object.Instantiate(Resources.Load("UnlockTip"));
		// type is set before the tip joins UIParent and settles, and "LackGold0" enables only the
		// third of its four labels.
		tip.GetComponent<UnlockTip>().type = "LackGold0";
		tip.transform.parent = Game.UIParent;
		Game.Settle();
		UILabel[] labels = tip.GetComponent<UnlockTip>().tipLabel;
		Assert.Equal(new[] { false, false, true, false }, labels.Select(l => l.enabled));
	}

	[Fact]
	public void SdkCallbacks_DeliverPacksPropsSkillsRevivesAndReissues() {
		UnityCallSDK sdk = GameObject.Find("UnityCallSDK").GetComponent<UnityCallSDK>();
		Click("StartGame", "MoneyShop");
		// SDKCallU3D takes an item id as the billing callback would: "4" raises gold from 0 to
		// 80000, and the open shop's gold label follows.
		sdk.SDKCallU3D("4");
		Assert.Equal("80000", Text("MoneyGoldShop", "List/Gold"));
		foreach (string item in new[] { "11", "12", "14", "15", "16" })
			sdk.SDKCallU3D(item);
		UserData saved = Saved();
		// Items 11 to 16 bring saved gold to 130000 and leave four each of props 11, 12, 14 and
		// 15.
		Assert.Equal(130000, saved.player_gold_num);
		Assert.Equal(new[] { 4, 4, 4, 4 }, new[] { 11, 12, 14, 15 }.Select(id => saved.user_props.Find(p => p.prop_id == id).num));
		// An empty object named like the revive screen gives "10" something to remove when it
		// resurrects the player.
		new GameObject("ReviveShop(Clone)").transform.parent = Game.UIParent;
		sdk.SDKCallU3D("10");
		Game.Settle();
		Assert.Equal(PlayerManager.PlayerState.Resurrection, PlayerManager.playerState);
		Assert.Null(Game.UIParent.FindChild("ReviveShop(Clone)"));
		UIManager.num0 = 1;
		UIManager.limitnum0 = 5;
		// "18" sets LimitFirst and raises num0 from 1 to limitnum0, which is 5.
		sdk.SDKCallU3D("18");
		Assert.True(UIManager.LimitFirst);
		Assert.Equal(5, UIManager.num0);
		Time.timeScale = 0;
		sdk.SDKCallU3D("106");
		Assert.Equal(1f, Time.timeScale);
		// Reissuing "2|11|16" adds 15000 + 50000 gold and takes prop 11 from 4 to 12.
		sdk.U3dCallSDKReissuePropSuccess("2|11|16");
		Assert.Equal(130000 + 15000 + 50000, Saved().player_gold_num);
		Assert.Equal(4 + 4 + 4, Saved().user_props.Find(p => p.prop_id == 11).num);
		UnityCallSDK.U3dCallSDKReissueProp("reissue");
		// The argument reaches the plugin's requests unchanged.
		Assert.Equal(new[] { "reissue" }, U3dPlugin.requests);
	}

	[Fact]
	public void Saving_TheGameGoesOnAfterARestart() {
		UserData.Instance.player_gold_num = 6000;
		UserData.Instance.AddUserProp(14, 2, 1f);
		// Button3 upgrades prop 13 from 3 to 4 for 4000 of the 6000 gold, leaving 2000.
		Click("StartGame", "GoldShop", "Button3");
		UserData.Instance.setPassedUserLevelAndSubLevelId(3, 1);
		UserData.Instance.user_setting.sound_volume = 0.5f;
		Click("Close", "Close", "ExitGame");
		// Only what ExitGame saved survives Restart, so every check below reads back from disk.
		Restart();
		Assert.Equal(2000, UserData.Instance.player_gold_num);
		Assert.Equal(4, UserData.Instance.player_attribute.getAttributeLevelByPropId(13));
		Assert.Equal(2, UserData.Instance.user_props.Single().num);
		Assert.Equal(0.5f, UserData.Instance.user_setting.sound_volume);
		Click("StartGame");
		Assert.Equal("3", Text("GameLevel", "NextLevel"));
	}

	[Fact]
	public void Utils_ShuffleKeepsTheItemsAndLoadConfigTakesNamesWithOrWithoutXml() {
		List<int> list = Enumerable.Range(0, 20).ToList();
		// Only the contents are checked, not the order: the same 20 items must remain.
		list.Shuffle();
		Assert.Equal(Enumerable.Range(0, 20), list.OrderBy(i => i));
		Assert.Equal(Application.persistentDataPath, Utils.getDataPath());
		Assert.StartsWith("<?xml", Utils.LoadConfig("LevelConfig.xml"));
		// The ".xml" suffix is optional, and a missing config gives null.
		Assert.Equal(Utils.LoadConfig("LevelConfig.xml"), Utils.LoadConfig("LevelConfig"));
		Assert.Null(Utils.LoadConfig("Missing.xml"));
	}
}
