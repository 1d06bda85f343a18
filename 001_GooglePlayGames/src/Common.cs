/*
 * Holds game-wide values as static members: Resources path prefixes, map generation keys,
 * direction names, leaderboard IDs, caps, layout numbers, mode names, and numeric codes for causes
 * of death and for attacks a character ignores. Most are public static fields, not const, so any
 * code can change them at run time, and such changes last only until the process ends. The death
 * and attack codes are const.
 */
using UnityEngine;

public class Common
{
    /*  预制件路径      */
    //アイテムアイコンのパス
    public static string itemIconPath           = "Prefab/Item_icon/";

    //アイテム名のパス
    public static string itemNamePath           = "Prefab/Collection/Item/Collection_Item_Name_";

    //キャラクターモデルのパス
    public static string characterModelPath     = "Prefab/Character/";

    //エネミーのオブジェクトのパス
    public static string enemyPrefabPath        = "Prefab/Enemy/";

    /// <summary>
    /// Folder prefixes end in a slash so a prefab name can be appended directly; CharacterBase and
    /// Blink build Resources.Load paths from characterModelPath and texPath this way.
    /// </summary>
    public static string itemModelPath          = "Prefab/item/";

    /// <summary>
    /// This prefix, like characterNamePath and itemNamePath, ends in a partial file name rather
    /// than a slash, so the appended value completes the file name.
    /// </summary>
    public static string characterIconPath      = "Prefab/Chara_icon/icon_";

    public static string characterNamePath      = "Prefab/CharacterSelect/Character_Name_";

    public static string playerCharacterCategoryName = "player";

    //マップの床部分のオブジェクトのパス
    public static string floorsPath             = "Prefab/Map/Floors/";

    //マップの川部分のオブジェクトのパス
    public static string riverPath              = "Prefab/Map/RiverObject/";

    //マップの障害物のオブジェクトのパス
    public static string obstaclePath           = "Prefab/Map/object/";

    //テクスチャのパス
    public static string texPath                = "Textures/";

    public static string screenshotName         = "tamausa_screenshot.png";

    //マップAで使用するアイテムとコインの生成モード
    public static string itemKey                = "i";

    public static string coinKey                = "co";

    public static string chestKey               = "ch";

    public static string lotusKey               = "l";

    public static string instantKey             = "in";

    public static string directionRight         = "right";

    public static string directionLeft          = "left";

    public static string directionDown          = "down";

    public static string directionUp            = "up";

    //ランキングID
    public static string gameCenterRankingID                = "GAMECENTER_RANKING_ID";
    /// <summary>
    /// Game Center and Google Play each get four IDs in matching pairs, so every Game Center ID has
    /// a Google Play counterpart with the same suffix.
    /// </summary>
    public static string gameCenterTresureRankingID         = "GAMECENTER_TREASURE_RANKING_ID";
    public static string gameCenterStandardRankingID        = "GAMECENTER_STANDARD_RANKING_ID";
    public static string gameCenterStandardTresureRankingID = "GAMECENTER_STANDARD_TREASURE_RANKING_ID";

    public static string googlePlayGameRankingID            = "GOOGLE_PLAY_RANKING_ID";
    public static string googlePlayGameTresureRankingID     = "GOOGLE_PLAY_TREASURE_RANKING_ID";
    public static string googlePlayGameStandardRankingID    = "GOOGLE_PLAY_STANDARD_RANKING_ID";
    public static string googlePlayGameStandardTresureRankingID = "GOOGLE_PLAY_STANDARD_TREASURE_RANKING_ID";

    //所持上限
    public static int maxCoin                   = 99999;
    /// <summary>
    /// The coin and score caps, 99999, are the largest five-digit values, and the item cap, 99, is
    /// the largest two-digit one.
    /// </summary>
    public static int maxItems                  = 99;
    public static int maxScore                  = 99999;

    //プレイヤーが進む距離
    public static int defultLength              = 10;

    public static float tabletFlick             = 40;

    public static float smartFlick              = 10;

    //ブロック大きさ
    public static float spaceSize               = 1.0f;

    //マップ左端ポジション
    public static float leftEndPosition         = -12f;

    //レーン幅
    public static float laneWidth               = 20;

    public static int maxCoinPrice              = 10;

    //！スクショ回数は起動後に再度開始する時に初期化する必要があるためセーブデータに保存をしていない。
    //つまりスクショの制限は起動時が０回目実行されるまでが１回目ということに。（※多機能phoneなどでアプリのタスクを終了した場合のことを言ってます。）
    public static int screenShotCount           = 1;

    //ゲームのモードの種類
    public static string gameModeStanderd       = "stage_standard";
    /// <summary>
    /// The two mode names differ only by the "_standard" suffix, so "stage" is a prefix of the
    /// other and a prefix check would match both.
    /// </summary>
    public static string gameModeClassic        = "stage";

    // アイテム欄にカウントダウンを表示しないための制御文字
    public static int notCountItemTime          = -1;

    // 死因（DethTypeNumと同じ値）
    public const int deadTypeFall               = 1;
    /// <summary>
    /// Being const, these codes can serve as switch case labels, unlike the static fields above.
    /// </summary>
    public const int deadTypeRiver              = 2;
    public const int deadTypeMagicFlame         = 3;
    public const int deadTypeMagicThunder       = 4;
    public const int deadTypeSlash              = 5;
    public const int deadTypeArrow              = 6;
    public const int deadTypeFlowed             = 7;
    public const int deadTypeDeadLine           = 8;
    public const int deadTypeWind               = 9;

    // 無効化する攻撃（DisableAttackEnumと同じ値）
    public const int uselessTypeArrow           = 1;
    /// <summary>
    /// The ignored-attack codes are numbered in a different order from the death codes: arrow is 6
    /// as a death cause but 1 here, so the two sets cannot be used in place of each other.
    /// </summary>
    public const int uselessTypeSlash           = 2;
    public const int uselessTypeWind            = 3;
    public const int uselessTypeThunder         = 4;
    public const int uselessTypeFlame           = 5;
}
