/*
 * Lists scene names as strings and as an enum in the same order, so SceneNames[(int)Scene.Gacha]
 * is "Gacha"; both lists must change together.
 */
using UnityEngine;

/// <summary>
/// シーン名クラス.
/// </summary>
public class SceneName {
    
    public static readonly string[] SceneNames = new string[] {
        "Initialize",
        "Title",
        "CharacterSelect",
        "Collection",
        "Gacha",
        "CollectionDetails",
        "CharacterView",
        "Record",
        "Option",
        "Share",
    };
    
    public enum Scene {
        Initialize,
        Title,
        CharacterSelect,
        Collection,
        Gacha,
        CollectionDetails,
        CharacterView,
        Record,
        Option,
        Share,
    }
}
