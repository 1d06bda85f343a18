/*
 * Registers one builder per scene name with Engine, taking Title's builder from TitleScene, and
 * each builder creates a scene's objects, names, tags and inspector values in code. Initialize
 * makes the persistent sound, season, menu, fade and camera objects and the SceneManager. The
 * other builders share Background and Menu<T>, which add the season picture, the named buttons and
 * a Debug button. They then hang the scene's own fields on fresh children and on Prefabs' shared
 * prefabs, sprites and materials. Those Prefabs fields stay null until Prefabs.Register runs, and
 * Shell calls it before loading Initialize.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EvvaRio;

// The scenes of SceneName but Title: only the objects, names, tags, components and inspector values the scripts use.
public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Initialize", Initialize);
		Engine.RegisterScene("Title", TitleScene.Build);
		Engine.RegisterScene("CharacterSelect", CharacterSelect);
		Engine.RegisterScene("CharacterView", CharacterView);
		Engine.RegisterScene("Collection", Collection);
		// These three scenes hold only the background and their menu's buttons.
		Engine.RegisterScene("CollectionDetails", () => { Background(); Menu<Menu_CollectionDetails>("Back", "Character", "Collection", "Gacha", "Record", "Option"); });
		Engine.RegisterScene("Gacha", () => { Background(); Menu<Menu_Gacha>("Back", "Character", "Collection", "Record", "Option"); });
		Engine.RegisterScene("Record", () => { Background(); Menu<Menu_Record>("Back", "Ranking", "Achievement", "Character", "Collection", "Gacha", "Option"); });
		Engine.RegisterScene("Option", Option);
		Engine.RegisterScene("Share", Share);
	}

	// The persistent singletons ("EternalObjects" and the other DontDestroyOnLoad roots); SceneManager then moves to Title.
	static void Initialize()
	{
		GameObject eternal = Build.Go("EternalObjects");
		eternal.AddComponent<Game>();
		// The BGM component sits on its own child with an AudioSource beside it, and SoundManager
		// gets a second child, SE, as its effect source.
		BGM bgm = Build.Add<BGM>("BGM", eternal);
		bgm.gameObject.AddComponent<AudioSource>();
		SoundManager sound = eternal.AddComponent<SoundManager>();
		sound.mBGM = bgm;
		sound.mSESource = Build.Add<AudioSource>("SE", eternal);
		sound.mBGMClips = new[] { Prefabs.Clip("bgm_title", 90f) };
		sound.mSEClips = new[] { Prefabs.Clip("se_ok", 0.2f) };
		eternal.AddComponent<GameData>();
		eternal.AddComponent<AchievementsManager>();
		eternal.AddComponent<EffectManager>();
		eternal.AddComponent<EL_InputManager>();
		eternal.AddComponent<FelloPush>();
		Build.Add<WeatherController>("Weather", eternal);
		SeasonController season = Build.Add<SeasonController>("Season", eternal);
		season.useScene = new List<string> { "Title", "CharacterView" };
		season.mapMaterial = Prefabs.MapMaterial;
		season.objectsMaterial = Prefabs.ObjectsMaterial;
		season.scoreBoardMaterial = Prefabs.ScoreBoardMaterial;
		// The two seasons come in the same order as Background's sprites, default then snow. The
		// default has no weather object and white fog; snow has the Snow prefab and mid-grey fog
		// at 0.5.
		season.seasonItems = new List<SeasonItem> { Season("default", null, Prefabs.ChestDefault, Color.white), Season("snow", Prefabs.Snow, Prefabs.ChestSnow, new Color(0.5f, 0.5f, 0.5f, 1f)) };

		GameObject menus = Build.Go("MenuManager");
		menus.AddComponent<MenuManager>();
		menus.AddComponent<ButtonController>().Type = ButtonController.ButtonType.ESCAPE;	// the ESC button MenuManager hands to Escape
		Camera ui = Build.Add<Camera>("UICamera", menus);
		ui.orthographic = true;
		// The menu canvas renders through the orthographic UI camera, not the main camera.
		menus.AddComponent<Canvas>().worldCamera = ui;

		ScreenFade fade = Build.Add<ScreenFade>("ScreenFade");
		fade.mFadeSeconds = 0.2f;
		Build.Add<Image>("Fade", fade.gameObject).color = Color.black;

		CameraController cameras = Build.Add<CameraController>("CameraController");
		// The MainCamera tag is what Unity's Camera.main looks up.
		cameras.MyCamera = Build.Go("Main Camera", cameras.gameObject, "MainCamera");
		cameras.MyCamera.AddComponent<Camera>();
		cameras.MoveSpeed = 0.5f;

		Build.Add<SceneManager>("SceneManager");
	}

	static SeasonItem Season(string name, GameObject weather, GameObject chest, Color fog)
	{
		// For the name snow this gives the textures map_snow, objects_snow and scoreboard_snow.
		return new SeasonItem { map = Prefabs.Texture("map_" + name), objects = Prefabs.Texture("objects_" + name), scoreboard = Prefabs.Texture("scoreboard_" + name), westher = weather, chest = chest, fog = fog };
	}

	// A scene menu: its buttons are children named as OnButtonPressed compares them, plus the debug menu's BOOT_MENU button.
	static GameObject Menu<T>(params string[] buttons) where T : Menu
	{
		// The object takes the menu type's name, such as Menu_Option, and holds the component; the
		// method returns the GameObject so callers can add children to it.
		GameObject menu = Build.Go(typeof(T).Name);
		menu.AddComponent<T>();
		foreach (string b in buttons) Build.Button(b, menu);
		// Its target Menu_Debug is the name of the debug menu that Prefabs registers under
		// UIs/Menu_Debug.
		Build.Button("Debug", menu, ButtonController.ButtonType.BOOT_MENU, "Menu_Debug");
		return menu;
	}

	// The season's background picture.
	static void Background()
	{
		ChangeTexture change = Build.Add<ChangeTexture>("Background");
		change.target = change.gameObject.AddComponent<Image>();
		change.imageList = new List<Sprite> { Prefabs.Sprite("bg_default"), Prefabs.Sprite("bg_snow") };
	}

	static void CharacterSelect()
	{
		Background();
		GameObject menu = Menu<Menu_CharacterSelect>("Back", "Collection", "Gacha", "Record", "Option");
		CharacterSelectMain main = Build.Add<CharacterSelectMain>("Characters", menu);
		// iconBase gets the CharacterIcon prefab, so Prefabs.Register must have run before this
		// scene loads.
		main.iconBase = Prefabs.CharacterIcon;
		main.pageText = Build.Text("PageNumber", menu);
		// The hint offers both page methods on the Characters object, and Look shows it next to
		// that object.
		Build.Click(main.gameObject, "click Characters NextPage|BackPage");
	}

	static void CharacterView()
	{
		Background();
		GameObject menu = Menu<Menu_CharacterView>("Back", "Decision");
		Build.Text("Select_anim", menu, "けってい！").gameObject.AddComponent<Animation>().clip = new AnimationClip { name = "select", length = 1f };
		Text name = Build.Text("Name", menu);
		// ViewName points at the Text on its own object; ViewRarity and ViewText below do the
		// same.
		name.gameObject.AddComponent<ViewName>().viewName = name;
		Image rarity = Build.Add<Image>("Rarity", menu);
		ViewRarity viewRarity = rarity.gameObject.AddComponent<ViewRarity>();
		viewRarity.rarityImage = rarity;
		viewRarity.raritySprite = Prefabs.Rarities();
		Text detail = Build.Text("Detail", menu);
		detail.gameObject.AddComponent<ViewText>().viewText = detail;
		// Skill finds this object by the name Coin under the menu, so it must exist before Skill
		// runs at the end of this builder.
		Build.Text("Coin", menu).gameObject.AddComponent<CoinNumberController>();
		Build.Text("SkillOpenTutorial", menu, "コインがたまったよ！スキルを開放してみよう").gameObject.AddComponent<SkillOpenTutorial>();

		// The model stands at the origin; the camera looks at it from the front, so a tap at the centre hits its box.
		Build.Add<ViewCamera>("ViewCamera").cameraPos = new Vector3(0f, 1f, -5f);
		ViewCharacter character = Build.Add<ViewCharacter>("ViewCharacter");
		character.gameObject.AddComponent<AudioSource>();
		// The box spans y 0 to 2 around the model at the origin, and the camera at (0, 1, -5) sits
		// at its mid-height, so a ray from the screen centre meets it.
		BoxCollider box = character.gameObject.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, 1f, 0f);
		box.size = new Vector3(1f, 2f, 1f);
		character.motionSpeed = 1f;
		// texName _smile matches a suffix in Prefabs.FaceSuffixes, and each character model has a
		// texture registered for that suffix.
		character.texName = "_smile";
		character.blinkTime = 1f;
		character.viewJampInterval = 1f;
		character.sePlayDelayTime = 0.2f;
		character.junpSE = Prefabs.Clip("se_jump", 0.3f);
		character.skillButton = Skill(menu);
	}

	// The skill button, its window, the unlock confirmation and the too-few-coins alert.
	static SkillButton Skill(GameObject menu)
	{
		SkillButton skill = Build.Add<SkillButton>("SkillButton", menu);
		GameObject g = skill.gameObject;
		Build.Text("SkillName", g);
		skill.littleSkillIcon = Build.Add<Image>("LittleSkillIcon", g);
		skill.keyIcon = Build.Add<Image>("KeyIcon", g).gameObject;
		// KeyIcon shows the lock sprite from the start, so the listing shows <lock> for it.
		skill.keyIcon.GetComponent<Image>().sprite = Prefabs.Sprite("lock");
		skill.priceText = Build.Text("Price", g);
		skill.skillWindow = Build.Go("SkillWindow", menu);
		skill.windowSkillName = Build.Text("WindowSkillName", skill.skillWindow);
		skill.skillWindow.AddComponent<SkillWindow>().skillDescription = Build.Text("Description", skill.skillWindow);
		skill.skillIcon = Build.Add<Image>("SkillIcon", skill.skillWindow);
		skill.settlementButton = Build.Text("SettlementButton", skill.skillWindow, "かいほうする").gameObject;
		skill.alertWindow = Build.Text("Alert", menu, "コインがたりないよ").gameObject;
		skill.confirmationWindow = Build.Add<ConfirmationWindow>("ConfirmationWindow", menu);
		skill.confirmationWindow.coinText = Build.Text("ConfirmText", skill.confirmationWindow.gameObject);
		// FindChild returns null when no child is named Coin, and GetComponent on that null would
		// then throw.
		skill.coin = menu.transform.FindChild("Coin").GetComponent<CoinNumberController>();
		skill.notOpenSkillIcon = Prefabs.Sprite("skill_lock");
		skill.iconPath = Prefabs.SkillIconPath;
		skill.effectObjects = new List<GameObject>();
		skill.canOpenCoinColor = Color.white;
		skill.canNotOpenCoinColor = new Color(1f, 0f, 0f, 1f);
		// The key icon and the settlement button both lead to PushKeyIcon, and the confirmation
		// window's clicks go to methods on SkillButton, not on the window.
		Build.Click(g, "click SkillButton SkillButonPush");
		Build.Click(skill.keyIcon, "click SkillButton PushKeyIcon");
		Build.Click(skill.settlementButton, "click SkillButton PushKeyIcon");
		Build.Click(skill.confirmationWindow.gameObject, "click SkillButton Settlement|NotSettlement");
		return skill;
	}

	static void Collection()
	{
		Background();
		GameObject menu = Menu<Menu_Collection>("Back", "Character", "Gacha", "Record", "Option");
		GameObject g = Build.Go("CategoryList", menu);
		g.AddComponent<RectTransform>();
		CategoryList list = g.AddComponent<CategoryList>();
		// The button template is the CategoryButton prefab's RectTransform; each button is 560 by
		// 120 on a 640-wide screen.
		list.ButtonBase = Prefabs.CategoryButton.GetComponent<RectTransform>();
		list.ButtonSize = new Vector2(560f, 120f);
		list.notCollectonCategory = new List<string> { "key" };
	}

	static void Option()
	{
		Background();
		GameObject menu = Menu<Menu_Option>("Back", "Character", "Collection", "Gacha", "Record");
		Menu_Option option = menu.GetComponent<Menu_Option>();
		option.soundOn = Prefabs.Sprite("sound_on");
		option.soundOff = Prefabs.Sprite("sound_off");
		option.mobail = Prefabs.Sprite("phone");
		option.tablet = Prefabs.Sprite("tablet");
		option.canNotification = Prefabs.Sprite("push_on");
		option.canNotNotification = Prefabs.Sprite("push_off");
		option.optionMenu = Build.Go("OptionMenu", menu);
		// Each setting button gets an Image, so the listing shows whatever sprite a script puts on
		// it.
		foreach (string b in new[] { "Mute", "Sensitivity", "Notification" }) Build.Button(b, option.optionMenu).gameObject.AddComponent<Image>();
		Build.Button("CreditButton", option.optionMenu);
		option.modeText = Build.Text("ModeText", option.optionMenu);
		option.credit = Build.Go("Credit", menu);
		CreditController credit = option.credit.AddComponent<CreditController>();
		credit.blackBack = Build.Go("BlackBack", option.credit);
		credit.contents = new List<CreditIconButton>();
		// Two credit pages, each an icon button whose content is a page text beside it under
		// Credit.
		for (int i = 1; i <= 2; i++)
		{
			CreditIconButton icon = Build.Add<CreditIconButton>("CreditIcon" + i, option.credit);
			icon.content = Build.Text("CreditPage" + i, option.credit, "Credit " + i).gameObject;
			credit.contents.Add(icon);
			// Click converts the word true to the method's parameter type with Convert.ChangeType,
			// so ContentSetActive receives true when it takes a bool.
			Build.Click(icon.gameObject, "click CreditIcon" + i + " ContentSetActive true");
		}
		Build.Click(option.credit, "click Credit NextItem|BackItem|Back");
	}

	static void Share()
	{
		GameObject menu = Menu<Menu_Shaer>("Back", "ScreenShotButton");
		Menu_Shaer share = menu.GetComponent<Menu_Shaer>();
		share.notPhotoObjects = new List<GameObject>();
		// These names match the children Menu<T> made, including its Debug button; for any other
		// name FindChild would return null and .gameObject would throw.
		foreach (string b in new[] { "Back", "ScreenShotButton", "Debug" }) share.notPhotoObjects.Add(menu.transform.FindChild(b).gameObject);
		share.view = Build.Add<Image>("View", menu).gameObject;
		share.view.AddComponent<ViewScreenshot>();
		share.shareGuide = Build.Text("ShareGuide", menu, "この写真をシェアする？").gameObject;
		// The Yes and No buttons live under ShareGuide, so they are active only while it is.
		Build.Button("YesButton", share.shareGuide);
		Build.Button("NoButton", share.shareGuide);
		share.newRecord = Build.Text("NewRecord", menu, "NEW RECORD!").gameObject;
		Build.Add<ScreenShot>("ScreenShot");
		Build.Add<ScreenShotCamera>("ScreenShotCamera").gameObject.AddComponent<Camera>();
	}
}
