using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
using EvvaRio;

public class MapTests : HostFixture
{
	ITestOutputHelper o;
	public MapTests(ITestOutputHelper o) { this.o = o; }
	protected Shell Boot(params (string key, int value)[] saved)
	{
		typeof(Player).GetField("sMySelf", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Engine.Reset();
		PlayerPrefs.SetInt("tutorialNumbers", 4);
		foreach ((string key, int value) in saved) PlayerPrefs.SetInt(key, value);
		sh = new Shell();
		sh.Run("show");
		return sh;
	}
	Vector3 P() { return GameObject.Find("Player").transform.position; }
	void Go(int stop, params string[] cmds)
	{
		Boot();
		sh.Run("press Start");
		int n = 0;
		foreach (string c in cmds) { string r = sh.Run(c); o.WriteLine(c + " -> " + P() + (r.Contains("ResultButton") ? " DEAD" : "")); if (++n == stop) break; }
		o.WriteLine(sh.Run("wait 5").Contains("ResultButton") + " " + P() + " " + string.Join(",", sh.Run("prefs").Split('\n').Where(l => l.StartsWith("DieType") && !l.EndsWith("=0"))));
	}
	static string[] Route = { "swipe right", "tap", "tap", "tap", "tap", "tap", "swipe left", "tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap" };
	[Theory]
	[InlineData(11)] [InlineData(14)] [InlineData(17)] [InlineData(20)] [InlineData(23)]
	public void Explore(int stop) { Go(stop, Route); }
}
