/*
 * Pulses a UI element's alpha while an alert is on, and hides it when the alert is off.
 */
using UnityEngine;

public class Danger : MonoBehaviour {

  private bool isAlert = false;
  private CanvasRenderer canvasRenderer;
  private float alpha;
  public float waitTime = 1f;
  bool isAddAlpha = true;
  

  void Start () {
        
        canvasRenderer = gameObject.GetComponent<CanvasRenderer>();
        canvasRenderer.SetColor(new Color(255f, 255f, 255f, alpha));
  }
	
	// Update is called once per frame
	void Update () {
        if(isAlert) {
            // Alpha rises by deltaTime until it reaches 1, then falls until it reaches 0, so one
            // full pulse takes about two seconds.
            if (isAddAlpha) {
                if (alpha < 1f) {
                    alpha += Time.deltaTime;
                }
                if(alpha >= 1f) {
                    isAddAlpha = !isAddAlpha;

                }

            }else {
                if (alpha > 0f) {
                    alpha -= Time.deltaTime;
                }
                if(alpha <= 0f) {
                    isAddAlpha = !isAddAlpha;
                }
            }
            canvasRenderer.SetColor(new Color(255,255,255,alpha));
        }else {
            // Turning the alert off resets alpha at once, so the next alert starts from fully
            // transparent.
            alpha = 0f;
            canvasRenderer.SetColor(new Color(255, 255, 255, alpha));
        }
  }
  public void SetIsAlert(bool isalert) {
        isAlert = isalert;
  }
}
