using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using UnityEngine;
using UnityEngine.UI;
using EvvaRio;

// The start: plays Unity's part for a player. Builds the scenes and prefabs, loads Initialize, then reads commands.
public static class Program
{
	public static void Main()
	{
		Console.OutputEncoding = Encoding.UTF8;
		Shell shell = new Shell();
		Console.Write(shell.Run("show"));
		string line;
		while (!shell.Quit && (line = Console.ReadLine()) != null) Console.Write(shell.Run(line));
	}
}

// The typed commands (README), one a line; Run returns what changed on the screen and what the services printed.
public class Shell
{
	public const float Frame = 1f / 30f;
	public bool Quit;
	string mScene = "";
	List<string> mScreen = new List<string>();
	List<string> mErrors = new List<string>();

	public Shell()
	{
		Engine.Log = s => { if (s.Contains("Exception") || Environment.GetEnvironmentVariable("HOST_LOG") != null) mErrors.Add(s.Split('\n')[0]); };
		Engine.SetScreen(640, 1136);
		Scenes.Register();
		Prefabs.Register();
		MapPrefabs.Register();
		Engine.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
		Engine.LoadScene("Initialize");
		Engine.Run(2f, Frame);
	}

	public string Run(string command)
	{
		string[] a = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return "";
		StringWriter printed = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(printed);
		string answer;
		try { answer = Do(a); }
		catch (Exception e) { answer = "! " + (e.InnerException ?? e).Message + "\n"; }
		finally { Console.SetOut(console); }
		StringBuilder sb = new StringBuilder(printed.ToString());
		foreach (string e in mErrors) sb.Append("! ").Append(e).Append('\n');
		mErrors.Clear();
		return sb.Append(answer).ToString();
	}

