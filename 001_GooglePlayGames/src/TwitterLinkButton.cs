using UnityEngine;

/// <summary>
/// Opens the configured social profile URL when pushed.
/// </summary>
public class TwitterLinkButton : MonoBehaviour {

	public string twitterURL = "http://twitter.com/sample_studio";	//twitterのID

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Push ()
	{
		//set URL
		Debug.Log ("open URL");
		// Hands the URL to the platform browser; nothing is checked here.
		Application.OpenURL (twitterURL);
	}

}
