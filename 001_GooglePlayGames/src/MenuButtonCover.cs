using UnityEngine;
using EvvaRio;

/// <summary>
/// Chooses menu covers from tutorial progress. Step 0 shows the treasure cover, step 1 the score
/// cover, and both steps show the mode-change cover. From step 2 on, the object deactivates itself.
/// </summary>
public class MenuButtonCover : MonoBehaviour {

	public GameObject standardScore;
	public GameObject standardTreasure;
	public GameObject modeChangeButtonCover;
	// Use this for initialization
	void Start () {
		int tutorialNumber = Player.GetPlayer().GetTutorialNumbers();

		if(standardScore != null){
			standardScore.SetActive(tutorialNumber == 1? true : false);
		}

		if (standardTreasure != null) {
			standardTreasure.SetActive (tutorialNumber == 0? true : false);
		}

		if (modeChangeButtonCover != null) {
			modeChangeButtonCover.SetActive(tutorialNumber == 0 || tutorialNumber == 1? true : false);
		}
		
		gameObject.SetActive (tutorialNumber < 2);
	}
}
