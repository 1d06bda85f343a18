/*
 * Shows a floating "+N" built from sprites, one per decimal digit, and holds it at a fixed world
 * rotation.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinCountEffect : MonoBehaviour
{
    /// <summary>
    /// Indexed by digit value, so the list needs entries for 0 through 9.
    /// </summary>
    public List<Sprite> number;

    public Transform pearentObj;

    public GameObject BaseObj;
    public GameObject Plus;

    private Vector3 rotation;

    private const int miniNumber = 2;

    void Start()
    {
        if(number.Count==0)
        {
            Debug.LogError("not seting number sprite!");
        }
        if(BaseObj==null)
        {
            Debug.LogError("not seting BaseObj!");
        }
    }

    void Update()
    {
        // Reapplies the stored rotation whenever the transform's rotation differs from it, for
        // example after a parent turns.
        if (rotation != transform.rotation.eulerAngles)
        {
            transform.rotation = Quaternion.Euler(rotation);
            
        }

    }
    /// <summary>
    /// 表示できるように向けます
    /// </summary>
    /// <param name="rot">Rot.</param>
    public void SetRotaion(Vector3 rot)
    {
        transform.rotation = Quaternion.Euler(rot);
        
        rotation = rot;
    }

    /// <summary>
    /// 数字のアニメーションを設定します
    /// </summary>
    /// <param name="num">Number.</param>
    public void SetNumber(int num)
    {
        string str = num.ToString();

        var length = str.Length;
        var old = Instantiate(Plus);
        SpriteRenderer oldSprite = old.GetComponent<SpriteRenderer>();
        old.transform.SetParent(pearentObj);

        // Shifts the plus sign left by half its width per digit, so the row sits roughly centered.
        // Each digit is then placed right of the previous sprite, with half of each width between
        // their centers.
        old.transform.localPosition = new Vector3(oldSprite.bounds.size.x / 2 * length*-1, 0, 0);

        foreach (var digit in str)
        {
            var digitObj = Instantiate(BaseObj);
            SpriteRenderer digitSprite = digitObj.GetComponent<SpriteRenderer>();

            digitObj.transform.SetParent(pearentObj);
            digitObj.transform.localPosition = new Vector3(old.transform.localPosition.x + digitSprite.bounds.size.x / 2 + oldSprite.bounds.size.x / 2, 0, 0);
            digitObj.GetComponent<SpriteRenderer>().sprite = number[(int.Parse(digit.ToString()))];

            old = digitObj;
            oldSprite = digitSprite;
        }

    }



}
