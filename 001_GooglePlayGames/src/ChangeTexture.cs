/*
 * On start, uses the current character's stage ID, or SeasonController's fixed season, as an index
 * into imageList; the sprite is left unchanged when the index is out of range.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using EvvaRio;

public class ChangeTexture : MonoBehaviour {
    public Image target;

    public List<Sprite> imageList;
	// Use this for initialization
	void Start () {
        int season = Item.GetItem (Player.GetPlayer ().GetCharacterID ()).StageID;
        if (SeasonController.GetSeasonController ().isFixing)
        {
            season = SeasonController.GetSeasonController ().GetSeasonNumber ();
        }
        if(target != null && imageList.Count > season)
        {
            target.sprite = imageList [season];
        }
    }
}
