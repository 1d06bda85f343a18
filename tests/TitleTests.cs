/*
 * Drives the Title scene through the fixture's shell sh, using typed commands such as press,
 * click, tap, swipe, wait, pause, resume, quit and net off. Each test asserts on the shell's
 * output, on the "prefs" dump and on scene objects. In that output, lines starting with "+" and
 * "-" show objects or texts that appear or go. Boot starts the fixture from saved key/value pairs,
 * turns the network off for offline runs and then runs "show". The helpers At, Run and Drag read
 * positions, fetch the game controller and press, move and release the mouse by hand.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using EvvaRio;

// The Title scene: the title menu, the run from Start to the results, and the title's services, driven by the commands a user types.
public class TitleTests : HostFixture
{
	// A boot on the save so far plus the given values; tutorials are done unless the save says otherwise.
	Shell Boot(bool online, params (string key, int value)[] saved)
	{
		// Prepend puts the default before the caller's pairs. For example, Boot(false,
		// ("tutorialNumbers", 0)) passes (tutorialNumbers, 4) and then (tutorialNumbers, 0).
		Start(saved.Prepend(("tutorialNumbers", 4)).ToArray());
		if (!online) sh.Run("net off");
		sh.Run("show");
		return sh;
	}

	static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
	/// <summary>
	/// Despite its name, this fetches the GameContoroller component of the GameController object;
	/// it does not start a run.
	/// </summary>
	static GameContoroller Run() { return GameObject.Find("GameController").GetComponent<GameContoroller>(); }

	// A drag of dx pixels to the right, as the shell's tap and swipe do it.
	static void Drag(float dx)
	{
		// The button goes down at screen centre for one Shell.Frame and comes up dx pixels to the
		// right; the following 0.5 s lets the gesture take effect.
		Vector3 from = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Engine.SetMouse(from, true);
		Engine.Step(Shell.Frame);
		Engine.SetMouse(from + new Vector3(dx, 0, 0), false);
		Engine.Run(0.5f);
	}

	[Fact]
	public void TitlePlaysBgmTurnsHelpPagesAndChangesMode()
	{
		Boot(false);
		AudioSource bgm = GameObject.Find("BGM").GetComponent<AudioSource>();
		Assert.True(bgm.isPlaying);
		Assert.Equal("bgm_title", bgm.clip.name);
		Assert.Contains("+ HelpPage1", sh.Run("press Help"));
		Assert.Contains("+ Page: 2", sh.Run("click Help NextPage"));
		// From page 2, two BackPage clicks reach page 3: back to 1, then round to the last page.
		sh.Run("click Help BackPage");
		Assert.Contains("+ Page: 3", sh.Run("click Help BackPage"));
		Assert.Contains("- HelpPage3", sh.Run("press Help_Back"));
		// The wait output is joined to the press output because the mode sign may change during
		// the wait.
		Assert.Contains("[ModeChange] <mode_classic>", sh.Run("press ModeChange") + sh.Run("wait 1"));
		Assert.Equal(Common.gameModeClassic, Player.GetPlayer().GetGameMode());
		Assert.Equal("sign_classic", GameObject.Find("ModeSign").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Contains("[ModeChange] <mode_standard>", sh.Run("press ModeChange") + sh.Run("wait 1"));
	}

	[Fact]
	public void TutorialsCoverButtonsShowPagesFirstAndCountSteps()
	{
		// With tutorialNumbers 0, covers block Treasure and ModeChange. Start first shows two
		// tutorial pages, and the player becomes active only after the second page closes.
		Boot(false, ("tutorialNumbers", 0));
		string title = sh.Run("show");
		Assert.Contains("TreasureCover <cover>", title);
		Assert.Contains("ModeChangeCover <cover>", title);
		Assert.Contains("not pressable", sh.Run("press Treasure"));
		Assert.Contains("+ TutorialPage <tutorial_score1>", sh.Run("press Start"));
		Assert.False(GameObject.Find("Player").GetComponent<GameCharacter>().GetIsActive());
		Assert.Contains("+ TutorialPage <tutorial_score2>", sh.Run("tap"));
		Assert.Contains("- TutorialPage <tutorial_score2>", sh.Run("tap"));
		Assert.True(GameObject.Find("Player").GetComponent<GameCharacter>().GetIsActive());
		Assert.Equal(1, Player.GetPlayer().GetTutorialNumbers());

		// At step 2, the menu tutorial closes after the taps and the counter is saved as 3.
		Boot(false, ("tutorialNumbers", 2));
		Assert.Contains("- MenuTutorial1", sh.Run("wait 1") + sh.Run("tap"));
		sh.Run("tap");
		Assert.Contains("tutorialNumbers=3", sh.Run("prefs"));
	}

	[Fact]
	public void StartAndTreasureBeginRunsOfTheirKind()
	{
		Boot(false);
		string run = sh.Run("press Start");
		Assert.Contains("- [Start]", run);
		Assert.Contains("+ UnitIcon <unit_distance>", run);
		Assert.Contains("+ StopButton", run);
		Assert.True(GameObject.Find("Player").GetComponent<GameCharacter>().GetIsActive());
		Boot(false);
		Assert.Contains("+ UnitIcon <unit_treasure>", sh.Run("press Treasure"));
		Assert.True(Player.GetPlayer().GetIsGameModeTreasure());
	}

	[Fact]
	public void TapHopsForwardSwipesTurnTheCameraFollowsAndTheScoreCounts()
	{
		Boot(false);
		sh.Run("press Start");
		float camera = At("CameraController").z;
		sh.Run("tap");
		sh.Run("tap");
		// Two taps and a swipe up put the player at z 3, so the score reads 3.
		Assert.Contains("+ Score: 3", sh.Run("swipe up"));
		sh.Run("swipe right");
		Assert.Equal(new Vector3(1, 0, 3), At("Player"));
		sh.Run("swipe left");
		sh.Run("swipe down");
		Assert.Equal(new Vector3(0, 0, 2), At("Player"));
		// Moving back to z 2 keeps the score at 3, the furthest point reached.
		Assert.Equal(3, Run().GetScore());
		Assert.True(At("CameraController").z > camera);
	}

	[Fact]
	public void ASwipeNeedsTheSensitivitysDistanceElseItIsATap()
	{
		Boot(false);
		sh.Run("press Start");
		// On the default setting, a 40-pixel drag is short of a swipe and hops forward like a tap.
		Drag(40);
		Assert.Equal(new Vector3(0, 0, 1), At("Player"));
		// With IsTablet set to 1, the same 40 pixels count as a swipe, so the player steps
		// sideways instead of forward.
		Boot(false, ("IsTablet", 1));
		sh.Run("press Start");
		Drag(40);
		Assert.Equal(new Vector3(1, 0, 0), At("Player"));
		Drag(-40);
		Assert.Equal(Vector3.zero, At("Player"));
	}

	[Fact]
	public void TheDeadLineChasesAlertsAndKills()
	{
		Boot(false);
		sh.Run("press Start");
		float wall = At("DebtLine").z;
		// After 2.5 s the wall has moved forward and is playing its near-warning sound; 5 s more
		// reach the player and end the run.
		sh.Run("wait 2.5");
		Assert.True(At("DebtLine").z > wall);
		Assert.Equal("se_wall_near", GameObject.Find("DebtLine").GetComponent<AudioSource>().clip.name);
		Assert.Contains("+ [ResultButton]", sh.Run("wait 5"));
		Assert.Contains("DieTypeDeadLine=1", sh.Run("prefs"));
	}

	[Fact]
	public void AnInstantItemPushesTheWallBack()
	{
		Boot(false);
		sh.Run("press Start");
		sh.Run("wait 3");
		float wall = At("DebtLine").z;
		// Instant item 3 shows its icon and, within 0.5 s, moves the wall back by more than one
		// unit.
		GameObject.Find("Player").GetComponent<GameCharacter>().SetItemStatus(InstantItem.GetInstantItem(3));
		Assert.Contains("+ InstantIconImage <Icon_BackDeadLine>", sh.Run("wait 0.5"));
		Assert.True(At("DebtLine").z < wall - 1);
	}

	[Fact]
	public void PauseByTheStopButtonOrTheBackgroundAndATapResumes()
	{
		Boot(false);
		sh.Run("press Start");
		Assert.Contains("+ Pause", sh.Run("click GameController Pause"));
		float wall = At("DebtLine").z;
		sh.Run("wait 3");
		// While paused, the wall does not move at all in 3 s.
		Assert.Equal(wall, At("DebtLine").z);
		Assert.Contains("- Pause", sh.Run("tap"));
		// The first tap only closes the pause; only this second tap hops the player to z 1.
		sh.Run("tap");
		Assert.Equal(1f, At("Player").z);
		// Sending the app to the background and back also shows the pause screen.
		sh.Run("pause");
		Assert.Contains("+ Pause", sh.Run("resume"));
	}

	[Fact]
	public void TheRunEndsWithResultsBestLeaderboardAndBonusCoins()
	{
		Boot(false);
		sh.Run("press Start");
		// Ten taps score 10, and the two added items give two item icons on the results.
		for (int i = 0; i < 10; i++) sh.Run("tap");
		Run().AddItem(1001);
		Run().AddItem(1002);
		string result = sh.Run("wait 8");
		Assert.Contains("ShareScore: 10", result);
		// A score of 10 reaches the bonus criterion, so 10 coins are added to the run's whole coin
		// count.
		Assert.Contains("+ Coins: " + (Run().GetWholeCoin() + 10), result);
		Assert.Contains("NewRecordText: NEW RECORD!", result);
		Assert.Contains("ItemsStar1 <star>", result);
		Assert.Contains("Emotion <emotion_joy>", result);
		Assert.Contains("ItemIcon#2", result);
		// The field item on lane 2 is drawn at random and may come first.
		string[] names = { "ItemName: りんご", "ItemName: ほうせき" };
		string first = sh.Run("click ItemIcon#1 Push");
		int a = first.Contains(names[0]) ? 0 : 1;
		Assert.Contains(names[a], first);
		Assert.Contains(names[1 - a], sh.Run("click Items NextItem"));
		Assert.Contains(names[a], sh.Run("click Items BackItem"));
		Assert.Contains("Social: score 10 on " + Common.googlePlayGameStandardRankingID, result);
		string prefs = sh.Run("prefs");
		Assert.Contains("personalbestStandard=10", prefs);
		Assert.Contains("\nCoin=" + (Run().GetWholeCoin() + 10) + "\n", prefs);
		Assert.Contains("+ [Start]", sh.Run("press ResultButton") + sh.Run("wait 1"));
	}

	[Fact]
	public void EachRecordCharacterIsGivenAndRevealedOnceOnItsPlay()
	{
		// With PlayCount 2, the next play gives the cat character and reveals it on the results;
		// the following play does not reveal it again.
		Boot(false, ("PlayCount", 2));
		sh.Run("press Start");
		string reveal = sh.Run("wait 8");
		Assert.Contains("RecordName: ねこゲット！！", reveal);
		Assert.Contains("RecordIcon <icon_Cat>", reveal);
		Assert.Contains("- RecordName", sh.Run("tap"));
		sh.Run("press ResultButton");
		sh.Run("wait 1");
		sh.Run("press Start");
		Assert.DoesNotContain("RecordName", sh.Run("wait 8"));
		Assert.Contains("AcquisitionNumer1=1", sh.Run("prefs"));

		// With PlayCount 9, the next play gives the bear, stored as item 103 in the second
		// acquisition slot.
		Boot(false, ("PlayCount", 9));
		Assert.Contains("RecordName: くまゲット！！", sh.Run("press Start") + sh.Run("wait 8"));
		Assert.Contains("AcquisitionItem2=103", sh.Run("prefs"));
	}

	[Fact]
	public void TheFirstRunsResultTutorialPaysTheBonusCoinsOnce()
	{
		Boot(false, ("tutorialNumbers", 0));
		sh.Run("press Start");
		// The fourteen taps give a score past the bonus criterion; the result tutorial then pays
		// the bonus once, on the final tap.
		for (int i = 0; i < 14; i++) sh.Run("tap");
		Assert.Contains("+ TutorialResult", sh.Run("wait 8"));
		sh.Run("wait 3");
		sh.Run("tap");
		Assert.Contains("\nCoin=" + (Run().GetWholeCoin() + 10) + "\n", sh.Run("prefs"));
	}

	[Fact]
	public void BestsAreKeptPerModeAndTreasureFlag()
	{
		Boot(false, ("personalbestStandard", 5));
		sh.Run("press Start");
		sh.Run("tap");
		// A score of 1 does not beat the saved best of 5, so no new record is shown.
		Assert.DoesNotContain("NEW RECORD", sh.Run("wait 8"));
		sh.Run("press ResultButton");
		sh.Run("wait 1");
		sh.Run("press ModeChange");
		sh.Run("wait 1");
		sh.Run("press Treasure");
		// After the switch to classic, a treasure run with 3 coins sets treasureBest. The
		// standard-mode and other bests stay at their saved values.
		Run().AddCoin(3);
		sh.Run("wait 8");
		string prefs = sh.Run("prefs");
		Assert.Contains("personalbestStandard=5", prefs);
		Assert.Contains("treasureBest=3", prefs);
		Assert.Contains("treasurebestStandard=0", prefs);
		Assert.Contains("PersonalBast=0", prefs);
	}

	[Fact]
	public void BonusCoinsFollowTheLastCriterionReached()
	{
		Boot(false);
		BonusCoinCalc bonus = Run().bonusCoin.GetComponent<BonusCoinCalc>();
		// The criterion is 10: a score of 9 earns nothing and 10 earns a bonus.
		Assert.False(bonus.IsGetBonusCoin(9));
		Assert.True(bonus.IsGetBonusCoin(10));
		// A score of 49 pays 20 coins, the amount for the last criterion it reached.
		bonus.BonusCoin(49);
		Assert.Contains("\nCoin=20\n", sh.Run("prefs"));
	}

	[Fact]
	public void AchievementsAreReportedAtTheNextTitle()
	{
		Boot(false);
		sh.Run("press Start");
		Assert.DoesNotContain("Social: achievement", sh.Run("wait 8"));
		// The first-play achievement is reported only after returning to the title, not on the
		// results.
		Assert.Contains("Social: achievement ACHIEVEMENT_FIRST_PLAY 100", sh.Run("press ResultButton") + sh.Run("wait 1"));
	}

	[Fact]
	public void SharingTheResultPaysOnceThenReturnsToTitle()
	{
		Boot(true);
		sh.Run("press Start");
		sh.Run("wait 8");
		string shared = sh.Run("press Sns");
		Assert.Contains("Share: ", shared);
		// The shared image is the screenshot file under persistentDataPath in external_cache.
		Assert.Contains(Path.Combine(Application.persistentDataPath, "external_cache", Common.screenshotName), shared);
		Assert.DoesNotContain("(image missing)", shared);
		// Online sharing pays 30 coins once; offline, the same button only shows a warning.
		Assert.Contains("+ Coins: 30", sh.Run("press ResultButton"));
		Assert.Contains("+ [Start]", sh.Run("wait 2"));
		Assert.Contains("\nCoin=30\n", sh.Run("prefs"));

		Boot(false);
		sh.Run("press Start");
		sh.Run("wait 8");
		Assert.Contains("+ ShareWarning", sh.Run("press Sns"));
	}

	[Fact]
	public void TheAdButtonShowsAfterTheIntervalAndPaysACoinReward()
	{
		Boot(true, ("PlayCount", 1));
		Assert.Null(GameObject.Find("UnityAdsButton"));
		// Two minutes since the last ad is too soon for the button; three minutes is enough.
		Player.GetPlayer().SetLastTimeUnityAds(DateTime.Now.AddMinutes(-2));
		AdvertisingController.GetInstance().CheckUnityAdsTime();
		Assert.Null(GameObject.Find("UnityAdsButton"));
		Player.GetPlayer().SetLastTimeUnityAds(DateTime.Now.AddMinutes(-3));
		AdvertisingController.GetInstance().CheckUnityAdsTime();
		string ad = sh.Run("click UnityAdsButton Push") + sh.Run("wait 0.5");
		Assert.Contains("Advertisement: show", ad);
		// A finished ad pays 100 coins and removes the button.
		Assert.Contains("+ CoinText: 100", ad);
		Assert.Null(GameObject.Find("UnityAdsButton"));
		Assert.Contains("\nCoin=100\n", sh.Run("prefs"));

		// A skipped ad pays nothing.
		Player.GetPlayer().SetLastTimeUnityAds(DateTime.Now.AddMinutes(-3));
		AdvertisingController.GetInstance().CheckUnityAdsTime();
		// With the result set to Skipped before the push, the coin count stays at the 100 from the
		// first ad.
		UnityEngine.Advertisements.Advertisement.showResult = UnityEngine.Advertisements.ShowResult.Skipped;
		Assert.Contains("Advertisement: show", sh.Run("click UnityAdsButton Push"));
		Assert.Equal(100, Player.GetPlayer().GetCoin());
	}

	[Fact]
	public void TheGiftGivesTwoKeysEveryThirtyMinutesThenTheTwitterLink()
	{
		Boot(false, ("PlayCount", 1));
		// Thirty minutes since the last gift makes the gift due, and the Twitter link is hidden
		// while the gift button shows.
		Player.GetPlayer().SetLastTimeGift(DateTime.Now.AddMinutes(-30));
		string due = sh.Run("wait 0.1");
		Assert.Contains("+ GiftButton", due);
		Assert.Contains("- TwitterLink", due);
		Assert.Contains("+ KeyText: 2", sh.Run("click GiftButton Push"));
		// The two keys are stored as the count of the first acquired item.
		Assert.Contains("AcquisitionNumer1=2", sh.Run("prefs"));
		Assert.Contains("+ TwitterLink", sh.Run("wait 1"));
		Assert.Contains("OpenURL: http://twitter.com/sample_studio", sh.Run("click TwitterLink Push"));
	}

	[Fact]
	public void TheReviewPromptPaysOnYesAndCountsLaterOnNo()
	{
		Boot(true, ("PlayCount", 5));
		string yes = sh.Run("click Review PushYes");
		// With PlayCount 5, Yes opens the store link and pays 300 coins.
		Assert.Contains("OpenURL: http://store.example/storelink_android/", yes);
		Assert.Contains("\nCoin=300\n", sh.Run("prefs"));
		Boot(true, ("PlayCount", 5), ("IsEndReview", 0));
		// No hides the prompt and stores one later push.
		Assert.Contains("- ReviewText", sh.Run("click Review PushNo"));
		Assert.Contains("LaterPush=1", sh.Run("prefs"));
	}

	[Fact]
	public void TheReviewPromptWaitsForEnoughPlays()
	{
		// Four plays are too few for the prompt, and five are enough. A stored later push keeps it
		// hidden even at nine plays.
		Boot(false, ("PlayCount", 4));
		Assert.Null(GameObject.Find("Review"));
		Boot(false, ("PlayCount", 9), ("LaterPush", 1));
		Assert.Null(GameObject.Find("Review"));
		Boot(false, ("PlayCount", 5));
		Assert.NotNull(GameObject.Find("Review"));

		// "Later" a day ago at this hour: it comes again once secondPlayCount more plays are done.
		Boot(false, ("PlayCount", 9), ("LaterPush", 1));
		Player.GetPlayer().SetLastTimeReview(DateTime.UtcNow.AddDays(-1));
		Player.GetPlayer().SetTemPlayCount(3);
		// The values are saved before the Title reloads, so the reloaded scene starts from them
		// rather than from the boot's.
		GameData.GetInstance().Save();
		Application.LoadLevel("Title");
		sh.Run("wait 1");
		Assert.NotNull(GameObject.Find("Review"));
	}

	[Fact]
	public void ANewerServerVersionShowsTheUpdateDialog()
	{
		// A server version of 2 shows the update dialog. Yes opens the store, and the dialog stays
		// afterwards.
		File.WriteAllText(TitleScene.ServerVersionFile(), "{\"last\":{\"version\":2}}");
		Boot(true);
		Assert.Contains("OpenURL: http://store.example/game/storelink_android/", sh.Run("click VersionCheck PushYes"));
		Assert.Contains("UpdateDialog", sh.Run("show"));
		// A server version of 1 shows no version check.
		File.WriteAllText(TitleScene.ServerVersionFile(), "{\"last\":{\"version\":1}}");
		Boot(true);
		Assert.Null(GameObject.Find("VersionCheck"));
	}

	[Fact]
	public void PushNotificationsAreScheduledOrCancelledOnPause()
	{
		Boot(false, ("PlayCount", 1));
		string on = sh.Run("pause");
		Assert.Contains("scheduleLocalNotification(＿／(*・ω・)ノ プレゼントが届いてるよ", on);
		// Pausing with pushes allowed schedules five notifications. With CanPush 0, quitting
		// cancels five instead.
		Assert.Equal(5, on.Split("scheduleLocalNotification").Length - 1);
		Boot(false, ("PlayCount", 1), ("CanPush", 0));
		Assert.Equal(5, sh.Run("quit").Split("cancelLocalNotification").Length - 1);
	}

	[Fact]
	public void TheTitleTakesTheSeasonOfTheCharactersStage()
	{
		// Character 102 is owned and selected, and its stage 1 gives the title a snow background
		// and snow effect.
		Boot(false, ("ItemCount", 2), ("AcquisitionItem1", 102), ("AcquisitionNumer1", 1), ("CharacterID", 102));
		Assert.Contains("Background <bg_snow>", sh.Run("show"));
		Assert.NotNull(GameObject.Find("Snow(Clone)"));

		// A stage past the last season takes the last season.
		Item cat = Item.GetItem(102);
		// Item.GetItem returns an object that later boots read, so the finally block puts StageID
		// back to 1 even if an assertion fails.
		cat.StageID = 2;
		try
		{
			Boot(false, ("ItemCount", 2), ("AcquisitionItem1", 102), ("AcquisitionNumer1", 1), ("CharacterID", 102));
			Assert.NotNull(GameObject.Find("Snow(Clone)"));
		}
		finally { cat.StageID = 1; }
	}
}
