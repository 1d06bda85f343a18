using UnityEngine;

/// <summary>
/// Slashes its neighbouring cells: its attack area (a child) is shown for attackTime, first after WaitTime and then
/// every IntervalTime.
/// </summary>
public class Swordsman : MonoBehaviour
{
    public GameObject attackArea;       // 斬撃の当たり判定（子）
    public float attackTime = 0.3f;     // 当たり判定が出ている時間

    private SwordsmanData data;
    private float time;
    private float nextTime;
    private GameContoroller gc;

    void Start()
    {
        gc = GameObject.Find("GameController").GetComponentInChildren<GameContoroller>();
        attackArea.SetActive(false);
    }

    void Update()
    {
        if (gc.GetIsPause())
        {
            return;
        }
        time += Time.deltaTime;
        if (attackArea.activeSelf && time >= attackTime)
        {
            attackArea.SetActive(false);
        }
        if (time >= nextTime)
        {
            time = 0;
            nextTime = data.IntervalTime;
            attackArea.SetActive(true);
        }
    }

    public void SetData(SwordsmanData swordData)
    {
        data = swordData;
        nextTime = data.WaitTime;
    }
}
