/*
 * Makes the prefabs and resources the scripts load by path, registering each with Engine either as
 * a builder function or as a finished object, and keeps a few built prefabs and materials in
 * static fields for the scene builders. Register walks the item table: character items (category
 * 1) get a model, an icon and one texture per face suffix, and other items get a model and an
 * icon. It then gives each skill icon row an icon and two effects. Shell runs Register before it
 * loads the first scene, and the Initialize, CharacterSelect and Collection builders read these
 * static fields, which stay null until then.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EvvaRio;

// Prefabs and art that scripts load from Resources or hold in inspector fields. Art is blank placeholders,
// registered under the paths the scripts build from the item and skill tables.
public static class Prefabs
{
	public const string SkillIconPath = "Prefab/Skill_icon/";	// SkillButton / InstantItemSkillEffects iconPath
	public const string SkillEffectPath = "Effects/Skill/";	// InstantItemSkillEffects effectPath
	// Face textures Textures/<model>/tex_<model><suffix>: Blink "_blink", reactions "_smile" and "_cry".
	public static readonly string[] FaceSuffixes = { "", "_blink", "_smile", "_cry" };

	/// <summary>
	/// Set by Register from RegisterPrefab's return values; the scene builders pass them on as
	/// inspector fields, so they are null until Register has run.
	/// </summary>
	public static GameObject CharacterIcon, CategoryButton, ChestDefault, ChestSnow, Snow;
	public static Material MapMaterial, ObjectsMaterial, ScoreBoardMaterial;

	/// <summary>
	/// The name is what the screen listing shows between angle brackets for an Image's sprite.
	/// </summary>
	public static Sprite Sprite(string name) { return new Sprite { name = name }; }
	public static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }
	public static Texture Texture(string name) { return new Texture2D(4, 4) { name = name }; }

	// Rarity badges 1..5 (ViewCharacterIcon, ViewRarity).
	public static List<Sprite> Rarities()
	{
		List<Sprite> list = new List<Sprite>();
		// Index 0 holds rarity1 and index 4 holds rarity5.
		for (int i = 1; i <= 5; i++) list.Add(Sprite("rarity" + i));
		return list;
	}

	public static void Register()
	{
		Engine.RegisterPrefab("UIs/Menu_Debug", DebugMenu);
		Engine.RegisterPrefab("UIs/Menu_Result", () => StartMenu<Menu_Result>("Menu_Result", "Share").gameObject);
		Engine.RegisterPrefab("UIs/Menu_Battle", () => { Menu_Battle m = StartMenu<Menu_Battle>("Menu_Battle", "Title"); m.mGauge = Build.Add<Image>("Gauge", m.gameObject); return m.gameObject; });
		// Each loop pass captures its own d, so each path builds the dialog of its own name.
		foreach (string d in new[] { "Dialog_Common", "Dialog_Quit", "Dialog_Purchase" }) Engine.RegisterPrefab("UIs/" + d, () => Dialog(d));
		Engine.RegisterPrefab("UIs/UI_Loading", () => Build.Text("UI_Loading", null, "Now Loading...").gameObject.AddComponent<UI_Loading>().gameObject);
		Engine.RegisterPrefab("Effects/Touch", () => Build.Add<ItemEffectController>("Touch").gameObject);

		foreach (Item item in Item.GetItemList())
		{
			string m = item.ModelName;
			// Items whose model is Null get no assets at all.
			if (m == "Null") continue;
			if (item.CategoryID == 1)
			{
				// For model m this registers the model, the sprite icon_m, and four textures from
				// tex_m through tex_m_cry, one for each FaceSuffixes entry.
				Engine.RegisterPrefab(Common.characterModelPath + m, () => Character(m));
				Engine.RegisterResource(Common.characterIconPath + m, Sprite("icon_" + m));
				foreach (string s in FaceSuffixes) Engine.RegisterResource(Common.texPath + m + "/tex_" + m + s, Texture("tex_" + m + s));
			}
			else
			{
				Engine.RegisterPrefab(Common.itemModelPath + m, () => Build.Go(m));
				Engine.RegisterResource(Common.itemIconPath + m, Sprite(m));
			}
		}
		foreach (ItemSkillIcon icon in ItemSkillIcon.GetItemSkillIconList())
		{
			if (icon.Icon == "") continue;
			Engine.RegisterResource(SkillIconPath + icon.Icon, Sprite(icon.Icon));
			Engine.RegisterPrefab(SkillEffectPath + icon.Effect, () => Build.Go(icon.Effect));
			// Only the end effect carries an ItemEffectController; the start effect is a bare
			// object.
			Engine.RegisterPrefab(SkillEffectPath + icon.EndEffect, () => Build.Add<ItemEffectController>(icon.EndEffect).gameObject);
		}

		// CharacterSelect hands this to CharacterSelectMain.iconBase, and Collection takes
		// CategoryButton's RectTransform, so both fields must be set before those scenes load.
		CharacterIcon = Engine.RegisterPrefab("Prefab/CharacterSelect/CharacterIcon", CharacterIconBase);
		CategoryButton = Engine.RegisterPrefab("Prefab/Collection/CategoryButton", CategoryButtonBase);
		ChestDefault = Engine.RegisterPrefab("Prefab/Chest/Chest", () => Chest("Chest"));
		ChestSnow = Engine.RegisterPrefab("Prefab/Chest/Chest_Snow", () => Chest("Chest_Snow"));
		Snow = Engine.RegisterPrefab("Prefab/Weather/Snow", () => Build.Go("Snow"));
		TitleScene.RegisterPrefabs();
		MapMaterial = new Material { name = "map" };
		ObjectsMaterial = new Material { name = "objects" };
		ScoreBoardMaterial = new Material { name = "scoreboard" };
	}

	// A character model: Animator and Blink on the root, the skinned body right under it, Root/CenterRoot for effects.
	static GameObject Character(string m)
	{
		GameObject root = Build.Go(m);
		root.AddComponent<Animator>();
		root.AddComponent<Blink>();
		Build.Go("CenterRoot", Build.Go("Root", root));
		SkinnedMeshRenderer body = Build.Add<SkinnedMeshRenderer>("Body", root);
		// The body's material gets its own tex_ texture, a separate object from the resources
		// registered under texPath.
		body.sharedMaterial = new Material { name = "mat_" + m, mainTexture = Texture("tex_" + m) };
		return root;
	}

	// A season's chest model with its opening animation (ChestController).
	static GameObject Chest(string name)
	{
		Animation a = Build.Add<Animation>(name);
		a.clip = new AnimationClip { name = "open", length = 1f };
		return a.gameObject;
	}

	static GameObject DebugMenu()
	{
		Menu_Debug menu = Build.Add<Menu_Debug>("Menu_Debug");
		menu.mDismissOnStart = true;	// booted as a child by BootChildMenu
		foreach (string b in new[] { "Clear", "AddCoin", "AddKey", "AddAllChara", "ColliderOn", "ColliderOff", "Reload", "Shinkohei" }) Build.Button(b, menu.gameObject);
		return menu.gameObject;
	}

	// A child menu whose Start button leaves for the scene named in its TargetName.
	static T StartMenu<T>(string name, string target) where T : Menu
	{
		// target becomes the Start button's TargetName: Share for Menu_Result and Title for
		// Menu_Battle.
		T menu = Build.Add<T>(name);
		menu.mDismissOnStart = true;	// booted as a child by BootChildMenu
		Build.Button("Start", menu.gameObject, ButtonController.ButtonType.NONE, target);
		return menu;
	}

	static GameObject Dialog(string name)
	{
		UI_Dialog dialog = Build.Add<UI_Dialog>(name);
		dialog.mDismissOnStart = true;	// booted by MenuManager.Boot*Dialog
		// The message starts empty, so the screen listing skips it until a script fills it in;
		// every dialog is built with all three buttons, Yes, No and OK.
		Build.Text("Message", dialog.gameObject);
		foreach (string b in new[] { "Yes", "No", "OK" }) Build.Button(b, dialog.gameObject);
		return dialog.gameObject;
	}

	static GameObject CharacterIconBase()
	{
		ViewCharacterIcon v = Build.Add<ViewCharacterIcon>("CharacterIcon");
		GameObject g = v.gameObject;
		v.icon = Build.Add<Image>("Icon", g).gameObject;
		v.nameplate = Build.Text("Nameplate", g).gameObject;
		v.selectText = Build.Text("Selected", g, "せんたく中").gameObject;
		v.newIcon = Build.Text("New", g, "NEW").gameObject;
		v.rarityImage = Build.Add<Image>("Rarity", g);
		v.raritySprite = Rarities();
		v.Question = Sprite("?");
		// The #n in the hint stands for the icon's index: Pick reads NAME#k as the k-th object of
		// that name, so the second icon is clicked with click CharacterIcon#2 Push.
		Build.Click(g, "click CharacterIcon#n Push");
		return g;
	}

	static GameObject CategoryButtonBase()
	{
		GameObject g = Build.Go("CategoryButton");
		// Collection reads this prefab's RectTransform as CategoryList.ButtonBase, which would be
		// null without this line.
		g.AddComponent<RectTransform>();
		CategoryButton c = g.AddComponent<CategoryButton>();
		c.nameText = Build.Text("Name", g);
		c.percentageText = Build.Text("Percent", g);
		c.newIcon = Build.Text("New", g, "NEW").gameObject;
		Build.Click(g, "click CategoryButton#n Push");
		return g;
	}
}
