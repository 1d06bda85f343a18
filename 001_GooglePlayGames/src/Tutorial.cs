using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Holds a nested list of tutorial sprites. Start and Update are empty.
/// </summary>
public class Tutorial : MonoBehaviour
{

	/* チュートリアル画像リスト */
	public List<List<Sprite>> tutorialImages;

	void Start ()
	{
		
	}

	void Update ()
	{
		
	}
}