	string Do(string[] a)
	{
		Vector3 centre = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		switch (a[0])
		{
		case "show": mScreen = Look(); mScene = Application.loadedLevelName; return "== " + mScene + "\n" + string.Join("", mScreen.Select(l => l + "\n"));
		case "prefs": PlayerPrefs.Save(); return Prefs();
		case "press":
			ButtonController b = Pick(a[1]).Select(o => o.GetComponent<ButtonController>()).LastOrDefault(x => x != null);
			if (b == null) return "no button " + a[1] + "\n";
			// A locked menu's button (collider off) or one under its cover (X under XCover) takes no touch.
			if (b.GetComponent<BoxCollider>() is BoxCollider c && !c.enabled || GameObject.Find(a[1] + "Cover") != null) return "not pressable: " + a[1] + "\n";
			b.OnPressed();
			break;
		case "click":
			if (!Click(a[1], a[2], a.Length > 3 ? a[3] : null)) return "no " + a[2] + " on " + a[1] + "\n";
			break;
		case "tap": Drag(centre, centre, 0); break;
		case "swipe":
			Vector3 d = a[1] == "up" ? new Vector3(0, 1, 0) : a[1] == "down" ? new Vector3(0, -1, 0) : a[1] == "left" ? new Vector3(-1, 0, 0) : new Vector3(1, 0, 0);
			Drag(centre, centre + d * (Screen.width / 3), 3);
			break;
		case "wait": Engine.Run(float.Parse(a[1], System.Globalization.CultureInfo.InvariantCulture), Frame); break;
		case "net": Engine.SetReachability(a[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable); break;
		case "pause": Engine.SendToAll("OnApplicationPause", true); PlayerPrefs.Save(); break;	// a mobile player writes the prefs when sent to the background
		case "resume": Engine.SendToAll("OnApplicationPause", false); break;
		// The platform's back key dispatch: nothing in the scripts reads the key, MenuManager.Escape takes it.
		case "back": MenuManager.GetInstance().Escape(); break;
		case "quit": Engine.SendToAll("OnApplicationQuit"); Quit = true; return "bye\n";
		default: return "commands: show, press NAME, click OBJECT METHOD [ARG], tap, swipe up|down|left|right, wait SECONDS, net on|off, pause, resume, back, prefs, quit\n";
		}
		Engine.Run(0.5f, Frame);
		return Changes();
	}

	// Mouse (and touch 0) down at from, moved over steps frames, up at to.
	void Drag(Vector3 from, Vector3 to, int steps)
	{
		Press(from, TouchPhase.Began, true);
		for (int i = 1; i <= steps; i++) Press(Vector3.Lerp(from, to, (float)i / steps), TouchPhase.Moved, true);
		Press(to, TouchPhase.Ended, false);
		Engine.SetTouches();
	}

	void Press(Vector3 p, TouchPhase phase, bool held)
	{
		Engine.SetMouse(p, held);
		Engine.SetTouches(new UnityEngine.Touch { fingerId = 0, position = p, phase = phase });
		Engine.Step(Frame);
	}

	// A uGUI click wired to a public method of a component on the object.
	bool Click(string name, string method, string arg)
	{
		foreach (MonoBehaviour mb in Pick(name).Reverse().SelectMany(o => o.GetComponents<MonoBehaviour>()))
		{
			MethodInfo m = mb.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1))
				?? mb.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().All(p => p.HasDefaultValue));
			if (m == null) continue;
			object[] args = m.GetParameters().Select(p => arg == null ? p.DefaultValue : Convert.ChangeType(arg, p.ParameterType)).ToArray();
			m.Invoke(mb, args);
			return true;
		}
		return false;
	}

	// Active objects named NAME (or its clone); NAME#k picks the k-th, else the last (drawn on top).
	static IEnumerable<GameObject> Pick(string name)
	{
		int k = 0;
		if (name.Contains('#')) { k = int.Parse(name.Substring(name.IndexOf('#') + 1)); name = name.Substring(0, name.IndexOf('#')); }
		List<GameObject> all = Engine.ActiveObjects().Where(o => o.name == name || o.name == name + "(Clone)").ToList();
		return k > 0 ? all.Skip(k - 1).Take(1) : all.AsEnumerable().Reverse().Take(1);
	}

	// The screen: each active object's button, text, sprite and click wiring.
	static List<string> Look()
	{
		List<string> lines = new List<string>();
		List<GameObject> all = Engine.ActiveObjects();
		foreach (GameObject o in all)
		{
			string name = o.name.Replace("(Clone)", "");
			int same = all.Count(x => x.name == o.name);
			if (same > 1) name += "#" + (all.Where(x => x.name == o.name).ToList().IndexOf(o) + 1);
			string line = o.GetComponent<ButtonController>() != null && o.GetComponent<MenuManager>() == null ? "[" + name + "]" : "";
			Text t = o.GetComponent<Text>();
			if (t != null && t.enabled && t.text != "") line += (line == "" ? name : "") + ": " + t.text.Replace("\n", " ");
			Image i = o.GetComponent<Image>();
			if (i != null && i.sprite != null) line += (line == "" ? name : "") + " <" + (i.sprite.name == "" ? "image" : i.sprite.name) + ">";
			string hint;
			if (Build.Clicks.TryGetValue(o.name.Replace("(Clone)", ""), out hint)) line += (line == "" ? name : "") + " {" + hint + "}";
			if (line != "") lines.Add(line);
		}
		return lines;
	}

	// The scene name when it changed, then the screen lines gone (-) and come (+).
	string Changes()
	{
		List<string> now = Look();
		StringBuilder sb = new StringBuilder();
		if (Application.loadedLevelName != mScene)
		{
			mScene = Application.loadedLevelName;
			sb.Append("== ").Append(mScene).Append('\n');
			foreach (string l in now) sb.Append(l).Append('\n');
		}
		else
		{
			foreach (string l in mScreen.Except(now)) sb.Append("- ").Append(l).Append('\n');
			foreach (string l in now.Except(mScreen)) sb.Append("+ ").Append(l).Append('\n');
		}
		mScreen = now;
		return sb.ToString();
	}

	// The saved data: the PlayerPrefs file, one key a line.
	static string Prefs()
	{
		string saved = string.Join("", JsonDocument.Parse(File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerprefs.json"))).RootElement.EnumerateObject().SelectMany(k => k.Value.EnumerateObject())
			.OrderBy(p => p.Name).Select(p => p.Name + "=" + p.Value + "\n"));
		return saved == "" ? "(nothing saved)\n" : saved;
	}
}
