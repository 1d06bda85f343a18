using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Gives the result character a reaction (pose, face texture, emotion sprite) from the run's
/// grades: the entry whose evaluation list holds the sum of the three grades, or the last entry
/// for a new record.
/// </summary>
public class EmotionController : MonoBehaviour {

    public List<EmotionStutas> emotions;    //表情（低い評価から順に）
    public ShareCharacter character;        //表情を付けるキャラクター
    public Image emotionImage;              //表情のスプライトを出すイメージ

    private bool isNewRecord;

    public void SetisNewRecord (bool isNew) {
        isNewRecord = isNew;
    }

    public void SetEmotion (int coinScore, int stepsScore, int itemScore) {
        int total = coinScore + stepsScore + itemScore;
        EmotionStutas status = emotions [0];
        foreach (EmotionStutas entry in emotions) {
            if (entry.evaluation.Contains (total)) status = entry;
        }
        if (isNewRecord) status = emotions [emotions.Count - 1];

        emotionImage.sprite = status.emotion;
        character.ChangeTex (status.textureName);
        character.GetComponentInChildren<Animator> ().Play (status.poseName);
    }
}
