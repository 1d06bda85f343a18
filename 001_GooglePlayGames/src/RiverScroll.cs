/*
 * Scrolls the river texture vertically over time; SetDirection flips the flow.
 */
using UnityEngine;

public class RiverScroll : MonoBehaviour
{
    public float speed = 0.25f;
    
    void Update()
    {
        // With speed 0.25, at 4 seconds the offset is -1.
        float offset = Time.time * -speed;
        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0, offset);
    }

    public void SetDirection(int direction)
    {
        // Multiplies rather than sets, so calling with -1 twice restores the original direction.
        speed = speed * direction;
    }
}
