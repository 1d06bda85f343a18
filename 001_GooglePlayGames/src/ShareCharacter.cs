/*
 * Displays a character with its model turned to this object's rotation and blinking off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareCharacter : CharacterBase {

	// Use this for initialization
	protected override void Start () {
		base.Start ();
		character.transform.localRotation = transform.rotation;
		blink.SetCanBlink (false);
	}
}
