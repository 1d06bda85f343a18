/*
 * Keeps the active weather effect as the child of one shared object, which GetWeatherController
 * creates when none exists. SetWeather replaces any current children with one new instance at the
 * local origin. Destroy is deferred, so GetChildCount still counts removed children until the
 * frame ends.
 */
using UnityEngine;

public class WeatherController : MonoBehaviour {

	public static WeatherController mySelf;

	// Use this for initialization
	void Start () {
        mySelf = this;
	}

    public static WeatherController GetWeatherController()
    {
        if (!mySelf)
        {
            mySelf = new GameObject ("Weather").AddComponent<WeatherController> ();
        }
        return mySelf;
    }

    public void SetWeather(GameObject weather)
    {
        DestoryChild ();
        if(weather != null)
        {
            GameObject wea = Instantiate (weather);
            wea.transform.SetParent (transform);
            wea.transform.localPosition = new Vector3 (0f, 0f, 0f);
        }
    }

    public void DestoryChild()
    {
        foreach (Transform t in gameObject.transform)
        {
            Destroy (t.gameObject);
        }
    }

    public int GetChildCount()
    {
        return transform.childCount;
    }
}
