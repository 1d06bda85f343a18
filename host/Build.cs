using UnityEngine;
using UnityEngine.UI;
using EvvaRio;

// Small helpers the scene builders share: Unity builds these objects from editor assets, the host builds them in code.
static class Build
{
	// A GameObject under parent (null = scene root), with an optional tag.
	public static GameObject Go(string name, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		if (tag != null) go.tag = tag;
		return go;
	}

	// A GameObject carrying component T.
	public static T Add<T>(string name, GameObject parent = null, string tag = null) where T : Component
	{
		return Go(name, parent, tag).AddComponent<T>();
	}

	// A uGUI Text with its starting text.
	public static Text Text(string name, GameObject parent, string text = "")
	{
		Text t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	// A menu button: the menus compare its name in OnButtonPressed; SetUpOnAwake is inspector data. Its collider is what
	// Menu.SetEnable turns off while a child menu covers the menu; the UI lies apart from the 3D world.
	public static ButtonController Button(string name, GameObject parent, ButtonController.ButtonType type = ButtonController.ButtonType.NONE, string target = "")
	{
		ButtonController b = Add<ButtonController>(name, parent);
		b.gameObject.AddComponent<BoxCollider>().center = new Vector3(0f, -1000f, 0f);
		b.Type = type;
		b.TargetName = target;
		b.SetUpOnAwake = true;
		return b;
	}

	// uGUI clicks wired to public methods are editor data: object name -> the command that clicks it, shown on the screen.
	public static System.Collections.Generic.Dictionary<string, string> Clicks = new System.Collections.Generic.Dictionary<string, string>();

	public static void Click(GameObject go, string command)
	{
		Clicks[go.name] = command;
	}
}
