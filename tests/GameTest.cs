using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.obritra.sdk;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as Player does, on a new saved-game folder, with the billing stand-in unpaid.
public abstract class GameTest {
	protected GameTest() {
		Engine.Reset();
		U3dPlugin.Clear();
		UserData.instance = null;
		UIManager.gameState = UIManager.GameState.run;
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Application.loadedLevelName = string.Empty;
		Game.Start();
	}

	// Quits and starts again: only the saved game goes on.
	protected static void Restart() {
		Engine.Reset();
		UserData.instance = null;
		Game.Start();
	}

	protected static List<string> Open() {
		return Game.Screens().Select(s => s.name.Replace("(Clone)", "")).ToList();
	}

	protected static string Top() {
		return Open().First(s => !s.StartsWith("BackGround"));
	}

	protected static Transform Screen(string name) {
		return Game.UIParent.FindChild(name + "(Clone)");
	}

	protected static string Text(string screen, string path) {
		Transform t = Screen(screen);
		foreach (string part in path.Split('/'))
			t = t.FindChild(part);
		return t.GetComponent<UILabel>().text;
	}

	protected static void Click(params string[] buttons) {
		foreach (string b in buttons)
			Assert.True(Game.Click(b), "no " + b + " on " + string.Join(",", Open()));
	}

	// Opens a view the way the battle does: game state set, the view put under UIParent.
	protected static GameObject Battle(string view, UIManager.GameState state) {
		UIManager.gameState = state;
		GameObject go = (GameObject)Object.Instantiate(Resources.Load(view));
		go.transform.parent = Game.UIParent;
		Game.Settle();
		return go;
	}

	protected static UserData Saved() {
		return GameData.Instance.ReadUserData();
	}
}
