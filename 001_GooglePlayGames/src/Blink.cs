/*
 * Makes a character blink by swapping the skinned mesh's main texture between its starting texture
 * and a closed-eye texture loaded from Resources. Update waits intervalTime, then runs a burst of
 * one to maxBlinkCount blinks, each closed or open phase lasting blinkTime. SetCanBlink pauses the
 * timer, and CloseEyes and OpenEyes set the texture directly.
 */
using UnityEngine;

// キャラクターのまばたきを制御するスクリプト
public class Blink : MonoBehaviour {

    private Texture defaultTex;                 // 通常時のテクスチャ
    private Texture blinkTex;                   // 目を閉じたテクスチャ
    private SkinnedMeshRenderer skinRenderer;   // テクスチャを参照

    private float countTime = 0;                // 経過時間
    private int countBlink = 0;                 // 残りのまばたき回数

    public float intervalTime = 5f;             // まばたきを始めるまでの間隔
    public float blinkTime = 0.2f;              // 目を閉じている時間
    public int maxBlinkCount = 2;               // 連続でまばたきする最大回数
    public string blinkTexName = "_blink";      // 目を閉じたテクスチャ名の末尾

    private bool canBlink = true;

    void Start()
    {
        skinRenderer = this.gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
        defaultTex = skinRenderer.material.mainTexture;

        // With an object named "Hero(Clone)" and the default suffix, this loads
        // "Textures/Hero/tex_Hero_blink".
        string name = this.gameObject.name.Replace("(Clone)", string.Empty);
        blinkTex = Resources.Load(Common.texPath + name + "/tex_" + name + blinkTexName) as Texture;
        Debug.Log("path " + Common.texPath + name + "/tex_" + name + blinkTexName);
    }

    void Update()
    {
        if (canBlink)
        {
            countTime += Time.deltaTime;

            if (countTime >= intervalTime && countBlink == 0)
            {
                // まばたきの回数を決めて目を閉じる
                System.Random random = new System.Random();
                // Next(n) returns 0 to n-1, so a burst has 1 to maxBlinkCount blinks; the default
                // 2 gives one or two, and 0 still gives one.
                countBlink = random.Next(maxBlinkCount) + 1;
                skinRenderer.material.mainTexture = blinkTex;
                countTime = 0;
            }
            else if (countTime >= blinkTime && countBlink > 0)
            {
                // If the eyes were just opened, close them again; otherwise open them and count
                // one blink done. Two blinks run close, open, close, open, then wait intervalTime
                // again.
                if (skinRenderer.material.mainTexture == defaultTex)
                {
                    skinRenderer.material.mainTexture = blinkTex;
                }
                else
                {
                    skinRenderer.material.mainTexture = defaultTex;
                    countBlink--;
                }
                countTime = 0;
            }
        }
    }

    public void SetCanBlink(bool canblink)
    {
        canBlink = canblink;
    }

    public void CloseEyes()
    {
        skinRenderer.material.mainTexture = blinkTex;
    }

    public void OpenEyes()
    {
        skinRenderer.material.mainTexture = defaultTex;
    }
}
