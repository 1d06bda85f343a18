using UnityEngine;

/// <summary>
/// Hides itself at Start. SetActiveFlag shows or hides it later, and shows it when called with no
/// argument.
/// </summary>
public class SkillItemFrame : MonoBehaviour {

	void Start () {
		gameObject.SetActive (false);
	}

	public void SetActiveFlag (bool isActive = true)
	{
		gameObject.SetActive (isActive);
	}

}
