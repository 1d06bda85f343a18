/*
 * Applies the current season to the scene: map, object and scoreboard textures on three materials,
 * the fog colour, the chest prefab and a weather prefab. The season index is the current
 * character's stage ID capped at the last season, or seasonEnum when isFixing is set. Update
 * reapplies the season on every scene change and spawns its weather in scenes listed in useScene.
 * It also spawns the weather again whenever WeatherController has no children. Other code reaches
 * the instance through the static myself.
 */
using UnityEngine;
using System.Collections.Generic;
using EvvaRio;

[ System.Serializable ]
public class SeasonItem
{
    public Texture map;
    public Texture objects;
    public Texture scoreboard;
    public GameObject westher;
    public GameObject chest;
    // フォグの色
    public Color fog;
}

public class SeasonController : MonoBehaviour
{
    // ********* 定数データ *********
    public enum SeasonNumberEnum
    {
        Default = 0,

        Snow,

        /// <summary>
        /// A count of seasons, not a season; valid indices run from 0 to eNum - 1.
        /// </summary>
        eNum
    }
    // ********* 定数データ *********



    private int seasonNumber = 0;

    // 宝箱のスプライトデータ
    private GameObject chest;

    // シーン名
    public List<string> useScene;

    // マテリアル
    public Material mapMaterial;
    public Material objectsMaterial;
    public Material scoreBoardMaterial;

    // シーズンの画像データ
    public List<SeasonItem> seasonItems;

    // 季節の指定
    public bool isFixing;
    public SeasonNumberEnum seasonEnum;

    
    // 自身
    public static SeasonController myself;

    // 現在のシーン名
    private string nowScene = string.Empty;
    // Use this for initialization
    void Start()
    {
        myself = this;
        // Example: stage ID 3 gives Min(3, 1) = 1, the Snow season, while stage ID 0 stays
        // Default.
        seasonNumber = System.Math.Min(Item.GetItem(Player.GetPlayer().GetCharacterID()).StageID, (int)SeasonNumberEnum.eNum - 1);
        if (isFixing)
        {
            seasonNumber = (int)seasonEnum;
        }
        myself.SetMaterial (seasonNumber);
    }

    // Update is called once per frame
    void Update()
    {
        // シーンに変更があったら
        if(nowScene != Application.loadedLevelName)
        {
            // nowScene starts empty, so the first Update also takes this branch; the previous
            // scene's weather is removed before the season is reapplied.
            WeatherController.GetWeatherController ().DestoryChild ();
            // 現在のシーンを変更する
            nowScene = Application.loadedLevelName;

            seasonNumber = System.Math.Min (Item.GetItem (Player.GetPlayer ().GetCharacterID ()).StageID, (int)SeasonNumberEnum.eNum - 1);
            if (isFixing)
            {
                seasonNumber = (int)seasonEnum;
            }
            myself.SetMaterial (seasonNumber);
            foreach (string s in useScene)
            {
                if (nowScene == s)
                {
                    WeatherController.GetWeatherController ().SetWeather (seasonItems [seasonNumber].westher);
                    break;
                }
            }
        }
        else if(WeatherController.GetWeatherController().GetChildCount() <= 0)
        {
            // Spawns the season's weather again whenever WeatherController has no child and the
            // scene is listed.
            foreach (string s in useScene)
            {
                if (nowScene == s)
                {
                    WeatherController.GetWeatherController().SetWeather (seasonItems [seasonNumber].westher);
                    break;
                }
            }
        }

    }

    // 自信を取得
    public static SeasonController GetSeasonController()
    {
        if (myself == null)
        {
            // Falls back to a scene search when called before Start has run; FindObjectOfType
            // returns null if there is no instance.
            myself = (SeasonController)FindObjectOfType (typeof (SeasonController));
        }
        return myself;
    }

    // マテリアルを設定する
    public void SetMaterial(int seasonNum = 0)
    {
        // 配列外参照対策
        if(seasonNum >= (int)SeasonNumberEnum.eNum)
        {
            // Caps the index at the last season, so 5 becomes 1.
            seasonNum = (int)SeasonNumberEnum.eNum - 1;
        }

        if (mapMaterial != null)
        {
            mapMaterial.mainTexture = seasonItems [seasonNum].map;
        }
        else
        {
            Debug.Log ("Error: not set 'mapMatelial'.");
        }

        if(objectsMaterial != null)
        {
            objectsMaterial.mainTexture = seasonItems [seasonNum].objects;
        }
        else
        {
            Debug.Log ("Error: not set 'objectsMatelial'.");
        }

        if (scoreBoardMaterial != null)
        {
            scoreBoardMaterial.mainTexture = seasonItems [seasonNum].scoreboard;
        }
        else
        {
            Debug.Log ("Error: not set 'scoreBoardMatelial'.");
        }

        if (seasonItems [seasonNum].chest != null)
        {
            // A season without a chest keeps the chest from the previous call.
            chest = seasonItems [seasonNum].chest;
        }
        else
        {
            Debug.Log ("Error: not set 'seasonItems[seasonNum].chest'.");
        }

        // フォグの色を変更する
        RenderSettings.fogColor = seasonItems [seasonNum].fog;
    }

    // シーズンナンバーを返す
    public int GetSeasonNumber()
    {
        return seasonNumber;
    }

    // 宝箱のSpriteを取得
    public GameObject GetChestObj()
    {
        return chest;
    }

    // 宝箱のオブジェクトリストを返す
    public List<GameObject> GetChest()
    {
        // One entry per season in list order, nulls included.
        List<GameObject> chest = new List<GameObject> ();
        foreach (SeasonItem s in seasonItems)
        {
            chest.Add (s.chest);
        }
        return chest;
    }
}
