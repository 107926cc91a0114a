/*
 * Plays each job through the same commands a player would use, all sent through Program.Run. Each
 * test first calls Start or StartRound, which rebuilds the scene, and only then sends Play
 * commands: clicks, waits, drags, key holds, touches, key presses and dialog answers. It then
 * checks the scene objects, the CCommon statics, the prefs file and the lines printed to the
 * console. The prefs file and the random seed 7 stay the same for the whole test, so a second
 * Start in one test sees what the first one saved.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each of the seventeen jobs of shared/DESIGN.md, played as the player plays them.</summary>
public class JobTests : GameTest {

	[Fact]
	public void StartShowsTheWarningWithTheBannerHiddenThenAnInterstitialAndTheBanner() {
		Start();
		Play("wait 3.5");
		Assert.Equal("TitleUI(Clone)", Program.CurrentUI().name);
		Assert.True(UI("warning").activeSelf);
		Assert.EndsWith("banner hidden", Printed.Trim());
		Play("wait 0.5");
		Assert.False(UI("warning").activeSelf);
		Assert.EndsWith("interstitial ad shown\nbanner shown", Printed.Trim());
	}

	[Fact]
	public void SoundSettingIsSavedAndRestoredAtTheNextStart() {
		Start();
		Play("click setSndChangeState");
		Assert.Equal(0, AudioListener.volume);
		Assert.True(UI("soundOff").activeSelf);
		Assert.Contains("sound=0", File.ReadAllText(prefs));

		// The second Start clears the engine but keeps the prefs file and the statics, so the
		// sound-off state set above is what the new title screen shows.
		Start();
		Assert.Equal(0, CCommon.volume);
		Assert.False(UI("soundOn").activeSelf);
		Play("click setSndChangeState");
		Assert.Equal(1, AudioListener.volume);
		Assert.True(UI("soundOn").activeSelf);
	}

	[Fact]
	public void OptionPanelSlidesOpenAndClosed() {
		Start();
		Assert.False(UI("optionPannel").activeSelf);
		// The panel starts at -500. After 0.15 s it is partway, between -400 and -100. By 0.35 s
		// it is at 0, and it is back at -500 at most 0.4 s after the second click.
		Play("click OnOptionBtn", "wait 0.15");
		Assert.True(UI("optionPannel").activeSelf);
		Assert.InRange(UI("optionPannel").transform.localPosition.y, -400, -100);
		Play("wait 0.2");
		Assert.Equal(0, UI("optionPannel").transform.localPosition.y);
		Play("click OnOptionBtn", "wait 0.4");
		Assert.Equal(-500, UI("optionPannel").transform.localPosition.y);
	}

	[Fact]
	public void CreditPanelOpensAndCloses() {
		Start();
		// Two clicks in a row leave the credit open, at 0 with full alpha, so a second click does
		// not close it. Only OnCloseCredit sends it back up to 720.
		Play("click OnCreditBtn", "click OnCreditBtn", "wait 0.6");
		Assert.Equal(0, UI("credit").transform.localPosition.y);
		Assert.Equal(1, UI("creditBg").GetComponent<TweenAlpha>().value);
		Play("click OnCloseCredit", "wait 0.6");
		Assert.Equal(720, UI("credit").transform.localPosition.y);
		Assert.Equal(0, UI("creditBg").GetComponent<TweenAlpha>().value);
	}

	[Fact]
	public void ShareFromTheTitleSendsCaptionMessageAndBanner() {
		Start(language: SystemLanguage.Korean);
		Play("click OnShareBtn");
		Assert.Contains("share: 잡아라! 새를 즐겨보세요. | 욕심쟁이 새가", Printed);
		Start();
		Play("click OnShareBtn");
		Assert.Contains("share: Fun with Get Birds | greedy birds want fruits.", Printed);
		// Both the Korean share and the English share end with the same link and the 512x288
		// banner image, so this counts exactly two lines.
		Assert.Equal(2, Printed.Split('\n').Count(l => l.EndsWith("getbirds.html | image 'banner' 512x288")));
	}

	[Fact]
	public void LinksOpenByPlatformAndTheNanooButtonShowsOnlyInKorean() {
		Start(RuntimePlatform.Android, SystemLanguage.Korean);
		Assert.True(UI("Button_nanooSo").activeSelf);
		Play("click OnMoreGameBtn", "click OnNanooSoBtn");
		Start(RuntimePlatform.IPhonePlayer);
		Assert.False(UI("Button_nanooSo").activeSelf);
		Play("click OnMoreGameBtn", "click OnHomePageBtn", "click OnFacebookBtn", "click OnTwitterBtn", "click OnMailToBtn", "click OnGetMonsterDaltaTia");
		Start();
		Play("click OnMoreGameBtn");
		// The expected addresses follow the clicks in order. Two come from the Android start, six
		// from the iPhone start and one from the desktop start. On desktop the more-games button
		// opens the same address as the home page button.
		Assert.Equal(new[] {
			"http://www.games.example/applink/app_android.php?name=getbird", "https://game.nanoo.so/getbirds",
			"http://www.games.example/applink/app_ios.php?name=getbird", "http://www.games.example",
			"http://www.facebook.com/examplegames", "https://twitter.com/examplegames", "mailto:admin@games.example",
			"https://play.google.com/store/apps/details?id=com.example.getmonster", "http://www.games.example",
		}, Printed.Split('\n').Where(l => l.StartsWith("OpenURL ")).Select(l => l.Substring(8)));
	}

	[Fact]
	public void BackKeyOnTheTitleShowsAnAdAndAsksBeforeQuitting() {
		Start(RuntimePlatform.Android);
		// At 5.6 s the interstitial after the warning has already been shown. Escape shows a
		// second interstitial before the quit dialog, so the count is two.
		Play("wait 5.5", "press Escape");
		Assert.Equal(2, Count("interstitial ad shown"));
		Assert.EndsWith("dialog: Quit? Are you sure? [yes/no]", Printed.Trim());
		Play("answer no", "wait 1");
		Assert.False(Application.hasQuit);
		Play("press Escape", "answer yes");
		Assert.True(Application.hasQuit);
		Assert.EndsWith("Application.Quit", Printed.Trim());
	}

	[Fact]
	public void FirstRoundShowsTheHelpForFiveSecondsThenTheControlGuide() {
		Start();
		// The round starts at 4.6 s. Four seconds later the help overlay is still up and no bird
		// has spawned. By 5.1 s the help is gone, isHelp is false and the control guide shows, so
		// the help lasts between 4 and 5.1 s.
		Play("wait 4.5", "click OnStartBtn", "wait 4");
		Assert.Equal("GameMode", Program.Mode());
		Assert.NotNull(UI("Anchor_center").transform.Find("help_Prefab(Clone)"));
		Assert.False(UI("controlGuide").activeSelf);
		Assert.Empty(GameObject.FindGameObjectsWithTag("bird"));
		Play("wait 1.1");
		Assert.False(CCommon.isHelp);
		Assert.Null(UI("Anchor_center").transform.Find("help_Prefab(Clone)"));
		Assert.True(UI("controlGuide").activeSelf);
	}

	[Fact]
	public void BirdsSpawnFlyAtTheFruitAndStealIt() {
		StartRound();
		Play("wait 1");
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("bird"));
		// The round starts with five fruit. Once a bird has taken one, the number of active fruit
		// objects must equal curFruit.
		WaitUntil(() => CCommon.curFruit < 5, 10);
		Assert.Equal(CCommon.curFruit, GameObject.FindGameObjectsWithTag("fruit").Length);
		// Active tries bird_1 to bird_3 and returns the first clone it finds. The effect rises for
		// 0.5 s and is inactive by 2.1 s.
		GameObject effect = Active("bird_N_getFruit_Prefab");
		float y = effect.transform.position.y;
		Play("wait 0.5");
		Assert.True(effect.transform.position.y > y);
		Play("wait 1.6");
		Assert.False(effect.activeSelf);
		WaitUntil(() => GameObject.Find("bird_3_fly_Prefab(Clone)") != null, 5);
	}

	[Fact]
	public void BasketCatFollowsTheDragAndFiresArrows() {
		StartRound();
		// With speed time set, one 0.5 s drag shows the speed child and three arrows.
		CCommon.speedArrowTime = 5;
		Play("drag 0 0.5");
		Assert.NotNull(GameObject.Find("GameMode/basketCat_Prefab/speed"));
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("arrow").Length);

		// With speed time at 0, a 100-unit drag puts the basket cat at 250 (within one unit). The
		// arrow count rises to five and the cat plays its shot animation.
		CCommon.speedArrowTime = 0;
		Play("wait 0.2", "drag 100 0.5");
		Assert.Equal(250, At("GameMode/basketCat_Prefab").y, 1);
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("arrow").Length);
		Assert.Equal("ani_basketCat_shot", GameObject.Find("GameMode/basketCat_Prefab/nomal").GetComponent<Animator>().state);
	}

	[Fact]
	public void ArrowHitsABirdWhichDropsMeatOrAnItemHalfASecondLater() {
		StartRound();
		GameObject hit = null;
		// The loop drags for up to 300 steps of 0.1 s until any bird shows its hit effect. Nothing
		// drops at once; after 0.6 s exactly one meat_items object exists. It carries a CItem only
		// when the hit bird was bird_3.
		for (int i = 0; i < 300 && hit == null; i++) {
			Play("drag 0 0.1");
			hit = Active("bird_N_hit_Prefab");
		}
		Assert.Empty(GameObject.FindGameObjectsWithTag("meat_items"));
		Play("wait 0.6");
		GameObject dropped = GameObject.FindGameObjectsWithTag("meat_items").Single();
		Assert.Equal(hit.name.StartsWith("bird_3"), dropped.GetComponent<CItem>() != null);
	}

	[Fact]
	public void MovingCatCatchesMeatAndTheFifthLegGivesSpeedArrows() {
		StartRound();
		// Holding A for 0.25 s and then D for 0.5 s leaves the moving cat at 320, right under the
		// meat dropped next.
		Play("key A 0.25", "key D 0.5");
		Assert.Equal(320, At("GameMode/movingCat_Prefab").x);

		// Four legs plus this catch make the fifth. The score goes up by 10, the legs reset to 0
		// and five seconds of speed arrows start; after the 1 s wait they have counted down to
		// between 4 and 5.
		CCommon.curChickenLeg = 4;
		Drop("CreateMeat", 320, 0);
		Play("wait 1");
		Assert.Equal(10, CCommon.curScore);
		Assert.Equal(0, CCommon.curChickenLeg);
		Assert.InRange(CCommon.speedArrowTime, 4, 5);
		Assert.NotNull(GameObject.Find("GameMode/movingCat_Prefab/eftGet"));

		// Meat dropped far from the cat is missed, which takes one leg (2 to 1) and leaves the
		// score at 10.
		CCommon.curChickenLeg = 2;
		Drop("CreateMeat", -600, 100);
		Play("wait 1.5");
		Assert.Equal(1, CCommon.curChickenLeg);
		Assert.Equal(10, CCommon.curScore);
	}

	[Fact]
	public void ItemsGiveAScoreBonusWithAllFruitElseAFruitBack() {
		StartRound();
		// With all five fruit, an item gives 100 points and shows the score effect.
		Drop("CreateItem", 200, 0);
		Play("wait 1");
		Assert.Equal(100, CCommon.curScore);
		Assert.NotNull(GameObject.Find("GameMode/movingCat_Prefab/eftItemGetScore"));

		// FindGameObjectsWithTag returns only active objects. So after hiding one fruit and
		// setting curFruit to 4, a count of five proves the item brought a fruit object back, and
		// only the fruit effect shows.
		GameObject.FindGameObjectsWithTag("fruit")[1].SetActive(false);
		CCommon.curFruit = 4;
		Drop("CreateItem", 200, 0);
		Play("wait 1");
		Assert.Equal(5, CCommon.curFruit);
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("fruit").Length);
		Assert.NotNull(GameObject.Find("GameMode/movingCat_Prefab/eftItemGetFruit"));
		Assert.Null(GameObject.Find("GameMode/movingCat_Prefab/eftItemGetScore"));
	}

	[Fact]
	public void RoundEndsWithNoFruitAndTheResultShowsScoreAndSavedBest() {
		StartRound();
		CCommon.curScore = 70;
		// curScore is set first so the best score saved at the end is 70; the constructor sets
		// highScore to 0. The birds must take all the fruit within 60 s.
		WaitUntil(() => CCommon.curFruit == 0, 60);
		Assert.NotNull(GameObject.Find("fallingCat_prefab(Clone)"));
		Assert.NotNull(GameObject.Find("OTLCat_Prefab(Clone)"));
		Assert.Null(GameObject.Find("GameMode/movingCat_Prefab"));
		// One second after the cats fall the mode is ResultMode, though the GameUI is still
		// current. The labels and the saved best are checked 2.1 s later.
		Play("wait 1");
		Assert.Equal("ResultMode", Program.Mode());
		Assert.Equal("GameUI(Clone)", Program.CurrentUI().name);
		Play("wait 2.1");
		Assert.Equal("70", UI("score").GetComponent<UILabel>().text);
		Assert.Equal("70", UI("bestScore").GetComponent<UILabel>().text);
		Assert.Contains("highscore=70", File.ReadAllText(prefs));
		Assert.Null(GameObject.Find("OTLCat_Prefab(Clone)"));
	}

	[Fact]
	public void PauseResumeRetryAndHome() {
		StartRound();
		Play("click OnPauseBtn", "wait 2");
		Assert.True(UI("pausePanel").activeSelf);
		Assert.Empty(GameObject.FindGameObjectsWithTag("bird"));
		Play("click OnResumeBtn", "wait 0.1");
		Assert.False(UI("pausePanel").activeSelf);
		Assert.Equal(1, Time.timeScale);
		Play("press Escape");
		Assert.True(CCommon.isPaused);
		Play("press Escape", "background");
		Assert.True(CCommon.isPaused);

		CCommon.curScore = 30;
		// Two retries show no interstitial but still unpause and reset the score. The third retry
		// shows one, and the 1.1 s wait lets the next ad load, so Home shows a second.
		Play("click OnRetryBtn", "click OnRetryBtn");
		Assert.Equal(0, Count("interstitial ad shown"));
		Assert.False(CCommon.isPaused);
		Assert.Equal(0, CCommon.curScore);
		Play("click OnRetryBtn");
		Assert.Equal(1, Count("interstitial ad shown"));
		Play("wait 1.1", "click OnHomeBtn");
		Assert.Equal(2, Count("interstitial ad shown"));
		Assert.Equal("TitleMode", Program.Mode());
	}

	[Fact]
	public void ResultScreenGoesHomeRetriesAndSharesTheScore() {
		StartRound();
		CCommon.curScore = 40;
		CCommon.curFruit = 0;
		// At 3.2 s the result screen is up and the share message carries the score of 40. Escape
		// there goes to the title with an interstitial.
		Play("wait 3.2", "click OnShareBtn");
		Assert.EndsWith("| My score is 40. can you better than me? #GetBirds http://games.example/applink/getbirds.html | image 'banner' 512x288", Printed.Trim());
		Play("press Escape");
		Assert.Equal("TitleMode", Program.Mode());
		Assert.Equal(1, Count("interstitial ad shown"));

		Play("click OnStartBtn");
		CCommon.curFruit = 100;	// holds the round open while the birds take the fruit, until the screenshot
		Play("wait 15.1");
		CCommon.curFruit = 0;
		Play("wait 3.2", "click OnShareBtn");
		// After a round of over fifteen seconds, the shared image has an empty name and keeps the
		// 512x288 size, instead of the banner.
		Assert.EndsWith("| image '' 512x288", Printed.Trim());
		Play("click OnRetryBtn", "wait 0.1");
		Assert.Equal("GameMode", Program.Mode());
		Assert.Equal("GameUI(Clone)", Program.CurrentUI().name);
	}

	[Fact]
	public void SkyDriftsAndTurnsAndCloudsWrapAround() {
		Start();
		float sky = At("sky").y;
		Play("wait 1");
		// At first the sky sinks 6 units a second. After 150 s more it is rising, so it has
		// turned.
		Assert.Equal(sky - 6, At("sky").y, 2);
		Play("wait 150");
		float lowest = At("sky").y;
		Play("wait 1");
		Assert.True(At("sky").y > lowest);

		float cloud = At("cloud0").x;
		// The lambda updates cloud on each check, so it compares each 0.1 s step with the one
		// before. It returns true only when the cloud jumps right, that is when it wraps around.
		WaitUntil(() => {
			float last = cloud;
			cloud = At("cloud0").x;
			return cloud > last;
		}, 330);
		Assert.InRange(cloud, 790, 1000);
	}
}
