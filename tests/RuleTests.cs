/*
 * Checks the rules under the jobs, each test starting from StartRound or Start as in GameTest, and
 * then calling game objects directly or through SendMessage. Ad pacing, fruit limits, mode
 * switching, pause blocking, leg counts, the cats' position limits and the saved best score are
 * each checked on their own.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on: ads, fruit, modes, pause, chicken legs, bounds and the best score.</summary>
public class RuleTests : GameTest {

	[Fact]
	public void InterstitialShowsEachThirdCountAndNotWhileALoadIsPending() {
		// Turning off the warning skips its interstitial, so every ad counted here comes from ad.
		// The second Show fails while the first load is pending. Six ShowCount(3) calls, each
		// followed by a 1.1 s wait, add two ads, for three in all.
		CCommon.isWarning = false;
		Start();
		Play("wait 0.1");
		CADManager ad = CADManager.GetInstance();
		Assert.True(ad.Show());
		Assert.False(ad.Show());
		Play("wait 1.1");
		for (int i = 0; i < 6; i++) {
			ad.ShowCount(3);
			Play("wait 1.1");
		}
		Assert.Equal(3, Count("interstitial ad shown"));
	}

	[Fact]
	public void AnAppleNeverTakesTheFruitPastFive() {
		StartRound();
		GameObject.Find("GameMode").SendMessage("AddApple");
		Assert.Equal(5, CCommon.curFruit);
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("fruit").Length);
	}

	[Fact]
	public void SetIgnoresTheRunningModeAndReloadRestartsIt() {
		StartRound();
		CModeControl modeControl = GameObject.Find("ModeControl").GetComponent<CModeControl>();
		GameObject ui = Program.CurrentUI();
		CCommon.curScore = 30;
		// Set with the running mode changes nothing: the same UI and a score of 30. Reload builds
		// a new UI and resets the score to 0.
		modeControl.Set("GameMode");
		Assert.Same(ui, Program.CurrentUI());
		Assert.Equal(30, CCommon.curScore);
		modeControl.Reload();
		Assert.NotSame(ui, Program.CurrentUI());
		Assert.Equal(0, CCommon.curScore);
	}

	[Fact]
	public void NoPauseDuringTheResultCountdown() {
		StartRound();
		CCommon.curFruit = 0;
		// With no fruit the result countdown has started, and Escape, the pause button and going
		// to the background all leave the game unpaused.
		Play("wait 0.1", "press Escape", "click OnPauseBtn", "background");
		Assert.False(CCommon.isPaused);
		Play("wait 1");
		Assert.Equal("ResultMode", Program.Mode());
	}

	[Fact]
	public void MissedMeatNeverTakesTheLegsBelowZero() {
		StartRound();
		Drop("CreateMeat", -600, 100);
		Play("wait 1.5");
		Assert.Equal(0, CCommon.curChickenLeg);
		Assert.Empty(GameObject.FindGameObjectsWithTag("meat_items"));
	}

	[Fact]
	public void CatsStayWithinTheirBands() {
		StartRound();
		// The basket cat stops at 300 and -100, and the moving cat stops at 450 and -14, however
		// far it is pushed.
		Play("drag 1000 0.5");
		Assert.Equal(300, At("GameMode/basketCat_Prefab").y);
		Play("drag -2000 0.5");
		Assert.Equal(-100, At("GameMode/basketCat_Prefab").y);
		Play("key D 2");
		Assert.Equal(450, At("GameMode/movingCat_Prefab").x);
		Play("key A 2");
		Assert.Equal(-14, At("GameMode/movingCat_Prefab").x);
	}

	[Fact]
	public void OnTouchScreensEachCatFollowsATouchOnItsOwnSide() {
		StartRound(RuntimePlatform.Android);
		Play("touch 500 300 100 100 0.5");
		Assert.Equal(250, At("GameMode/basketCat_Prefab").y, 1);
		Assert.Equal(200, At("GameMode/movingCat_Prefab").x);
		// After the second touch and a second of the D key, the moving cat ends at 50 and the
		// basket cat stays at 250.
		Play("touch 700 300 -100 -100 0.5", "key D 1");
		Assert.Equal(50, At("GameMode/movingCat_Prefab").x, 1);
		Assert.Equal(250, At("GameMode/basketCat_Prefab").y, 1);
	}

	[Fact]
	public void TheBestScoreIsSavedOnlyWhenBeaten() {
		// Because the saved best of 100 beats the 50 scored, the label shows 100 and the prefs
		// file is left exactly as written.
		File.WriteAllText(prefs, "highscore=100\n");
		StartRound();
		CCommon.curScore = 50;
		CCommon.curFruit = 0;
		Play("wait 3.2");
		Assert.Equal("100", UI("bestScore").GetComponent<UILabel>().text);
		Assert.Equal("highscore=100\n", File.ReadAllText(prefs));
	}
}
