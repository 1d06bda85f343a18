using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using EvvaRio;
using UnityEngine;
using Xunit;

// Public calls of the framework: files by data type, JSON parameters, the analytics hit and asset bundles.
public class ServicesTests : IDisposable
{
	/// <summary>
	/// The GUID in "N" format makes the directory name unique for each test instance, so tests
	/// never share saved files.
	/// </summary>
	readonly string mDir = Path.Combine(Path.GetTempPath(), "svc" + Guid.NewGuid().ToString("N"));

	public ServicesTests()
	{
		Directory.CreateDirectory(mDir);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", mDir);
		Engine.Reset();
	}

	public void Dispose()
	{
		// Clearing the override keeps later tests from sending requests to the listener that
		// AnalyticsHitReachesTheServer has closed.
		WWW.hostOverride = null;
		Engine.Reset();
	}

	[Fact]
	public void DataManagerKeepsBytesPerDataType()
	{
		DataManager data = new DataManager();
		byte[] big = new byte[2500];
		// Seed 1 fills the 2500 bytes with the same content on every run.
		new System.Random(1).NextBytes(big);
		data.Save(DataManager.DataType.TABLE, "t.bin", big);
		// The same file name under MEDIA must not overwrite the TABLE file saved just before it.
		data.Save(DataManager.DataType.MEDIA, "t.bin", new byte[] { 7 });

		Assert.Equal(big, data.Load(DataManager.DataType.TABLE, "t.bin"));
		Assert.Equal(new byte[] { 7 }, data.Load(DataManager.DataType.MEDIA, "t.bin"));
		// A file that was never saved loads as an empty array; a null here would fail
		// Assert.Empty.
		Assert.Empty(data.Load(DataManager.DataType.TABLE, "none.bin"));
	}

	[Fact]
	public void JsonParameterReadsWhatItWrites()
	{
		JsonParameter write = new JsonParameter();
		write.Add("coin", 120);
		// 5000000000 is larger than int.MaxValue (2147483647), so this checks that a long survives
		// serialization.
		write.Add("total", 5000000000L);
		write.Add("name", "usa");
		write.Add("sound", true);
		// Adding "coin" a second time replaces 120, so the read side sees 130.
		write.Add("coin", 130);

		JsonParameter read = new JsonParameter(write.GetSerialize());
		Assert.Equal(130, read.GetInt("coin"));
		Assert.Equal(130L, read.GetLong("coin"));
		Assert.Equal(5000000000L, read.GetLong("total"));
		Assert.Equal("usa", read.GetString("name"));
		Assert.True(read.GetBool("sound"));
		Assert.False(read.Is("missing"));
	}

	[Fact]
	public void AnalyticsHitReachesTheServer()
	{
		using (HttpListener server = Listen(out string url))
		{
			WWW.hostOverride = url;
			// The listener starts waiting before Log sends its request.
			Task<HttpListenerContext> hit = server.GetContextAsync();
			GoogleAnalytics.Get().Log("Title Menu");
			Assert.True(hit.Wait(10000));
			string query = hit.Result.Request.Url.Query;
			// Closing the response gives the sender its answer.
			hit.Result.Response.Close();
			Assert.Equal("/collect", hit.Result.Request.Url.AbsolutePath);
			Assert.Contains("cd=Title", query);
			Assert.Contains("t=appview", query);
		}
	}

	[Fact]
	public void AssetBundleIsDownloadedAndCachedByType()
	{
		string root = Path.Combine(mDir, "server");
		Directory.CreateDirectory(Path.Combine(root, "project", "Android"));
		// Only the XML bundle exists on this file server, so "XML" downloads and "Texture" fails.
		File.WriteAllBytes(Path.Combine(root, "project", "Android", "Resource_XML.unity3d"), new byte[] { 1, 2, 3 });
		AssetBundleManager bundles = null;
		// The scene factory builds the AssetBundleManager and captures it; one 1/30 s step lets
		// the loaded scene start it.
		Engine.RegisterScene("Bundles", () => bundles = new GameObject("AssetBundleManager").AddComponent<AssetBundleManager>());
		Engine.LoadScene("Bundles");
		Engine.Step(1f / 30f);

		bundles.DownLoad("file://" + root, "XML", 1);
		Engine.Run(1f);
		Assert.True(bundles.GetLastResult());
		Assert.True(bundles.IsLoaded("XML"));

		bundles.LoadCache("file://" + root, "XML");
		Engine.Run(0.5f);
		Assert.True(bundles.GetLastResult());

		bundles.DownLoad("file://" + root, "Texture", 1);
		Engine.Run(1f);
		Assert.False(bundles.GetLastResult());
		Assert.False(bundles.IsLoaded("Texture"));
	}

	static HttpListener Listen(out string url)
	{
		// The search starts at a random port from 18000 to 19999 and moves to the next port
		// whenever Start throws HttpListenerException.
		for (int port = 18000 + new System.Random().Next(2000); ; port++)
		{
			HttpListener server = new HttpListener();
			server.Prefixes.Add("http://127.0.0.1:" + port + "/");
			try { server.Start(); url = "http://127.0.0.1:" + port; return server; }
			catch (HttpListenerException) { server.Close(); }
		}
	}
}
