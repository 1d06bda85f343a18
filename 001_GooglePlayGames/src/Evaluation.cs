using UnityEngine;

/// <summary>
/// Shows a grade on the result board as that many of its child objects.
/// </summary>
public class Evaluation : MonoBehaviour {

    public void SetEvaluationObjects (int grade) {
        int i = 0;
        foreach (Transform child in transform) {
            child.gameObject.SetActive (i < grade);
            i++;
        }
    }
}
