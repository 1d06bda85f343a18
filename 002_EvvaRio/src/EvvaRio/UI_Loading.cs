using UnityEngine;

namespace EvvaRio
{
	/// <summary>
	/// ローディング表示. MenuManager.StartLoadingUIで生成される（Menuではない）.
	/// </summary>
	public class UI_Loading : MonoBehaviour
	{
		// 終了
		public void Terminate()
		{
			Destroy(gameObject);
		}
	}
}
