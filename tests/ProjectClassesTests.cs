/*
 * Tests framework classes on scenes built in code: tables, scene requests and dialogs. The
 * constructor gives each test a new GAME_DATA_PATH folder and resets the Engine; Dispose resets it
 * again. Go builds a named object under an optional parent, Eternal adds the lasting singletons
 * (sound with its sources and clips, GameData, MenuManager with an ESCAPE-type button) and Scene
 * registers and loads a scene and steps one frame. Prefabs the code loads by path are registered
 * as builder functions before the scene that needs them runs.
 */
using System;
using System.IO;
using EvvaRio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world, so the test classes must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The project classes: tables, scene requests and dialogs.
public class ProjectClassesTests : IDisposable
{
	public ProjectClassesTests()
	{
		// A GUID in N form makes the folder name unique for each test.
		string dir = Path.Combine(Path.GetTempPath(), "proj" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
		Engine.Reset();
	}

	public void Dispose()
	{
		Engine.Reset();
	}

	// Records the answer a dialog hands to its caller.
	class Answer : MonoBehaviour
	{
		public string mName;
		public int mCount;
		/// <summary>
		/// Keeps the name of the last pressed button and how many answers arrived.
		/// </summary>
		void OnButtonPressed(ButtonController iButton) { mName = iButton.name; mCount++; }
	}

	static GameObject Go(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	// The lasting singletons the framework needs: sound, save data and menus.
	static void Eternal()
	{
		GameObject go = Go("EternalObjects");
		go.AddComponent<AudioSource>();
		SoundManager sound = go.AddComponent<SoundManager>();
		sound.mBGM = go.AddComponent<BGM>();
		sound.mSESource = Go("SE", go).AddComponent<AudioSource>();
		sound.mSEClips = new[] { new AudioClip() };
		sound.mBGMClips = new[] { new AudioClip() };
		go.AddComponent<GameData>();
		GameObject menus = Go("MenuManager");
		menus.AddComponent<MenuManager>();
		menus.AddComponent<ButtonController>().Type = ButtonController.ButtonType.ESCAPE;
	}

	static void Scene(Action build)
	{
		Engine.RegisterScene("Test", build);
		Engine.LoadScene("Test");
		// One thirtieth of a second is one frame, so the built objects start before the test uses
		// them.
		Engine.Step(1f / 30f);
	}

	[Fact]
	public void TablesGiveTheSameRowForAnIdAndNullForAnUnknownOne()
	{
		Item item = Item.GetItem(101);
		Assert.Same(item, Item.GetItem(101));
		Assert.Contains(item, Item.GetItemList());
		Assert.Null(Item.GetItem(9999));
		Assert.NotEmpty(GameString.GetString("Tweet_Hashtag"));
		// An unknown key gives an empty string, not null.
		Assert.Equal(string.Empty, GameString.GetString("No_Such_String"));
	}

	[Fact]
	public void ARequestWhileOneIsPendingIsIgnored()
	{
		Engine.RegisterPrefab("UIs/UI_Loading", () => Go("UI_Loading").AddComponent<UI_Loading>().gameObject);
		// Initialize builds the singletons, a 0.2-second fade and the scene manager, and the test
		// then expects Title, not Option, to be loaded.
		Engine.RegisterScene("Initialize", () =>
		{
			Eternal();
			ScreenFade fade = Go("ScreenFade").AddComponent<ScreenFade>();
			fade.mFadeSeconds = 0.2f;
			Go("Image", fade.gameObject).AddComponent<Image>();
			Go("SceneManager").AddComponent<SceneManager>();
		});
		Engine.RegisterScene("Title", () => Go("TitleMenu"));
		Engine.RegisterScene("Option", () => Go("OptionMenu"));

		Engine.LoadScene("Initialize");
		Engine.Step(1f / 30f);
		SceneManager.RequestScene("Option", true);
		// Option is requested while the move to Title is still pending, so it is dropped; after a
		// second Title is loaded and no loading UI remains.
		Engine.Run(1f);
		Assert.Equal("Title", Application.loadedLevelName);
		Assert.True(UnityEngine.Object.FindObjectOfType(typeof(UI_Loading)) == null);
	}

	[Fact]
	public void DialogHandsTheAnswerToItsCallerAndReleasesTheMenuUnderIt()
	{
		// Both dialogs dismiss on start and carry a Message text and Yes, No and OK buttons.
		foreach (string prefab in new[] { "Dialog_Common", "Dialog_Quit" }) Engine.RegisterPrefab("UIs/" + prefab, () =>
		{
			GameObject dialog = Go(prefab);
			dialog.AddComponent<UI_Dialog>().mDismissOnStart = true;
			Go("Message", dialog).AddComponent<Text>();
			foreach (string name in new[] { "Yes", "No", "OK" }) Go(name, dialog).AddComponent<ButtonController>().SetUpOnAwake = true;	// Type NONE
			return dialog;
		});
		Menu menu = null;
		Scene(() =>
		{
			Eternal();
			menu = Go("Title").AddComponent<Menu>();
			menu.gameObject.AddComponent<Answer>();
		});

		// A yes/no dialog shows the message, hides OK and disables the calling menu until it is
		// answered.
		Assert.True(MenuManager.BootCommonDialogYesNo(menu.gameObject, "Quit?"));
		UI_Dialog dialog = MenuManager.GetMenu<UI_Dialog>("Dialog_Common");
		Assert.Equal("Quit?", dialog.transform.FindChild("Message").GetComponent<Text>().text);
		Assert.False(dialog.transform.FindChild("OK").gameObject.activeSelf);
		Assert.False(menu.IsEnable());

		// Yes answers the caller with the button's name; within a frame the menu is enabled again
		// and the dialog destroyed.
		dialog.transform.FindChild("Yes").GetComponent<ButtonController>().OnPressed();
		Engine.Step(1f / 30f);
		Assert.Equal("Yes", menu.GetComponent<Answer>().mName);
		Assert.True(menu.IsEnable());
		Assert.True(dialog == null);

		Answer caller = Go("Caller").AddComponent<Answer>();
		MenuManager.BootCommonDialogOK(caller.gameObject, "Back?");
		MenuManager.GetInstance().Escape();	// the dialog is listed twice; closed, it answers no more
		Assert.Equal(1, caller.mCount);

		// The quit dialog is never booted as a menu, yet answers once and gives the title back.
		menu.GetComponent<Answer>().mCount = 0;
		Assert.True(MenuManager.BootQuitDialogYesNo(menu.gameObject, "Quit?"));
		Assert.False(menu.IsEnable());
		MenuManager.GetInstance().Escape();	// its escape is off
		ButtonController no = MenuManager.GetMenu<UI_Dialog>("Dialog_Quit").transform.FindChild("No").GetComponent<ButtonController>();
		no.OnPressed();
		// The second press on No must not answer again.
		no.OnPressed();
		Engine.Step(1f / 30f);
		Assert.Equal("No", menu.GetComponent<Answer>().mName);
		Assert.Equal(1, menu.GetComponent<Answer>().mCount);
		Assert.True(menu.IsEnable());
	}
}
