/*
 * Runs the menu scenes from Title with the commands a user types (press, click, tap, swipe, wait,
 * prefs) and checks what each scene shows and what it saves: character select and view, skill
 * unlock, collection, record, option, credits, share and the debug menu. Each test starts a fresh
 * save and writes values first where a case needs them. Screens are read as printed lines: "=="
 * heads a scene, and "+" or "-" marks a line that has appeared or gone.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using EvvaRio;

// The menu scenes' jobs (issue 7), driven by the commands a user types. Item list order: Penguin, Panda, Fox, Dog, Bear, Cat | Rabbit.
public class MenuScenesTests : HostFixture
{
	static (string, int)[] OwnsCat(params (string, int)[] more)
	{
		// ItemCount 2 with only slot 1 written, one Cat (102); the extra values are appended after
		// these.
		return new[] { ("ItemCount", 2), ("AcquisitionItem1", 102), ("AcquisitionNumer1", 1) }.Concat(more).ToArray();
	}

	[Fact]
	public void CharacterSelectShowsOwnedIconsAndClearsNewOnOpening()
	{
		Start(OwnsCat(("NewItemCount", 1), ("NewItemsID0", 102)));
		string screen = sh.Run("press Character");
		// The unowned icon #1 shows "?", the owned Cat at #6 shows its icon, and NewItemsID0
		// brings up the NEW mark.
		Assert.Contains("Icon#1 <?>", screen);
		Assert.Contains("Icon#6 <icon_Cat>", screen);
		Assert.Contains("New: NEW", screen);
		// An unowned icon opens no scene; the owned one opens CharacterView, and going back
		// afterwards no longer shows NEW.
		Assert.DoesNotContain("==", sh.Run("click CharacterIcon#1 Push"));
		Assert.Contains("== CharacterView", sh.Run("click CharacterIcon#6 Push"));
		Assert.DoesNotContain("New: NEW", sh.Run("press Back"));
	}

	[Fact]
	public void PagesHoldMaxDisplayIconsAndWrapAround()
	{
		// Page 1 holds the first six items in list order and page 2 Rabbit alone; a second
		// NextPage wraps to page 1.
		Assert.Contains("PageNumber: 1/2", Start().Run("press Character"));
		string next = sh.Run("click Characters NextPage");
		Assert.Contains("+ PageNumber: 2/2", next);
		Assert.Contains("+ Icon <icon_Rabbit>", next);
		Assert.Contains("+ Selected: せんたく中", next);
		Assert.Single(GameObject.Find("Characters").GetComponent<CharacterSelectMain>().GetComponentsInChildren<ViewCharacterIcon>());
		Assert.Contains("+ PageNumber: 1/2", sh.Run("click Characters NextPage"));
	}

	[Fact]
	public void CharacterViewShowsTurnsReactsAndDecides()
	{
		Start(OwnsCat());
		sh.Run("press Character");
		string view = sh.Run("click CharacterIcon#6 Push");
		Assert.Contains("Name: ねこ", view);
		Assert.Contains("Rarity <rarity2>", view);
		Assert.Contains("Detail: 雪が好きなねこ。", view);
		sh.Run("tap");
		// A tap switches the shown cat's texture to its smiling one.
		Assert.Equal("tex_Cat_smile", GameObject.Find("Cat(Clone)").GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture.name);
		Transform turned = GameObject.Find("ViewCharacter").transform;
		sh.Run("swipe left");
		// A swipe turns the model about y.
		Assert.NotEqual(0f, turned.eulerAngles.y);
		Assert.Contains("+ Select_anim", sh.Run("press Decision"));
		// Deciding plays the select animation, returns to Title within two seconds and saves the
		// choice.
		Assert.Contains("== Title", sh.Run("wait 2"));
		Assert.Contains("CharacterID=102", sh.Run("prefs"));
	}

	[Fact]
	public void SkillUnlockAsksThenSpendsOpenCoinAndSaves()
	{
		Start(("Coin", 150));
		sh.Run("press Character");
		sh.Run("click Characters NextPage");
		sh.Run("click CharacterIcon#1 Push");
		// The key icon asks first; NotSettlement closes the question and spends nothing, so it is
		// asked again before Settlement pays.
		Assert.Contains("+ ConfirmText: 100コイン使います", sh.Run("click SkillButton PushKeyIcon"));
		Assert.Contains("- ConfirmText", sh.Run("click SkillButton NotSettlement"));
		sh.Run("click SkillButton PushKeyIcon");
		// 150 coins less the asked 100 leave 50, saved at once.
		Assert.Contains("+ Coin: 50", sh.Run("click SkillButton Settlement"));
		string saved = sh.Run("prefs");
		Assert.Contains("Coin=50", saved);
		Assert.Contains("opneSkillCharacter0=101", saved);
	}

	[Fact]
	public void TooFewCoinsForTheSkillShowTheAlertAndSpendNothing()
	{
		Start(("Coin", 99));
		sh.Run("press Character");
		sh.Run("click Characters NextPage");
		sh.Run("click CharacterIcon#1 Push");
		// 99 coins are one short of 100, so Settlement shows the alert and leaves the coins and
		// the skill count as they were.
		Assert.Contains("+ Alert", sh.Run("click SkillButton Settlement"));
		Assert.Contains("opneSkillCount=0", sh.Run("prefs"));
		Assert.Contains("Coin=99", sh.Run("prefs"));
	}

	[Fact]
	public void CollectionShowsCompletionPerCountedCategoryAndOpensDetails()
	{
		Start(OwnsCat(("NewItemCount", 1), ("NewItemsID0", 1001)));
		string screen = sh.Run("press Collection");
		Assert.Contains("Name#1: アイテム", screen);
		Assert.Contains("Percent#1: 0.0%", screen);
		// Completion is per category: with no owned item in the first it is 0.0%, and the second
		// shows 28.6%, as 2 of 7 would round.
		Assert.Contains("Percent#2: 28.6%", screen);
		Assert.DoesNotContain("かぎ", screen);
		Assert.Contains("New: NEW", screen);
		Assert.Contains("== CollectionDetails", sh.Run("click CategoryButton#2 Push"));
		// Button #2 stores category ID 1: buttons count from 1, IDs from 0.
		Assert.Equal(1, Player.GetPlayer().GetCategoryID());
	}

	[Fact]
	public void RecordShowsTheServiceScreens()
	{
		Start(("PlayCount", 1)).Run("net off");
		// With the network off, sign-in fails and Record is not entered; with it on, Record opens
		// and its buttons open the service's leaderboard and achievements screens.
		Assert.Contains("sign-in failed", sh.Run("press Record"));
		sh.Run("net on");
		Assert.Contains("== Record", sh.Run("press Record"));
		Assert.Contains("Social: leaderboard UI", sh.Run("press Ranking"));
		Assert.Contains("Social: achievements UI", sh.Run("press Achievement"));
	}

	[Fact]
	public void OptionSwitchesAreShownAndSaved()
	{
		Start().Run("press Option");
		// Each switch shows its new state at once and is saved: Mute sets the sound volume to 0.
		Assert.Contains("+ [Mute] <sound_off>", sh.Run("press Mute"));
		Assert.Equal(0f, GameObject.Find("EternalObjects").GetComponentInChildren<AudioSource>().volume);
		Assert.Contains("+ ModeText: 現在はタブレットモードです", sh.Run("press Sensitivity"));
		Assert.Contains("+ [Notification] <push_off>", sh.Run("press Notification"));
		string saved = sh.Run("prefs");
		Assert.Contains("IsSoundPlay=0", saved);
		Assert.Contains("IsTablet=1", saved);
		Assert.Contains("CanPush=0", saved);
		sh.Run("press Back");
		// Back on Title the BGM stays silent, and a button press there plays no sound effect.
		Assert.Equal(0f, GameObject.Find("BGM").GetComponent<AudioSource>().volume);
		GameObject.Find("Help").GetComponent<ButtonController>().OnPressed();
		Assert.False(SoundManager.GetInstance().mSESource.isPlaying);
	}

	[Fact]
	public void CreditPagesTurnAndBackClosesThemInTurn()
	{
		Start().Run("press Option");
		sh.Run("press CreditButton");
		// An icon opens the first credit page and NextItem turns to the next.
		Assert.Contains("+ CreditPage1: Credit 1", sh.Run("click CreditIcon1 ContentSetActive true"));
		Assert.Contains("+ CreditPage2: Credit 2", sh.Run("click Credit NextItem"));
		// While a page is open the Back command prints nothing; the credit's own Back closes the
		// page, then Back closes the options and the next one returns to Title.
		Assert.Equal("", sh.Run("press Back"));
		Assert.Contains("- CreditPage2", sh.Run("click Credit Back"));
		Assert.Contains("+ [Mute]", sh.Run("press Back"));
		Assert.Contains("== Title", sh.Run("press Back"));
	}

	[Fact]
	public void ShareSceneShootsPreviewsSharesAndGoesBack()
	{
		Start();
		// The Share scene is requested directly; a second of frames completes the change.
		SceneManager.RequestScene("Share", true);
		Assert.Contains("== Share", sh.Run("wait 1"));
		Assert.Contains("+ [YesButton]", sh.Run("press ScreenShotButton"));
		// The screenshot is written to persistentDataPath, and sharing sends it with its image
		// present.
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, Common.screenshotName)));
		string shared = sh.Run("press YesButton");
		Assert.Contains("Share: ", shared);
		Assert.DoesNotContain("(image missing)", shared);
		Assert.Contains("- [YesButton]", sh.Run("press NoButton"));
		Assert.Contains("== Title", sh.Run("press Back"));
		Assert.NotNull(GameObject.Find("CameraController"));
	}

	[Fact]
	public void DebugMenuAddsCappedCoinsAndKeysAllCharactersAndClears()
	{
		// Coin starts at 99500 and the keys in slot 1 at 95; AddCoin stops at 99999 and AddKey at
		// 99, and AddAllChara makes ItemCount the size of the whole item table.
		Start(("Coin", 99500), ("ItemCount", 2), ("AcquisitionItem1", 2101), ("AcquisitionNumer1", 95)).Run("press Debug");
		sh.Run("press AddCoin");
		sh.Run("press AddKey");
		sh.Run("press AddAllChara");
		string saved = sh.Run("prefs");
		Assert.Contains("Coin=99999", saved);
		Assert.Contains("AcquisitionNumer1=99", saved);
		Assert.Contains("ItemCount=" + Item.GetItemList().Count, saved);
		// Clear removes its own button and sets the saved coins to 0.
		Assert.Contains("- [Clear]", sh.Run("press Clear"));
		Assert.Contains("Coin=0", sh.Run("prefs"));
	}

	[Fact]
	public void DebugCollidersInstantItemAndReloadActOnTheTitle()
	{
		Start().Run("press Debug");
		// The collider buttons switch the title player's BoxCollider off and on.
		sh.Run("press ColliderOff");
		Assert.False(GameObject.Find("Player").GetComponent<BoxCollider>().enabled);
		sh.Run("press ColliderOn");
		Assert.True(GameObject.Find("Player").GetComponent<BoxCollider>().enabled);
		// This button puts an instant item on with a coin icon; Reload removes both the debug
		// buttons and that icon.
		Assert.Contains("+ InstantIconImage <Icon_Coin>", sh.Run("press Shinkohei"));
		string reloaded = sh.Run("press Reload");
		Assert.Contains("- [Reload]", reloaded);
		Assert.Contains("- InstantIconImage", reloaded);
	}

	[Fact]
	public void SkillOpenTutorialShowsOnceWhenCoinsReachTheCheapestSkill()
	{
		// 100 coins are enough for the skill that costs 100, so opening the character shows the
		// tutorial.
		Start(("tutorialNumbers", 4), ("Coin", 100));
		sh.Run("press Character");
		sh.Run("click Characters NextPage");
		Assert.Contains("SkillOpenTutorial:", sh.Run("click CharacterIcon#1 Push"));
		sh.Run("wait 1");
		// A tap closes it; opened again it does not show, as the save now marks it seen.
		Assert.Contains("- SkillOpenTutorial", sh.Run("tap"));
		sh.Run("press Back");
		sh.Run("click Characters NextPage");
		Assert.DoesNotContain("SkillOpenTutorial", sh.Run("click CharacterIcon#1 Push"));
		Assert.Contains("skillOpenTutorial=1", sh.Run("prefs"));
	}
}
