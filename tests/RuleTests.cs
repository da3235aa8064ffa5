/*
 * Checks the rules under the features on the fresh game GameTest starts: LevelConfig's
 * next-sub-level lookup, UserData keeping the furthest passed sub-level, and the main menu
 * ignoring early clicks.
 */
using System.Collections;
using UnityEngine;
using Xunit;

// The rules the features rest on.
public class RuleTests : GameTest {
	/// <summary>
	/// 0-0 gives 1-1, 1-1 gives 1-2, 1-3 rolls over to 2-1, and the last, 8-3, gives itself.
	/// </summary>
	[Theory]
	[InlineData(0, 0, 1, 1)]
	[InlineData(1, 1, 1, 2)]
	[InlineData(1, 3, 2, 1)]
	[InlineData(8, 3, 8, 3)]
	public void NextSubLevel_IsTheOneAfterTheGivenOrTheFirstOrTheLast(int level, int sub, int next_level, int next_sub) {
		Hashtable ht = LevelConfig.Instance.getNextLevelAndSubLevelId(level, sub);
		Assert.Equal(next_level, (int)ht["next_level_id"]);
		Assert.Equal(next_sub, (int)ht["next_sub_level_id"]);
	}

	[Fact]
	public void PassedSubLevel_KeepsOnlyTheFurthest() {
		UserData.Instance.setPassedUserLevelAndSubLevelId(2, 1);
		// 1-3 is behind 2-1, so it changes nothing, while 2-2 moves ahead.
		UserData.Instance.setPassedUserLevelAndSubLevelId(1, 3);
		Assert.Equal(new[] { 2, 1 }, new[] { UserData.Instance.max_passed_level_id, UserData.Instance.max_passed_sub_level_id });
		UserData.Instance.setPassedUserLevelAndSubLevelId(2, 2);
		Assert.Equal(new[] { 2, 2 }, new[] { UserData.Instance.max_passed_level_id, UserData.Instance.max_passed_sub_level_id });
	}

	[Fact]
	public void MainMenu_IgnoresClicksBeforeItsAnimationFinishes() {
		Transform menu = Game.UIParent.FindChild("MainMenu(Clone)");
		NGUITools.Destroy(menu.gameObject);
		GameObject fresh = (GameObject)Object.Instantiate(Resources.Load("MainMenu"));
		fresh.transform.parent = Game.UIParent;
		fresh.transform.FindChild("StartGame").GetComponent<UIButtonMessage>().OnClick();
		Game.Settle();
		Assert.Equal("MainMenu", Top());
	}
}
