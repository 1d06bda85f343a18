/*
 * Keeps every UI menu in one static dictionary keyed by name, creating missing ones from prefabs
 * under the Resources path "UIs/" and parenting them under the manager. sCurrentMenu and
 * sPreviousMenu form a two-slot history. BootMenu, BootChildMenu and RegisterMenu push onto it,
 * TerminateMenu pops it by following each menu's recorded parent, and TerminateAll empties it
 * along with the dictionary. The dialog helpers disable the current menu, then fetch and set up a
 * shared dialog menu by name. Initialize must run before any lookup, because GetMenu reads
 * sMenuList without a null check. ResolutionAdjustment, called from Start, fills the sScale that
 * created and registered menus are scaled by.
 */
#define DEBUG_LOG

namespace EvvaRio
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// メニュー管理クラス.
    /// </summary>
    public class MenuManager : EL_Singleton<MenuManager>
    {
        /// <summary>
        /// リソースのパスの書式.
        /// </summary>
        private const string UI_RESOURCE_PATH_FORMAT
            = "UIs/{0}";

        /// <summary>
        /// ESC検出ボタン.
        /// </summary>
        private ButtonController mEscape;

        /// <summary>
        /// ダイアログのName.
        /// </summary>
        public string DIALOG_QUIT_NAME
            = "Dialog_Quit";

        /// <summary>
        /// ダイアログのName.
        /// </summary>
        public string DIALOG_COMMON_NAME
            = "Dialog_Common";

        /// <summary>
        /// ダイアログのName.
        /// </summary>
        public string DIALOG_PURCHASE_NAME
            = "Dialog_Purchase";

        /// <summary>
        /// メニュー.
        /// </summary>
        private static Menu sCurrentMenu = null;

        /// <summary>
        /// 前のメニュー.
        /// </summary>
        private static Menu sPreviousMenu = null;

        /// <summary>
        /// ロード画面.
        /// </summary>
        private static UI_Loading sLoadingUI;

        /// <summary>
        /// メニューリスト.
        /// </summary>
        private static Dictionary<string, Menu> sMenuList = null;

        /// <summary>
        /// スクリーンのスケール.
        /// </summary>
        private static Vector2 sScale;

        /// <summary>
        /// 動作フラグ.
        /// </summary>
        private bool mIsOperation = false;

        /// <summary>
        /// 標準スクリーンサイズ.
        /// </summary>
        public static float target = 960;

        /// <summary>
        /// 基本スクリーンサイズ.
        /// </summary>
        public static Vector2 BASE_SCREEN_SIZE = new Vector2(640, 1136);

        /// <summary>
        /// 動作フラグ.
        /// </summary>
        /// <returns>真：動作中</returns>
        public bool IsOperation()
        {
            return mIsOperation;
        }

        /// <summary>
        /// 動作フラグセット.
        /// </summary>
        /// <param name="iEnable">有効フラグ.</param>
        public void SetOperation( bool iEnable )
        {
            mIsOperation = iEnable;
        }

        /// <summary>
        /// カメラのゲッタ.
        /// </summary>
        /// <returns>メニュー用カメラ</returns>
        public Camera GetUICamera()
        {
            // Reads the Canvas on the manager's own GameObject; without one the method returns
            // null instead of throwing.
            Canvas canvas = gameObject.GetComponent<Canvas>();
            if ( canvas == null ) {
                return null;
            }
            return canvas.worldCamera;
        }

        /// <summary>
        /// メニューを起動する.
        /// </summary>
        /// <param name="iMenuName">メニュー名</param>
        public static bool BootMenu( string iMenuName )
        {
            // aPreviousMenu saves the old history slot so a refused boot can put it back. Example:
            // with A current and P previous, BootMenu("B") leaves A as previous and B as current,
            // then calls B.BootMenu(A).
            Menu aPreviousMenu = sPreviousMenu;
            if ( sCurrentMenu != null )
            {
                sPreviousMenu = sCurrentMenu;
            }
        
            // メニューを取得する.
            sCurrentMenu = GetMenu<Menu>( iMenuName, true );
            // On this failure sCurrentMenu is left null, while sPreviousMenu already holds the
            // menu that was current, so the history has shifted by one.
            if ( sCurrentMenu == null )
            {
                GameDebug.LogError( "Error: Fail Create Menu: " + iMenuName );
                return false;
            }

            // 同じシーンならば起動しない.
            if ( sCurrentMenu.Equals( sPreviousMenu ) )
            {
                // Reached when iMenuName names the menu that was current before this call. GetMenu
                // hands back the stored instance for a known name, so Equals matches it. The menu
                // before it stays the previous one.
                GameDebug.Log( "Ignore booting" );
                sPreviousMenu = aPreviousMenu;
                // Returning false tells the caller nothing was booted; sCurrentMenu still points
                // at the same menu as before the call.
                return false;
            }
            
            // メニューを起動する.
            sCurrentMenu.BootMenu( sPreviousMenu );
            sMenuList[iMenuName] = sCurrentMenu;
            return true;
        }

        /// <summary>
        /// 子メニューを起動する.
        /// </summary>
        /// <param name="iMenuName">メニュー名</param>
        public static bool BootChildMenu( string iMenuName )
        {
            // Same history shift as BootMenu, but the new menu is booted as a child of the menu
            // that was current at call time.
            Menu aPreviousMenu = sPreviousMenu;
            if ( sCurrentMenu != null ) {
                sPreviousMenu = sCurrentMenu;
            }
        
            // メニューを取得する.
            sCurrentMenu = GetMenu<Menu>( iMenuName, true );
            if ( sCurrentMenu == null )
            {
                Debug.LogError( "Error: Fail Create ChildMenu: " + iMenuName );
                return false;
            }

            // 親がいない.
            if ( sPreviousMenu == null )
            {
                // Reached when no menu was current before the call. By now sCurrentMenu has
                // already been replaced by the new menu and is not rolled back.
                Debug.LogError( "Error: Fail Create ChildMenu: Parent is disable" );
                return false;
            }
            
            // 同じメニューならば起動しない.
            if ( sCurrentMenu.Equals( sPreviousMenu ) )
            {
                Debug.Log( "Ignore booting itself as a child" );
                // Restores the slot saved in aPreviousMenu so the refused call leaves
                // sPreviousMenu as it was.
                sPreviousMenu = aPreviousMenu;
                return false;
            }
            
            // メニューを起動する.
            sCurrentMenu.BootChild( sPreviousMenu );
            sMenuList[iMenuName] = sCurrentMenu;
            return true;
        }

        /// <summary>
        /// UIを生成する.
        /// </summary>
        /// <typeparam name="T_TYPE"></typeparam>
        /// <param name="iName">名前</param>
        /// <returns>インスタンス</returns>
        public static T_TYPE CreateUI<T_TYPE>( string iName )
            where T_TYPE : Component
        {
            // パス.
            return CreateUI<T_TYPE>( MenuManager.GetInstance().transform, iName );
        }

        /// <summary>
        /// UIを生成する.
        /// </summary>
        /// <typeparam name="T_TYPE"></typeparam>
        /// <param name="iName">名前</param>
        /// <returns>インスタンス</returns>
        public static T_TYPE CreateUI<T_TYPE>( Transform iParent, string iName )
            where T_TYPE : Component
        {
            // パス.
            string path = CreatePath( iName );
            
            // リソース.
            GameObject resource = Resources.Load( path ) as GameObject;
            // Resources.Load gives null for a path with no asset, and the as-cast gives null for
            // an asset that is not a GameObject; both end here. Example: "Dialog_Common" is loaded
            // from "UIs/Dialog_Common".
            if ( resource == null )
            {
                Debug.Log( "Resource is Nothing: " + path );
                return null;
            }
            
            // 生成.
            GameObject go = Object.Instantiate(resource) as GameObject;
            // Naming the instance iName, without Unity's "(Clone)" suffix, lets a later lookup by
            // the object's name, as RegisterMenu does, match the name GetMenu used.
            go.transform.name = iName;
            go.transform.SetParent( iParent );
            // SetParent with one argument keeps the world pose, so the prefab's local position and
            // rotation are copied afterwards to place the object relative to iParent.
            go.transform.localPosition = resource.transform.localPosition;
            go.transform.localRotation = resource.transform.localRotation;
            // Scale comes from sScale, not from the prefab; it is (0, 0) until
            // ResolutionAdjustment has run.
            go.transform.localScale    = new Vector3( sScale.x, sScale.y, 1.0f );
            
            // 解像度で変化.
            CallResolutionAdjustments( go.GetComponent<RectTransform>() );
            
            // Gives null when the prefab's root has no T_TYPE component, even though the object
            // has already been created.
            return go.GetComponent<T_TYPE>();
        }

        /// <summary>
        /// ローディングを開始.
        /// </summary>
        public static void StartLoadingUI()
        {
            // 生成.
            sLoadingUI = CreateUI<UI_Loading>( "UI_Loading" );
            // Moves the loading UI from the manager to the ScreenFade object, resets its local
            // pose and scale for that parent, then makes it the last sibling so it draws after
            // that object's other children.
            sLoadingUI.transform.SetParent( ScreenFade.GetInstance().transform );
            sLoadingUI.transform.localPosition = Vector3.zero;
            sLoadingUI.transform.localRotation = Quaternion.identity;
            sLoadingUI.transform.localScale = new Vector3( sScale.x, sScale.y, 1.0f );

            // 最後に
            sLoadingUI.transform.SetAsLastSibling();
        }

        /// <summary>
        /// ローディング終了.
        /// </summary>
        public static void FinishLoadingUI()
        {
            if ( sLoadingUI != null )
            {
                // Clearing the field after Terminate makes a second call do nothing, since the
                // null check skips it.
                sLoadingUI.Terminate();
                sLoadingUI = null;
            }
        }
        
        /// <summary>
        /// 共通ダイアログを起動.
        /// </summary>
        /// <returns>成功</returns>
        public static bool BootCommonDialogYesNo( GameObject iCallBackObject, string iMessage )
        {
            return BootCommonDialog( DialogType.YESNO, iCallBackObject, iMessage );
        }
        
        /// <summary>
        /// 共通ダイアログを起動.
        /// </summary>
        /// <returns>成功</returns>
        public static bool BootCommonDialogOK( GameObject iCallBackObject, string iMessage )
        {
            return BootCommonDialog( DialogType.OK, iCallBackObject, iMessage );
        }
        
        /// <summary>
        /// ゲーム内で使用するダイアログを起動.
        /// </summary>
        /// <returns>成功</returns>
        public static bool BootCommonDialog( DialogType iType, GameObject iCallBackObject, string iMessage )
        {
            // 現在のメニューを起動しないようにする.
            if ( sCurrentMenu != null ) {
                // Disabled so that Escape skips this menu while the dialog is up. Only a missing
                // dialog enables it again here.
                sCurrentMenu.SetEnable( false );
            }

            // 取得.
            UI_Dialog dialog = GetMenu<UI_Dialog>( MenuManager.GetInstance().DIALOG_COMMON_NAME, true );
            if ( dialog == null ) {
                // 起動できないので現在のメニューを戻す.
                if ( sCurrentMenu != null ) {
                    sCurrentMenu.SetEnable( true );
                }
                return false;
            }

            // 始動.
            if ( ! dialog.SetUp( iType, iCallBackObject, iMessage ) ) {
                return false;
            }

            // 起動.
            Menu menu = iCallBackObject != null ? iCallBackObject.GetComponent<Menu>() : null;
            // The callback object's Menu, if it has one, is handed to the dialog's BootMenu; a
            // callback object with no Menu, or a null one, passes null.
            dialog.BootMenu( menu );
            // Lets the dialog react to the Escape key; the quit dialog sets this to false instead.
            dialog.SetEscape( true );

            return true;
        }

        /// <summary>
        /// 課金専用ダイアログを起動.
        /// </summary>
        /// <returns>成功</returns>
        public static bool BootPurchaseDialogYesNo( GameObject iCallBackObject, string iMessage )
        {
            return BootPurchaseDialog( DialogType.YESNO, iCallBackObject, iMessage );
        }
        
        /// <summary>
        /// 課金専用ダイアログを起動.
        /// </summary>
        /// <returns>成功</returns>
        public static bool BootPurchaseDialogOK( GameObject iCallBackObject, string iMessage )
        {
            return BootPurchaseDialog( DialogType.OK, iCallBackObject, iMessage );
        }
        
        /// <summary>
        /// 課金専用ダイアログを起動.
        /// </summary>
        /// <returns>成功</returns>
        public static bool BootPurchaseDialog( DialogType iType, GameObject iCallBackObject, string iMessage )
        {
            // A missing callback object is only logged; the dialog is still set up and booted with
            // null.
            if ( iCallBackObject == null ) {
                Debug.LogError( "Set Call Object!" );
            }

            // 現在のメニューを起動しないようにする.
            if ( sCurrentMenu != null ) {
                sCurrentMenu.SetEnable( false );
            }

            // 取得.
            UI_Dialog dialog = GetMenu<UI_Dialog>( MenuManager.GetInstance().DIALOG_PURCHASE_NAME, true );
            if ( dialog == null ) {
                // 起動できないので現在のメニューを戻す.
                if ( sCurrentMenu != null ) {
                    sCurrentMenu.SetEnable( true );
                }
                return false;
            }

            // 始動.
            if ( ! dialog.SetUp( iType, iCallBackObject, iMessage ) ) {
                return false;
            }

            // 起動.
            Menu menu = iCallBackObject != null ? iCallBackObject.GetComponent<Menu>() : null;
            dialog.BootMenu( menu );
            dialog.SetEscape( true );

            return true;
        }

        /// <summary>
        /// 課金ダイアログ起動中かチェック.
        /// </summary>
        public static bool IsBootPurchaseDialog()
        {
            // Uses the non-creating lookup, so asking never instantiates the dialog, though it
            // does add a null entry for the name if none exists yet.
            UI_Dialog dialog = GetMenu<UI_Dialog>( MenuManager.GetInstance().DIALOG_PURCHASE_NAME );
            return dialog != null && dialog.IsBoot();
        }
        
        /// <summary>
        /// 終了ダイアログを起動.
        /// </summary>
        /// <returns>成功</returns>
        public static bool BootQuitDialogYesNo( GameObject iCallBackObject, string iMessage )
        {
            return BootQuitDialog( DialogType.YESNO, iCallBackObject, iMessage );
        }
        
        /// <summary>
        /// 終了ダイアログを起動.
        /// </summary>
        /// <returns>成功</returns>
        public static bool BootQuitDialogOK( GameObject iCallBackObject, string iMessage )
        {
            return BootQuitDialog( DialogType.OK, iCallBackObject, iMessage );
        }
        
        /// <summary>
        /// ゲーム内で使用するダイアログを起動.
        /// </summary>
        /// <returns>成功</returns>
        public static bool BootQuitDialog( DialogType iType, GameObject iCallBackObject, string iMessage )
        {
            if ( iCallBackObject == null ) {
                Debug.LogError( "Set Call Object!" );
            }

            // 現在のメニューを起動しないようにする.
            if ( sCurrentMenu != null ) {
                sCurrentMenu.SetEnable( false );
            }

            // 取得.
            UI_Dialog dialog = GetMenu<UI_Dialog>( MenuManager.GetInstance().DIALOG_QUIT_NAME, true );
            if ( dialog == null ) {
                // 起動できないので現在のメニューを戻す.
                if ( sCurrentMenu != null ) {
                    sCurrentMenu.SetEnable( true );
                }
                return false;
            }

            // 始動.
            if ( ! dialog.SetUp( iType, iCallBackObject, iMessage ) ) {
                return false;
            }

            // Unlike the common and purchase dialogs, this path calls no BootMenu and ends with
            // Escape switched off.
            dialog.SetEscape( false );

            return true;
        }

        /// <summary>
        /// エスケープ.
        /// </summary>
        public void Escape()
        {
            // 始動中かつ有効なメニューの配列.
            Menu[] menus = new Menu[sMenuList.Count];
            // The array is sized to every entry, booted or not, and filled from the front; slots
            // at and after count stay null and are skipped below.
            int count = 0;
            foreach ( Menu menu in sMenuList.Values ) {
                
                // なし.
                if ( menu == null ) {
                    continue;
                }

                // 未始動.
                if ( ! menu.IsBoot() ) {
                    continue;
                }

                // 無効メニュー.
                if ( ! menu.IsEnable() ) {
                    continue;
                }

                // 残留.
                menus[count] = menu;
                count ++;
            }

            // メニューに対して戻るボタンが押されたことを伝える
            for ( count = 0; count < menus.Length; count++ ) {
                // This loop walks the array snapshot, not the dictionary, so changes that
                // OnButtonPressed makes to sMenuList do not disturb the enumeration.
                if ( menus[count] == null ) {
                    continue;
                }
                // Every booted, enabled menu gets the same ButtonController. While a dialog helper
                // has disabled the current menu, that menu is skipped.
                menus[count].OnButtonPressed( mEscape );
            }
        }

        /// <summary>
        /// メニューを検索する.
        /// </summary>
        /// <typeparam name="T_TYPE"></typeparam>
        /// <param name="iName">名前</param>
        /// <returns>名前が一致したメニュー</returns>
        public static T_TYPE GetMenu<T_TYPE>( string iName )
            where T_TYPE : Menu
        {
           return GetMenu<T_TYPE>( iName, false );
        }

        /// <summary>
        /// メニューを検索する.
        /// </summary>
        /// <typeparam name="T_TYPE"></typeparam>
        /// <param name="iName">名前</param>
        /// <returns>名前が一致したメニュー</returns>
        public static T_TYPE GetMenu<T_TYPE>( string iName, bool iCreate )
            where T_TYPE : Menu
        {
            // Any unknown name gets a null entry first, even when iCreate is false, so plain
            // lookups leave keys behind that Escape and TerminateAll later pass over.
            if ( !sMenuList.ContainsKey( iName ) ) {
                sMenuList.Add( iName, null );
            }
            // 作成.
            Menu menu = sMenuList[iName];
            // A null entry is replaced by a new instance only when iCreate is true; if CreateUI
            // returns null, that null is stored again.
            if ( menu == null && iCreate ) {
                 menu = CreateUI<Menu>( iName );
                 sMenuList[iName] = menu;
            }

            // The as-cast gives null when the stored menu is not a T_TYPE, without removing or
            // replacing the entry.
            return menu as T_TYPE;
        }
       
        /// <summary>
        /// リソース読み込み処理で生成した UI を登録する.
        /// </summary>
        /// <param name="iMenu">メニュー</param>
        public void RegisterMenu( Menu iMenu )
        {
            // Creates the dictionary if Initialize has not done so yet.
            if ( sMenuList == null ) {
                sMenuList = new Dictionary<string, Menu>();
            }

            // Registering pushes the new menu onto the history and records the menu that was
            // current as its parent, which TerminateMenu later follows back.
            sPreviousMenu = sCurrentMenu;
            sCurrentMenu = iMenu;

            // 親に設定.
            iMenu.SetParent( sPreviousMenu );

            // リソースの持つそのままのスケールでは不具合が出たので変更.
            iMenu.transform.localScale = new Vector3( sScale.x, sScale.y, 1.0f );

            // 解像度で変化.
            CallResolutionAdjustments( iMenu.gameObject.GetComponent<RectTransform>() );

            // Entries are keyed by the GameObject name, so a later menu with the same name
            // replaces the earlier entry.
            if ( sMenuList.ContainsKey( iMenu.name ) ) {
                sMenuList[iMenu.name] = iMenu;
                return;
            }
            sMenuList.Add( iMenu.name, iMenu );
        }
        
        /// <summary>
        /// メニューのリソースを削除する.
        /// </summary>
        /// <param name="iName">メニュー名</param>
        public void TerminateMenu( string iName )
        {
            // An unknown name leaves both the history and the dictionary untouched.
            if ( !sMenuList.ContainsKey( iName ) ) {
                return;
            }
            // Pops one step whichever menu iName names: current becomes the previous menu, and
            // previous becomes that menu's recorded parent. Example: with B current, A previous
            // and P as A's parent, the result is A current and P previous. The menu object itself
            // is not terminated here.
            sCurrentMenu  = sPreviousMenu;
            sPreviousMenu = sPreviousMenu != null ? sPreviousMenu.GetParent() : null;
            sMenuList.Remove( iName );
        }

        /// <summary>
        /// リストの中のすべてのメニューを削除する.
        /// </summary>
        public void TerminateAll()
        {
            if ( sMenuList == null ) {
                return;
            }

            Menu menu = null;
            // The keys are copied first because the loop writes to the dictionary while walking
            // them.
            List<string> list = new List<string>(sMenuList.Keys);
            foreach ( string key in list ) {
                // The non-creating lookup means names with null entries are passed over rather
                // than instantiated.
                menu = GetMenu<Menu>( key );
                if ( menu != null ) {
                    // 削除.
                    menu.Terminate();
                    // リセット.
                    sMenuList[key] = null;
                }
            }

            // Afterwards the history and the dictionary are both empty, so the next boot starts
            // with no previous menu.
            sCurrentMenu  = null;
            sPreviousMenu = null;
            
            sMenuList.Clear();
        }

        /// <summary>
        /// 解像度調整.
        /// </summary>
        public static void ResolutionAdjustment() {
            // TargetSizeより縦の数値が大きい場合、強制的に縮小する.
            float ratio = target / Screen.height;
            // ratio caps the height at target (960), and smaller screens keep their size. Example:
            // a 1080x1920 screen gives 0.5 and a resolution of 540x960; an 800-high screen gives
            // 1.2, clamped to 1.
            if ( ratio > 1.0f ) {
                ratio = 1.0f;
            }
            // Width and height use the same ratio, so the aspect ratio is kept apart from
            // truncation by the int casts.
            int width  = (int)( Screen.width  * ratio );
            int height = (int)( Screen.height * ratio );
            // Requests fullscreen at the reduced size; 15 goes to Unity's preferred refresh rate
            // argument.
            Screen.SetResolution( width, height, true, 15 );

            // スケールを設定.
            // Example: 540x960 against 640x1136 gives a scale of about 0.844 by 0.845.
            sScale.x = width  / BASE_SCREEN_SIZE.x;
            sScale.y = height / BASE_SCREEN_SIZE.y;

            CallResolutionAdjustments( MenuManager.GetInstance().transform );
        }

        /// <summary>
        /// 初期化処理.
        /// </summary>
        protected override void Initialize()
        {
            // 手動で生成するとこのコンポーネント自身を含めると思わしく動かないので事前にコンポーネントを含めるように設定.
            mEscape = GetComponent<ButtonController>();
            // mEscape is the ButtonController that Escape passes to each menu. Creating the
            // dictionary here discards any entries registered before Initialize ran.
            sMenuList = new Dictionary<string, Menu>();
        }
        
        /// <summary>
        /// 初期化処理 for DontDestroyOnLoad.
        /// </summary>
        protected override void Convert()
        {
            // アタッチされているメニューを列挙する.
            Menu[] menus = GetComponentsInChildren<Menu>();
            // Only active child menus are found, because GetComponentsInChildren without
            // includeInactive skips inactive objects.
            foreach ( Menu menu in menus ) {
                // すでに存在するならば無視.
                if ( GetMenu<Menu>( menu.name ) != null ) {
                    // For a new name this lookup adds a null entry, which RegisterMenu then
                    // overwrites.
                    continue;
                }
                // 親を変更し登録する.
                menu.transform.SetParent( MenuManager.GetInstance().transform );
                // Each registration makes this menu current with the one before it as parent, so
                // after the loop the last menu found is current and the menus are chained in
                // enumeration order. Menus move under the transform of GetInstance(), which can be
                // a different object from this one.
                MenuManager.GetInstance().RegisterMenu( menu );

                // 解像度で変化.
                CallResolutionAdjustments( menu.gameObject.GetComponent<RectTransform>() );
            }
        }

        /// <summary>
        /// 解像度に合わせて変更する処理を呼び出す.
        /// </summary>
        /// <param name="iTransform">処理するトランスフォーム</param>
        private static void CallResolutionAdjustments( Transform iTransform )
        {
        }

        /// <summary>
        /// はじめの呼び出し処理.
        /// </summary>
        private void Start() {
            // 解像度調整.
            ResolutionAdjustment();
        }

        /// <summary>
        /// パスを作成.
        /// </summary>
        /// <param name="iName">名前</param>
        /// <returns>パス</returns>
        private static string CreatePath( string iName ) {
            return string.Format( UI_RESOURCE_PATH_FORMAT, iName );
        }
    }
}
