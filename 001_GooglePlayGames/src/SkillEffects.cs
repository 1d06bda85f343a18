using UnityEngine;

/// <summary>
/// Start and Update are both empty, so this component does nothing on its own.
/// </summary>
public class SkillEffects : MonoBehaviour {

	void Start () {

	}

	void Update () {

	}
}
