/*
 * Debug menu actions on player data and the running scene, chosen by button name. Clear wipes
 * player and game data and reloads the scene, while AddCoin and AddKey load saved data, change it
 * and save. AddAllChara grants one of every unowned item, and ColliderOn and ColliderOff toggle
 * the player's collider in Title only. Reload restarts the scene, and Shinkohei gives the player
 * an instant item. Clear and Reload close the debug menu and return true; every other branch falls
 * through to the base handler.
 */
using UnityEngine;
using System.Collections.Generic;

using EvvaRio;

public class Menu_Debug : Menu
{
    /// <summary>
    /// Item ID that AddKey increases or registers.
    /// </summary>
    public int keyID = 2101;            //複製するキーのアイテムID
    public override bool OnButtonPressed(ButtonController iButton)
    {
        if (iButton.name == "Clear")
        {
            Player.GetPlayer().Clear();
            GameData.GetInstance().Reset();
            Game.SetFirstLogin(true);
            // Requests the currently loaded scene again so it starts from the cleared data.
            var SerseName = Application.loadedLevelName;
            SceneManager.RequestScene(SerseName, true);
            GameDebug.TerminateDebugMenu();
            return true;
        }
        else if (iButton.name == "AddCoin")
        {
            //データ更新
            GameData.GetInstance().Load();

            //コインを1000枚増やす
            var coin = Player.GetPlayer().GetCoin() + 1000;
            // Capped at Common.maxCoin, so a balance 300 below the cap ends exactly at the cap.
            if (coin > Common.maxCoin)
            {
                coin = Common.maxCoin;
            }
            Player.GetPlayer().SetCoin(coin);

            //データ保存
            GameData.GetInstance().Save();
        }
        else if (iButton.name == "AddKey")
        {
            //データ更新
            GameData.GetInstance().Load();

            //所持アイテムにキーがあれば所持数に10足す(最大99まで)
            var acquisitionItemList = Player.GetPlayer().GetAcquisitionItem();
            // Item IDs and counts are parallel lists: the count for acquisitionItemList[i] is
            // acquisitionNumList[i].
            var acquisitionNumList = Player.GetPlayer().GetAcquisitionNumber();
            bool isBusyKey = false;
            int keyIndex = 0;
            for (int i = 0; i < acquisitionItemList.Count; i++)
            {
                if (acquisitionItemList[i] == keyID)
                {
                    isBusyKey = true;
                    keyIndex = i;
                    break;
                }
            }
            if (isBusyKey)
            {
                // Adds 10, then caps the count at Common.maxItems.
                acquisitionNumList[keyIndex] += 10;
                if (acquisitionNumList[keyIndex] > Common.maxItems)
                {
                    acquisitionNumList[keyIndex] = Common.maxItems;
                }
                Player.GetPlayer().SetAcquisitionNumber(acquisitionNumList);
            }
            //ないなら送ったIDのアイテムを10こ登録
            else
            {
                // Appending to both lists together keeps their indices aligned.
                acquisitionItemList.Add(keyID);
                acquisitionNumList.Add(10);
                Player.GetPlayer().SetAcquisitionItem(acquisitionItemList);
                Player.GetPlayer().SetAcquisitionNumber(acquisitionNumList);
            }

            //データ保存
            GameData.GetInstance().Save();
        }
        else if (iButton.name == "AddAllChara")
        {
            //Status_Item.csのデータリストから全データのIDを取得（アイテム共通のリスト。プレイヤーが所有しているかは関係ない）
            //allItemIDList
            //プレイヤーが所有しているアイテムのIDがgetAcquisitionItemListに入っている
            //getAcquisitionItemList    player.item_acquisition_listのデータ

            //各IDごとにgetAcquisitionItemListに含まれているかを確認
            //含まれているならなにもせず
            //含まれていない（＝プレイヤーが所有していない）なら

                //IDとゲットしている数の保存場所
                //getAcquisitionItemList    player.item_acquisition_listのデータ
                //getAcquisitionNumList     player.item_acquisition_nop_listのデータ

                //IDをgetAcquisitionItemListに追加してゲット数のリストに1を追加する
            var acquisitionItemList    = Player.GetPlayer().GetAcquisitionItem();
            // Unlike AddCoin and AddKey, this branch does not reload data before changing it.
            var acquisitionNumList     = Player.GetPlayer().GetAcquisitionNumber();
            var allItemIDList = Item.GetItemList();
            var allIDList = new List<int>();

            foreach (Item item in allItemIDList)
            {
                allIDList.Add(item.ID);
            }

            var isNotGetIDList  = new List<int>();

            // Unowned IDs are collected first and appended afterwards, so acquisitionItemList is
            // not modified while the foreach over it is running.
            foreach (int id in allIDList)
            {
                bool isNotGet = true;

                foreach (int getID in acquisitionItemList)
                {
                    if (getID == id)
                    {
                        isNotGet = false;
                    }
                }

                if (isNotGet)
                {
                    isNotGetIDList.Add(id);
                }

            }

            foreach (int id in isNotGetIDList)
            {
                acquisitionItemList.Add(id);
                // Each newly granted item starts at a count of 1, keeping the two lists the same
                // length.
                acquisitionNumList.Add(1);
            }

            Player.GetPlayer().SetAcquisitionItem(acquisitionItemList);
            Player.GetPlayer().SetAcquisitionNumber(acquisitionNumList);

            //データ保存
            GameData.GetInstance().Save();
        }
        else if (iButton.name == "ColliderOn" && Application.loadedLevelName == "Title")
        {
            var player = GameObject.Find("Player");
            // Acts only in the Title scene and needs an active object named Player with a
            // BoxCollider.
            player.GetComponent<BoxCollider>().GetComponent<Collider>().enabled = true;
        }
        else if (iButton.name == "ColliderOff" && Application.loadedLevelName == "Title")
        {
            var player = GameObject.Find("Player");
            player.GetComponent<BoxCollider>().GetComponent<Collider>().enabled = false;
        }
        else if (iButton.name == "Reload")
        {
            var SerseName = Application.loadedLevelName;
            SceneManager.RequestScene(SerseName, true);
            GameDebug.TerminateDebugMenu();
            return true;
        }
        else if (iButton.name == "Shinkohei")
        {
            //インスタントアイテム取得
            GameCharacter gc = GameObject.Find("Player").GetComponentInChildren<GameCharacter>();
            // GameObject.Find returns only an active object named Player; its GameCharacter may
            // sit on a child.
            gc.SetItemStatus(InstantItem.GetInstantItem(2));
        }
        
        return base.OnButtonPressed(iButton);
    }
    protected override void OnBack()
    {
    }
}
