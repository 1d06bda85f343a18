/*
 * Shows the result score on this object's Text and toggles the new-record marker; number is found
 * in Start, so SetScore must come after it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultScoreView : MonoBehaviour {

    public GameObject newRecord;

    private Text number;

	// Use this for initialization
	void Start () {
        number = gameObject.GetComponent<Text>();
	}

    public void SetScore(int score)
    {
        number.text = score.ToString();
    }

    public void SetIsNewRecord(bool isNew)
    {
        newRecord.SetActive(isNew);
    }
}
