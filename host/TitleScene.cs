/*
 * Builds the Title scene's objects in code and registers the prefabs those objects point to.
 * RegisterPrefabs stores each prefab through Engine.RegisterPrefab under the Prefab/Title/ path,
 * and Build later asks for most of them by that same path through P. Build makes the controller
 * object, player, dead line, share picture and menu canvas in turn, keeping local references to
 * their pieces. At the end it wires those references into the inspector fields of GameContoroller,
 * GameCharacter and Menu_Title. ServerVersionFile gives VersionCheck a local JSON file, which it
 * creates on first use.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using RoadCrossing.Types;
using RoadCrossing_Custom;
using EvvaRio;
using B = Build;

// The Title scene: the title menu and the run in one scene (GameController, Player, DebtLine, HUD, results and the
// title's services). Only what its scripts look up or read; "Floors" (the map) is added by the map's own builder.
public static class TitleScene
{
	/// <summary>
	/// Prefix shared by every RegisterPrefab path below and by P, so a name given to P must match
	/// one registered here; for example, P("WallDust") asks for "Prefab/Title/WallDust".
	/// </summary>
	const string Dir = "Prefab/Title/";	// prefabs only this scene's inspector fields hold

	/// <summary>
	/// Engine.RegisterPrefab runs each builder at once and marks the whole built tree as an asset.
	/// It stores the root under its path, and asset objects are left out of the scene walk and the
	/// update passes.
	/// </summary>
	public static void RegisterPrefabs()
	{
		// Plain named objects with nothing attached in this code; each is registered under Dir
		// plus its own name.
		foreach (string n in new[] { "DieRiver", "DieThunder", "DieFlame", "DieArrow", "DieSlash", "Die", "AddCoin", "TargetMarker", "KeyEmotion",
			"Impatient", "WallStop", "WallSmoke", "WallExplosion", "WallDust", "GiftOpen", "AdsCoin", "BonusCoin" })
		{
			string name = n;
			Engine.RegisterPrefab(Dir + name, () => B.Go(name));
		}
		// The dead line's model, read later as line.Model; only an Animator is attached here.
		Engine.RegisterPrefab(Dir + "Wall", () => B.Add<Animator>("Wall").gameObject);
		Engine.RegisterPrefab(Dir + "AddItem", () =>
		{
			ItemEffectController e = B.Add<ItemEffectController>("AddItem");
			// The child transform is made under the effect's own object, so it belongs to the same
			// registered tree.
			e.child = B.Go("Child", e.gameObject).transform;
			return e.gameObject;
		});
		// The Icon sprite renderer is a child of InstantItem, and its sprite is left empty here.
		Engine.RegisterPrefab(Dir + "InstantItem", () => { GameObject g = B.Go("InstantItem"); B.Add<SpriteRenderer>("Icon", g); return g; });
		// RegisterPrefab returns the stored root, so Digit and Plus are kept here and handed
		// straight to CoinCount below instead of being looked up by path.
		GameObject digit = Engine.RegisterPrefab(Dir + "Digit", () => B.Add<SpriteRenderer>("Digit").gameObject);
		GameObject plus = Engine.RegisterPrefab(Dir + "Plus", () => { SpriteRenderer s = B.Add<SpriteRenderer>("Plus"); s.sprite = Prefabs.Sprite("plus"); return s.gameObject; });
		Engine.RegisterPrefab(Dir + "CoinCount", () =>
		{
			CoinCountEffect c = B.Add<CoinCountEffect>("CoinCount");
			c.number = new List<Sprite>();
			// Index i holds the sprite named "number" + i, so c.number[7] is "number7"; the list
			// has ten entries, 0 through 9.
			for (int i = 0; i < 10; i++) c.number.Add(Prefabs.Sprite("number" + i));
			c.pearentObj = B.Go("Numbers", c.gameObject).transform;
			c.BaseObj = digit;
			c.Plus = plus;
			return c.gameObject;
		});
		// A result item icon (AcquisitionList.itemIcon): the children ItemIconController looks up by name.
		Engine.RegisterPrefab(Dir + "ItemIcon", () =>
		{
			GameObject g = B.Go("ItemIcon");
			// The RectTransform is added here so that Build can read AcquisitionList.itemIcon
			// through GetComponent<RectTransform>.
			g.AddComponent<RectTransform>();
			ItemIconController icon = g.AddComponent<ItemIconController>();
			B.Add<Image>("Icon", g);
			B.Text("NumberText", g);
			icon.itemNew = B.Text("NewText", g, "NEW").gameObject;
			icon.characterNew = B.Text("NewTextChara", g, "NEW キャラ").gameObject;
			icon.itemName = B.Text("ItemName", B.Go("Nameplate", g));
			icon.glow = B.Go("Glow", g);
			icon.table = B.Go("Table", g);
			icon.rarityImage = B.Add<Image>("Rarity", g);
			icon.raritySprite = Prefabs.Rarities();
			B.Click(g, "click ItemIcon#n Push");
			return g;
		});
	}

	/// <summary>
	/// Loads Dir + name and casts the result to GameObject. A null result passes through as null,
	/// while an asset of another type makes the cast throw.
	/// </summary>
	static GameObject P(string name) { return (GameObject)Resources.Load(Dir + name); }
	/// <summary>
	/// A null sprite name leaves the image without a sprite instead of calling Prefabs.Sprite; the
	/// unit, tutorial, render and record images are made this way.
	/// </summary>
	static Image Img(string name, GameObject parent, string sprite) { Image i = B.Add<Image>(name, parent); i.sprite = sprite == null ? null : Prefabs.Sprite(sprite); return i; }
	/// <summary>
	/// The clip carries only the object's name and the given length; no curves are set on it here.
	/// </summary>
	static Animation Anim(GameObject g, float length) { Animation a = g.AddComponent<Animation>(); a.clip = new AnimationClip { name = g.name, length = length }; return a; }

	/// <summary>
	/// Objects are made first and the scripts holding them are added last. Objects that start
	/// hidden are turned off only after their fields are set.
	/// </summary>
	public static void Build()
	{
		// Only the AudioSource goes on now; GameContoroller is added to this object near the end,
		// once everything it references exists.
		GameObject controller = B.Go("GameController", null, "GameController");
		controller.AddComponent<AudioSource>();

		// The player: hops on an empty field until the map is there; its model comes from the character item.
		GameObject player = B.Go("Player", null, "Player");
		player.AddComponent<AudioSource>();
		// A 0.8 by 1 by 0.8 box: with center y 0.5 and height 1, its bottom sits at the player's
		// local y 0 and its top at y 1.
		BoxCollider box = player.AddComponent<BoxCollider>();
		box.center = new Vector3(0f, 0.5f, 0f);
		box.size = new Vector3(0.8f, 1f, 0.8f);
		GameObject limits = B.Go("MoveLimits");
		foreach (string side in new[] { "LimitLeft", "LimitRight" })
			B.Add<BoxCollider>(side, limits).transform.localPosition = new Vector3(side == "LimitLeft" ? -5f : 5f, 0.5f, 0f);
		// Added to the player now but configured further down, once the HUD and skill frame that
		// hold its icons exist.
		InstantItemSkillEffects effects = B.Add<InstantItemSkillEffects>("InstantItemSkillEffects", player);
		MapPrefabs.AddFloors();

		// The dead line: its trigger kills through the touch function (death type 8), the model follows one space behind.
		GameObject wall = B.Go("DebtLine");
		// The line starts six units behind the origin. With the box below, its collider covers x
		// -20 to 20, y 0 to 1 and z -6.5 to -5.5.
		wall.transform.position = new Vector3(0f, 0f, -6f);
		wall.AddComponent<AudioSource>();
		BoxCollider wallBox = wall.AddComponent<BoxCollider>();
		wallBox.center = new Vector3(0f, 0.5f, 0f);
		wallBox.size = new Vector3(40f, 1f, 1f);
		wall.AddComponent<RCGBlock>().touchFunctions = new[] { new TouchFunction { targetTag = "Player", functionName = "Die", functionParameter = Common.deadTypeDeadLine } };
		DeadLineController line = wall.AddComponent<DeadLineController>();
		line.speed = 1f;
		line.maximumDistance = 6;
		line.setbackDistance = 3;
		line.sideMoveSpeed = 1f;
		line.Model = P("Wall");
		line.attackSE = Prefabs.Clip("se_wall_attack", 1f);
		line.nearSE = Prefabs.Clip("se_wall_near", 1f);
		line.explosionSE = Prefabs.Clip("se_wall_explosion", 1f);
		line.stopEffect = P("WallStop");
		line.smokeEffect = P("WallSmoke");
		line.stopEffectDistanceTime = 1f;
		line.explosionEffect = P("WallExplosion");
		line.cloudOfDustEffects = P("WallDust");
		line.attackRang = B.Add<StopingAttackRang>("AttackRange", wall).gameObject;

		// The share picture the render camera takes: character, new record, items, the three grades and the emotion.
		GameObject share = B.Go("ResultObjects");
		// Placed at x 100, so the render camera at local (0, 1, -4) ends up at world (100, 1, -4).
		share.transform.position = new Vector3(100f, 0f, 0f);
		ShareCharacter shareCharacter = B.Add<ShareCharacter>("ShareCharacter", share);
		shareCharacter.gameObject.AddComponent<AudioSource>();
		Camera renderCamera = B.Add<Camera>("RenderCamera", share);
		renderCamera.transform.localPosition = new Vector3(0f, 1f, -4f);
		B.Text("NewRecordText", B.Add<ShareNewRecord>("NewRecord", share).gameObject, "NEW RECORD!");
		GameObject items = B.Add<ShareItemsController>("ShareItems", share).gameObject;
		// Six item slots, ShareItem1 to ShareItem6.
		for (int i = 1; i <= 6; i++) B.Add<Image>("ShareItem" + i, items);
		GameObject[] locators = new GameObject[3];
		string[] grades = { "Steps", "Items", "Coins" };
		// Locator k and grade k pair up by index: 0 is FlagLocator with StepsGrade, 1 is
		// ItemGroupLocator with ItemsGrade, and 2 is CoinLocator with CoinsGrade. gc takes
		// locators[0], [1] and [2] in that order near the end. Each grade gets three star images,
		// e.g. StepsStar1 to StepsStar3.
		for (int k = 0; k < 3; k++)
		{
			locators[k] = B.Go(new[] { "FlagLocator", "ItemGroupLocator", "CoinLocator" }[k], share);
			GameObject evaluation = B.Add<Evaluation>(grades[k] + "Grade", locators[k]).gameObject;
			for (int i = 1; i <= 3; i++) Img(grades[k] + "Star" + i, evaluation, "star");
		}
		SwitchIcon mode = B.Add<SwitchIcon>("ModeIcon", share);
		mode.icon = mode.gameObject.AddComponent<SpriteRenderer>();
		mode.normal = Prefabs.Sprite("mode_distance");
		mode.treasure = Prefabs.Sprite("mode_treasure");
		EmotionController emotion = B.Add<EmotionController>("Emotion", share);
		emotion.character = shareCharacter;
		emotion.emotionImage = emotion.gameObject.AddComponent<Image>();
		// The number lists of the first three entries do not overlap and together run from 0 to 9;
		// the last entry's list is empty.
		emotion.emotions = new List<EmotionStutas>
		{
			Emotion("emotion_cry", "Sad", "_cry", 0, 1, 2),
			Emotion("emotion_normal", "Normal", "", 3, 4, 5),
			Emotion("emotion_smile", "Happy", "_smile", 6, 7, 8, 9),
			Emotion("emotion_joy", "Joy", "_smile"),	// a new record
		};
		Text shareScore = B.Text("ShareScore", share);
		Text shareCoin = B.Text("ShareCoin", share);

		// The menu canvas: title, help, the HUD of the run and the results; its buttons reach Menu_Title.
		GameObject canvas = B.Go("TitleMenu");
		ChangeTexture background = B.Add<ChangeTexture>("Background", canvas);
		background.target = background.gameObject.AddComponent<Image>();
		background.imageList = new List<Sprite> { Prefabs.Sprite("bg_default"), Prefabs.Sprite("bg_snow") };

		GameObject title = B.Go("Title", canvas);
		foreach (string b in new[] { "Start", "Treasure", "Help", "Character", "Collection", "Gacha", "Record", "Option" }) B.Button(b, title);
		ButtonController modeChange = B.Button("ModeChange", title);
		modeChange.gameObject.AddComponent<Image>();
		ModeChangeButton modeButton = modeChange.gameObject.AddComponent<ModeChangeButton>();
		modeButton.standerdImg = Prefabs.Sprite("mode_standard");
		modeButton.classicImg = Prefabs.Sprite("mode_classic");
		B.Button("Debug", title, ButtonController.ButtonType.BOOT_MENU, "Menu_Debug");
		ChangeSpriteGameMode sign = B.Add<ChangeSpriteGameMode>("ModeSign", title);
		sign.gameObject.AddComponent<SpriteRenderer>();
		sign.standrad = Prefabs.Sprite("sign_standard");
		sign.classic = Prefabs.Sprite("sign_classic");
		B.Text("BestScore", title).gameObject.AddComponent<ScoreViewController>().isPersonalBastView = true;
		ScoreViewController treasureBest = B.Text("TreasureBest", title).gameObject.AddComponent<ScoreViewController>();
		treasureBest.isPersonalBastView = true;
		treasureBest.isTreasure = true;
		B.Text("LastScore", title).gameObject.AddComponent<ScoreViewController>().isPreviousScore = true;
		MenuButtonCover cover = B.Add<MenuButtonCover>("Covers", title);
		cover.standardScore = Img("StartCover", cover.gameObject, "cover").gameObject;
		cover.standardTreasure = Img("TreasureCover", cover.gameObject, "cover").gameObject;
		cover.modeChangeButtonCover = Img("ModeChangeCover", cover.gameObject, "cover").gameObject;

		// The title's services: rewarded ad, timed gift and its twitter link, review prompt, version check.
		AdvertisingController ads = Img("UnityAdsButton", title, "ads").gameObject.AddComponent<AdvertisingController>();
		ads.unityAdsButton = ads.gameObject;
		ads.Warning = B.Text("AdsWarning", title, "いまは広告を見られません").gameObject;
		ads.Warning.AddComponent<CountActiveTime>();
		B.Add<AdsCoinEffects>("AdsCoinEffects", ads.gameObject).addCoinEffects = new List<GameObject> { P("AdsCoin") };
		B.Click(ads.gameObject, "click UnityAdsButton Push");
		GiftController gift = Img("GiftButton", title, "gift").gameObject.AddComponent<GiftController>();
		gift.audioSource = gift.gameObject.AddComponent<AudioSource>();
		gift.effects = P("GiftOpen");
		gift.giftOpenSprite = Prefabs.Sprite("gift_open");
		gift.twitterLink = Img("TwitterLink", title, "twitter").gameObject;
		gift.twitterLink.AddComponent<TwitterLinkButton>();
		B.Click(gift.gameObject, "click GiftButton Push");
		B.Click(gift.twitterLink, "click TwitterLink Push");
		GiftAid aid = B.Add<GiftAid>("GiftAid", title);
		aid.giftController = gift.gameObject;
		aid.twitterLink = gift.twitterLink;
		ReviewsInduction review = B.Add<ReviewsInduction>("Review", title);
		B.Text("ReviewText", review.gameObject, "アプリを評価してね！評価すると300コイン");
		review.warnig = B.Text("ReviewWarning", review.gameObject, "つうしんできません").gameObject;
		review.warnig.SetActive(false);
		B.Click(review.gameObject, "click Review PushYes|PushNo");
		VersionCheck version = B.Add<VersionCheck>("VersionCheck", title);
		version.androidJson = "file://" + ServerVersionFile();
		B.Click(B.Text("UpdateDialog", version.gameObject, "新しいバージョンがあります").gameObject, "click VersionCheck PushYes|PushNo");

		Help help = B.Add<Help>("Help", canvas);
		B.Click(B.Text("Page", help.gameObject).gameObject, "click Help NextPage|BackPage");
		help.help = new List<GameObject>();
		// Three pages, HelpPage1 to HelpPage3, stored in help.help in that order.
		for (int i = 1; i <= 3; i++) help.help.Add(B.Text("HelpPage" + i, help.gameObject, "あそびかた " + i).gameObject);
		B.Button("Help_Back", help.gameObject);

		// The HUD of the run.
		GameObject hud = B.Go("GameCanvas", canvas);
		Text score = B.Text("Score", hud);
		Anim(score.gameObject, 0.5f);
		score.gameObject.AddComponent<ScoreViewController>().effects = new List<GameObject>();
		GameObject coin = B.Go("Coin", hud);
		Img("Coin_Image", coin, "coin");
		B.Text("CoinText", coin).gameObject.AddComponent<CoinNumberController>().addBonusEffect = P("BonusCoin");
		Text keys = B.Text("KeyText", hud);
		keys.gameObject.AddComponent<KeyViewController>().text = keys;
		GameObject stop = Img("StopButton", hud, "stop").gameObject;
		B.Click(stop, "click GameController Pause");
		B.Button("BattleMenu", stop, ButtonController.ButtonType.BOOT_MENU, "Menu_Battle");
		Image unitIcon = Img("UnitIcon", hud, null);
		GameObject alert = B.Go("Alert", hud);
		alert.AddComponent<CanvasRenderer>();
		alert.AddComponent<Danger>();
		GameObject pause = B.Text("Pause", hud, "PAUSE タップでさいかい").gameObject;
		SkillItemFrame frame = Img("SkillFrame", hud, "skill_frame").gameObject.AddComponent<SkillItemFrame>();
		// The skill effects component was added to the player at the start. Its fields are filled
		// only here because its icons, grey overlay and frame live on the HUD and skill frame made
		// just above.
		effects.destroyTime = 1f;
		effects.iconPath = Prefabs.SkillIconPath;
		effects.effectPath = Prefabs.SkillEffectPath;
		effects.icon = Icon("InstantIcon", hud);
		effects.skillIcon = Icon("SkillIcon", frame.gameObject);
		effects.grey = Img("SkillGrey", frame.gameObject, "grey").gameObject;
		TutorialController tutorial = B.Add<TutorialController>("Tutorial", hud);
		tutorial.tutorialImage = Img("TutorialPage", tutorial.gameObject, null);
		tutorial.tutorialObj = tutorial.tutorialImage.gameObject;
		tutorial.tutorialTime = 0.5f;
		// Each mode gets two pages; for example, "tutorial_score" gives tutorial_score1 and
		// tutorial_score2.
		tutorial.standardScore = Pages("tutorial_score");
		tutorial.standardTreasure = Pages("tutorial_treasure");
		tutorial.classic = Pages("tutorial_classic");
		MenuTutorial menuTutorial = B.Add<MenuTutorial>("MenuTutorial", hud);
		menuTutorial.board = new List<GameObject>();
		for (int i = 1; i <= 2; i++) menuTutorial.board.Add(B.Text("MenuTutorial" + i, menuTutorial.gameObject, "メニューのせつめい " + i).gameObject);
		// Turned off only after both boards are added under it.
		menuTutorial.gameObject.SetActive(false);

		// The results, off until the run's end turns them on; the bonus coins, which the controller finds at Start, beside them.
		GameObject result = B.Go("Result", canvas);
		result.AddComponent<RectTransform>();
		GameObject tutorialResult = B.Text("TutorialResult", result, "アイテムをあつめてスコアをのばそう！").gameObject;
		tutorialResult.SetActive(false);
		B.Button("ResultButton", result);
		B.Button("Sns", result);
		B.Button("ResultMenu", result, ButtonController.ButtonType.BOOT_MENU, "Menu_Result");
		GameObject warning = B.Text("ShareWarning", result, "つうしんできないのでシェアできません").gameObject;
		warning.AddComponent<CountActiveTime>();
		warning.SetActive(false);
		RenderView render = Img("Render", share, null).gameObject.AddComponent<RenderView>();	// started at load, shown with the result objects
		// A 512 by 512 texture with a 24-bit depth buffer.
		render.rendre = new RenderTexture(512, 512, 24);
		render.renderCamera = renderCamera;
		GameObject coinResult = B.Go("Coin", result);
		B.Text("Coins", coinResult).gameObject.AddComponent<CoinNumberController>().isRisult = true;
		AcquisitionList list = B.Go("Items", result).AddComponent<AcquisitionList>();
		list.gameObject.AddComponent<RectTransform>();
		// Reads the RectTransform that the ItemIcon builder added to the registered prefab.
		list.itemIcon = P("ItemIcon").GetComponent<RectTransform>();
		list.dialog = B.Add<Dialog>("ItemDialog", result).gameObject;
		B.Click(list.dialog, "click Items NextItem|BackItem|BackPush");
		list.left = B.Text("Left", list.dialog, "<").gameObject;
		list.right = B.Text("Right", list.dialog, ">").gameObject;
		GameObject bonus = B.Go("BonusCoin", canvas);
		BonusCoinCalc bonusCalc = bonus.AddComponent<BonusCoinCalc>();
		bonusCalc.scoreText = B.Text("BonusScore", bonus);
		bonusCalc.coinText = B.Text("BonusCoins", bonus);
		bonusCalc.animaCoin = Anim(B.Go("CoinAnimation", bonus), 1f);
		bonusCalc.animaWallet = Anim(B.Go("WalletAnimation", bonus), 1f);
		bonusCalc.animaText = Anim(B.Go("TextAnimation", bonus), 1f);
		bonusCalc.delayTime = 1f;
		bonusCalc.bonusCoinCriteria = new List<BonusCoinCriteria>();
		// Score and coin pairs in rising score order, from score 10 with coin 10 to score 500 with
		// coin 300.
		foreach (int[] c in new[] { new[] { 10, 10 }, new[] { 30, 20 }, new[] { 50, 30 }, new[] { 100, 50 }, new[] { 200, 100 }, new[] { 500, 300 } })
			bonusCalc.bonusCoinCriteria.Add(new BonusCoinCriteria { score = c[0], coin = c[1] });
		OpenCharacterEffect reveal = B.Add<OpenCharacterEffect>("RecordOpen", result);
		reveal.characterIcon = Img("RecordIcon", reveal.gameObject, null);
		reveal.recordText = B.Text("RecordText", reveal.gameObject);
		reveal.characterName = B.Text("RecordName", reveal.gameObject);
		reveal.anima = new List<Animation> { Anim(reveal.gameObject, 1f) };
		reveal.delayTime = 1f;
		B.Add<ShareEffectsController>("ShareEffectsController", result);
		GameObject scoreBonus = B.Text("ScoreBonus", result, "スキルボーナス!!").gameObject;

		// The run's controller and the title menu come last, so the objects they hide at Start have started first.
		GameContoroller gc = controller.AddComponent<GameContoroller>();
		gc.cameraInitPos = new Vector3(0f, 7f, -4f);
		gc.cameraInitRot = new Vector3(55f, 0f, 0f);
		gc.gameCanvas = hud.transform;
		gc.gameOverCanvas = result.transform;
		gc.playerObject = player.transform;
		gc.debtLine = wall.transform;
		gc.resultObjects = share;
		gc.alert = alert;
		gc.render = render;
		gc.scoreTextMesh = shareScore;
		gc.coinTextMesh = shareCoin;
		gc.FlagLocator = locators[0];
		gc.ItemGroupLocator = locators[1];
		gc.CoinLocator = locators[2];
		gc.emotion = emotion;
		gc.pause = pause;
		gc.bonusCoin = bonus;
		gc.tutorial = tutorial;
		gc.menuTutorial = menuTutorial.gameObject;
		gc.tutorialResult = tutorialResult;
		gc.unitIcon = unitIcon;
		gc.treasureIcon = Prefabs.Sprite("unit_treasure");
		gc.standerdIcon = Prefabs.Sprite("unit_distance");
		gc.scoreBonusEffect = scoreBonus;

		GameCharacter character = player.AddComponent<GameCharacter>();
		character.speed = 4f;	// a hop takes 7.5 frames at 1/30 s, so its last step lands on the tile
		character.moveLimits = limits.transform;
		character.coinEffectIntervalTime = 0.1f;
		character.sePlayDelayTime = 0.1f;
		character.junpSE = Prefabs.Clip("se_jump", 0.3f);
		character.dieRiverSE = Prefabs.Clip("se_river", 1f);
		character.dieEffectRiver = P("DieRiver");
		character.dieEffectMagicThunder = P("DieThunder");
		character.dieEffectMagicFlame = P("DieFlame");
		character.dieEffectArrow = P("DieArrow");
		character.dieEffectSlash = P("DieSlash");
		character.dieEffectCommon = P("Die");
		character.addCoinEffect = P("AddCoin");
		character.addItemEffect = P("AddItem");
		character.addCoinCount = P("CoinCount");
		character.targetIcon = P("TargetMarker");
		character.keyEmotion = P("KeyEmotion");
		character.instantItemGetEffects = P("InstantItem");
		character.impatientEffect = P("Impatient");

		Menu_Title menu = canvas.AddComponent<Menu_Title>();
		menu.Title = title;
		menu.Result = result;
		menu.Help = help.gameObject;
		menu.gc = gc;
		menu.stopButton = stop;
		menu.warnig = warning;
		menu.frame = frame;
		// Result is turned off last, once every field pointing into it is set. Because inactive
		// objects get no Awake, its scripts awake only when it is first turned on.
		result.SetActive(false);
	}

	// The server's version JSON (VersionCheck.androidJson): a file on this machine, written once with the shipped version.
	public static string ServerVersionFile()
	{
		// The file sits under persistentDataPath in server/android.json. An existing file is left
		// as it is, so only the first call writes the version 1 document, and CreateDirectory does
		// nothing when the folder already exists.
		string path = Path.Combine(Application.persistentDataPath, "server", "android.json");
		if (!File.Exists(path))
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, "{\"last\":{\"version\":1}}");
		}
		return path;
	}

	/// <summary>
	/// The params numbers become the evaluation list, so an entry given none, like the new-record
	/// one, gets an empty list.
	/// </summary>
	static EmotionStutas Emotion(string sprite, string pose, string texture, params int[] grades)
	{
		return new EmotionStutas { emotion = Prefabs.Sprite(sprite), poseName = pose, textureName = texture, evaluation = new List<int>(grades) };
	}

	/// <summary>
	/// The icon's image is a child named after it plus "Image" (e.g. InstantIconImage), and its
	/// changeRate is set to 2.
	/// </summary>
	static InstantItemSkillIcon Icon(string name, GameObject parent)
	{
		InstantItemSkillIcon icon = B.Add<InstantItemSkillIcon>(name, parent);
		icon.icon = Img(name + "Image", icon.gameObject, null);
		icon.changeRate = 2f;
		return icon;
	}

	/// <summary>
	/// Two sprites, the given name with suffix 1 and then 2.
	/// </summary>
	static List<Sprite> Pages(string name)
	{
		return new List<Sprite> { Prefabs.Sprite(name + "1"), Prefabs.Sprite(name + "2") };
	}
}
