/*
 * Sends Google Analytics screen-view hits as HTTP GET requests. A single, lazily created instance
 * captures the app name, build flavor, version, screen size and device ID in its constructor. Log
 * then builds the query string from those values plus the escaped screen title.
 */
using UnityEngine;

// Google analyticsに送信するクラス
public class GoogleAnalytics
{
	// プロパティID
	public const string mPropertyID = "UA-00000000-0";

	private static GoogleAnalytics sAnalytics;

	private string mAppName;
	private string mBundleID;
	private string mAppVersion;
	private string mScreenRes;
	private string mClientID;

	// コンストラクタ
	public GoogleAnalytics()
	{
		mAppName 	= "test";
		// Only the DEBUG boot mode reports as develop; SEMIFINAL and RELEASE both report release.
		mBundleID 	= (EvvaRio.Game.GetBootMode() == EvvaRio.Game.BootMode.DEBUG) ? "develop" : "release";
		mAppVersion	= EvvaRio.Game.GetVersion();
		// Captured once, so later changes to screen size, version or boot mode do not show up in
		// later hits.
		mScreenRes 	= Screen.width + "x" + Screen.height;
		mClientID = SystemInfo.deviceUniqueIdentifier;
	}

	// Trackerを取得
	public static GoogleAnalytics Get()
	{
		if(sAnalytics == null)
		{
			sAnalytics = new GoogleAnalytics();
		}
		return sAnalytics;
	}

	// ログを送信
	public void Log(string iTitle)
	{
		// URLエスケープ
		iTitle = WWW.EscapeURL(iTitle);

		// 送信するURL
		string lURL
			= "http://www.google-analytics.com/collect"
			// プロトコルのバージョン
			+ "?v=1"
			// ユーザのロケール
			+ "&ul=en-us"
			// viewヒット 
			+ "&t=appview"
			// 画面の解像度
			+ "&sr=" + mScreenRes
			// アプリケーション名
			+ "&an=" + WWW.EscapeURL(mAppName)
			+ "&a=448166238"
			// プロパティID
			+ "&tid=" + mPropertyID
			// アプリケーションID
			+ "&aid=" + mBundleID
			// クライアント識別子
			+ "&cid=" + WWW.EscapeURL(mClientID)
			+ "&_u=.sB"
			// アプリケーションのバージョン
			+ "&av=" + mAppVersion
			+ "&_v=ma1b3"
			// タイトル(ユーザが閲覧した画面。同名のタイトルは一つのデータとしてまとめられる)
			+ "&cd=" + iTitle
			+ "&qt=2500"
			// キャッシュ抑止用の値
			+ "&z=" + System.DateTime.Now.Ticks
			;
		// Constructing the WWW starts the request; nothing waits for the response or reads it.
		WWW lPost = new WWW(lURL);
	}
}
