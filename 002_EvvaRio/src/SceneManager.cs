/*
 * sRequestScene acts as a static lock. RequestScene sets it and starts LoadProcess on the
 * singleton, and only the end of LoadProcess clears it. With fading, the order is: fade out, wait,
 * show loading, drop menus, load, wait a frame, hide loading, fade in.
 */
using UnityEngine;
using System.Collections;
using EvvaRio;

/// <summary>
/// シーン遷移クラス. 要求したシーンをApplication.LoadLevelで読み込み、遷移中の要求は無視する.
/// Initializeシーンではタイトルへ遷移する起動処理も行う.
/// </summary>
public class SceneManager : EL_Singleton<SceneManager>
{
	// 遷移中のシーン名（nullなら遷移していない）
	private static string sRequestScene = null;

	// シーンを要求（フェードなし）
	public static void RequestScene(string iSceneName)
	{
		RequestScene(iSceneName, false);
	}

	// シーンを要求（iIsFade: フェードとローディング表示を行う）
	public static void RequestScene(string iSceneName, bool iIsFade)
	{
		// A request made during a transition is dropped, not queued.
		if (sRequestScene != null) return;
		sRequestScene = iSceneName;
		GetInstance().StartCoroutine(GetInstance().LoadProcess(iIsFade));
	}

	// 遷移処理
	private IEnumerator LoadProcess(bool iIsFade)
	{
		if (iIsFade)
		{
			ScreenFade.GetInstance().Fade(true);
			while (ScreenFade.GetInstance().IsFading()) yield return null;
			MenuManager.StartLoadingUI();
		}
		// メニューはMenuManagerの子としてシーンをまたいで残るので、前のシーンのものを破棄する
		MenuManager.GetInstance().TerminateAll();
		Application.LoadLevel(sRequestScene);
		// 読み込みはこのフレームの終わりに行われる
		yield return null;
		if (iIsFade)
		{
			MenuManager.FinishLoadingUI();
			ScreenFade.GetInstance().Fade(false);
		}
		sRequestScene = null;
	}

	// 初期化
	protected override void Initialize()
	{
		sRequestScene = null;
	}

	// 起動シーンならタイトルへ
	private void Start()
	{
		// Any other scene loaded first stays where it is.
		if (Application.loadedLevelName == SceneName.SceneNames[(int)SceneName.Scene.Initialize])
		{
			RequestScene(SceneName.SceneNames[(int)SceneName.Scene.Title], true);
		}
	}
}
