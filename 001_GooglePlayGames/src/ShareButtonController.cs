using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// At start, replaces the target Image's sprite with the android sprite when one is assigned.
/// </summary>
public class ShareButtonController : MonoBehaviour
{

	public Sprite ios;
	public Sprite android;
	public Image thisSprite;
	// Use this for initialization
	void Start ()
	{
		if (android != null) {
			thisSprite.sprite = android;
		}
	}
}
