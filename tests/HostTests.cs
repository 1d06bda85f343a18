/*
 * Drives the game host through Shell commands on an empty save folder and checks booting, saving
 * across a restart, scene moves from the menu buttons, the debug menu, the touch effect and the
 * battle and result menus. HostFixture sets GAME_DATA_PATH in its constructor. Start then clears
 * the Player singleton, resets the Engine, writes any given values through PlayerPrefs and only
 * then makes the Shell, so the game boots from those values. Dispose repeats the reset and the
 * clearing.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using EvvaRio;

// Starts the host on a fresh save folder; saved values can be put there first, as an earlier play would have.
public abstract class HostFixture : IDisposable
{
	/// <summary>
	/// The shell the last Start made; its Run returns the printed text that the assertions search.
	/// </summary>
	protected Shell sh;

	protected HostFixture()
	{
		// xUnit makes a new instance for each test, so each test saves into its own temporary
		// folder.
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
	}

	protected Shell Start(params (string key, int value)[] saved)
	{
		ForgetPlayer();
		Engine.Reset();
		foreach ((string key, int value) in saved) PlayerPrefs.SetInt(key, value);
		return sh = new Shell();
	}

	/// <summary>
	/// The same clean-up as Start's, so the next test finds no world or Player left over.
	/// </summary>
	public void Dispose() { Engine.Reset(); ForgetPlayer(); }

	// The Player singleton outlives Engine.Reset: each start begins from a new one, and none is left to the next test.
	static void ForgetPlayer() { typeof(Player).GetField("sMySelf", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null); }
}

public class HostTests : HostFixture
{
	[Fact]
	public void BootsIntoTitleWithTheSingletons()
	{
		Start();
		Assert.StartsWith("== Title", sh.Run("show"));
		Assert.NotNull(GameObject.Find("EternalObjects").GetComponent<GameData>());
		// A fresh save selects character 101.
		Assert.Equal(101, Player.GetPlayer().GetCharacterID());
	}

	[Fact]
	public void ProgressIsThereAfterQuitAndANewStart()
	{
		// Played under a day-first date format; the next start's format is another.
		CultureInfo before = CultureInfo.CurrentCulture, dayFirst = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		dayFirst.DateTimeFormat.ShortDatePattern = "dd.MM.yyyy";
		dayFirst.DateTimeFormat.DateSeparator = ".";
		CultureInfo.CurrentCulture = dayFirst;
		try
		{
			// The gift time is stored while the day-first culture is current; the second start,
			// under the restored culture, must still load that save.
			Start(("OpenChestCount", 1), ("tutorialNumbers", 4)).Run("press Debug");
			sh.Run("press AddCoin");
			Player.GetPlayer().SetLastTimeGift(new DateTime(2026, 12, 16, 13, 0, 0));
			sh.Run("quit");
		}
		finally { CultureInfo.CurrentCulture = before; }
		// Coin=2000 after one AddCoin in each run shows that the first run's coins were saved on
		// quit.
		Start().Run("press Debug");
		sh.Run("press AddCoin");
		string saved = sh.Run("prefs");
		Assert.Contains("Coin=2000", saved);
		Assert.Contains("OpenChestCount=1", saved);
		Assert.Equal(4, Player.GetPlayer().GetTutorialNumbers());
	}

	[Fact]
	public void EveryMenuButtonMovesToItsScene()
	{
		Start();
		// The route presses each menu button from several scenes and ends back at Title; each
		// press must print the header of the scene it reaches.
		foreach (string[] step in new[] { new[] { "Character", "CharacterSelect" }, new[] { "Collection", "Collection" }, new[] { "Gacha", "Gacha" },
			new[] { "Record", "Record" }, new[] { "Option", "Option" }, new[] { "Record", "Record" }, new[] { "Character", "CharacterSelect" },
			new[] { "Gacha", "Gacha" }, new[] { "Character", "CharacterSelect" }, new[] { "Option", "Option" }, new[] { "Collection", "Collection" },
			new[] { "Option", "Option" }, new[] { "Back", "Title" } })
			Assert.Contains("== " + step[1] + "\n", sh.Run("press " + step[0]));
	}

	[Fact]
	public void DebugMenuOpensAsAChildIgnoresBackAndReloadClosesIt()
	{
		Start().Run("press Debug");
		// The debug menu disables its parent, so Character is refused and back leaves the debug
		// buttons shown; Reload removes them, and after a second Debug can be pressed again.
		Assert.False(MenuManager.GetMenu<Menu>("Menu_Debug").GetParent().IsEnable());
		Assert.Contains("not pressable", sh.Run("press Character"));
		Assert.DoesNotContain("- [AddCoin]", sh.Run("back"));
		Assert.Contains("- [AddCoin]", sh.Run("press Reload"));
		sh.Run("wait 1");
		Assert.Contains("+ [AddCoin]", sh.Run("press Debug"));
	}

	[Fact]
	public void ATouchBeginShowsTheTouchEffectThere()
	{
		Start();
		Engine.SetTouches(new Touch { fingerId = 0, position = new Vector2(100, 200), phase = TouchPhase.Began });
		Engine.Step(Shell.Frame);
		Engine.SetTouches();
		float unit = MenuManager.GetInstance().GetUICamera().orthographicSize * 2 / Screen.height;	// the UI camera's world units a pixel
		// The touch point is measured from the screen centre and scaled to UI world units; the
		// effect sits at z -499.
		Assert.Equal(new Vector3((100 - Screen.width / 2f) * unit, (200 - Screen.height / 2f) * unit, -499), GameObject.Find("Touch(Clone)").transform.position);
		// Within 1.5 seconds the effect is gone.
		Engine.Run(1.5f);
		Assert.True(GameObject.Find("Touch(Clone)") == null);
	}

	[Fact]
	public void BattleAndResultMenusStartTheSceneTheirButtonNames()
	{
		Start(("tutorialNumbers", 4)).Run("press Start");
		Assert.Contains("+ [Start]", sh.Run("press BattleMenu"));
		// Each menu's Start button leads to a scene: the battle menu's to one that shows a
		// Treasure button, the result menu's, after the 25-second wait, to Share.
		Assert.Contains("+ [Treasure]", sh.Run("press Start") + sh.Run("wait 1"));
		sh.Run("press Start");
		sh.Run("wait 25");
		Assert.Contains("+ [Start]", sh.Run("press ResultMenu"));
		Assert.Contains("== Share\n", sh.Run("press Start") + sh.Run("wait 1"));
	}
}
