/*
 * Holds the skill description text. SetDescText writes it and warns when the Text is unassigned,
 * and GetDescText returns null for empty text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillWindow : MonoBehaviour
{
    //スキル説明欄
    public Text skillDescription;

    // Use this for initialization
    void Start()
    {
        SetDescText(null);
    }

    /// <summary>
    /// スキルウィンドウに文字をセット
    /// </summary>
    /// <param name="desc">説明文</param>
    public void SetDescText(string desc)
    {
        if (skillDescription != null)
        {
            skillDescription.text = desc;
        }
        else
        {
            Debug.LogWarning("'skillDescription' is null. Be setting 'skillDesctiption' in Inspecter!");
        }
    }

    public string GetDescText()
    {
        // Mapping empty text to null lets SkillButton.Update detect a blank description and refill
        // it.
        return skillDescription.text == string.Empty ? null : skillDescription.text;
    }
}
