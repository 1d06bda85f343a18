/*
 * Moves one pooled log along x each unpaused frame at the speed its spawner gave it. The log is
 * destroyed once it leaves the band from -20 to 20, or SetIsActiveFalse hands its slot back to the
 * spawner's pool.
 */
using UnityEngine;


public class Driftwood : MonoBehaviour
{
    private float speed;       //速度
    private int index;
    DriftwoodSpanw parentClass;
    private GameContoroller gc;

    // Use this for initialization
    void Start()
    {
        // Update reads gc every frame, so the scene needs an object named GameController with a
        // GameContoroller on it or on a child.
        gc = GameObject.Find("GameController").GetComponentInChildren<GameContoroller>();
    }

    // Update is called once per frame
    void Update()
    {
        //フラグが立ってないなら進む
        if (!gc.GetIsPause())
        {
            // Speed is signed, so logs on a left-flowing river move toward negative x; for
            // example, speed 2 over a 0.5 second frame moves the log 1 unit.
            transform.position += new Vector3(speed * Time.deltaTime, 0, 0);
            if (transform.position.x > 20 || transform.position.x < -20)
            {
                Destroy(gameObject);
            }
        }
        
    }

    public void SetSpeed(float sp)
    {
        speed = sp;
    }

    public void SetIndex(int poolIndex)
    {
        index = poolIndex;
    }

    public void SetParent(DriftwoodSpanw parent)
    {
        parentClass = parent;
    }

    public void SetIsActiveFalse()
    {
        // index must be the slot set through SetIndex, and parentClass must already have been set
        // through SetParent.
        parentClass.SetIsActive(index, false);
        transform.position = transform.parent.gameObject.transform.position;
        gameObject.SetActive(false);
    }
}
