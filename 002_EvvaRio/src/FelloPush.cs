/*
 * Wraps an Android Java push-notification bridge and schedules local reminder notifications. Start
 * creates the bridge. Every wrapper method checks that the bridge is not null, so calls made
 * before Start do nothing or return defaults. SetLocalPush runs on pause, resume, quit and
 * destroy. It schedules or cancels the reminders under fixed labels, based on the player's
 * notification flag. Dates are sent as whole seconds since the Unix epoch, and message data comes
 * back as JSON that LitJson maps into Message objects. The iOS-only calls just log that Android
 * lacks them.
 */
using LitJson;
using UnityEngine;
using System;

public class FelloPush : MonoBehaviour {
    private AndroidJavaObject felloBridge;
    /// <summary>
    /// Day counts are added with AddDays. The defaults of 2, 1 and 4 schedule the three reminders
    /// 2, 1 and 4 days after the time SetLocalPush runs.
    /// </summary>
    public int intervalDay_01 = 2;
    public string pushSentence_01 = "＿／(*・ω・)ノシ 今日もジャンプしよう！";
    public int intervalDay_02 = 1;
    public string pushSentence_02 = "＿／(*・ω・)ノ 会いにきてほしいんだよー";
    public int intervalDay_03 = 4;
    public string pushSentence_03 = "＿／(*・ω・)ノ 久しぶりにジャンプしてみない？";
    /// <summary>
    /// giftInterval is used as minutes and giftIntervalHour as hours. With the defaults, the two
    /// gift notices come 2 minutes and 6 hours after SetLocalPush runs.
    /// </summary>
    public int giftInterval = 2;
    public int giftIntervalHour = 6;
    public string giftText = "＿／(*・ω・)ノ プレゼントが届いてるよ";
    /// <summary>
    /// 初期化
    /// 
    /// FelloPushBridgeUnityPluginを初期化してクラスの変数にする。
    /// </summary>
    void Start() {
        // Creates the Java bridge from its fully qualified class name, and init must be called on
        // it before any other call.
        felloBridge = new AndroidJavaObject("com.unicon_ltd.konect.sdk.bridge.FelloPushBridgeUnityPlugin");
        felloBridge.Call("init");
        
    }

    /// <summary>
    /// バックグラウンドでの動作
    /// </summary>
    /// <param name="pause">バックグラウンドかフォアグラウンドかのフラグ</param>
    void OnApplicationPause(bool pause) {

        // Unity calls this with true when the app goes to the background and with false when it
        // comes back. focus is sent only on return, while the reminders are rescheduled both
        // times.
        if (!pause && felloBridge != null) {
            felloBridge.Call("focus");
        }

        SetLocalPush();

    }

    void OnApplicationQuit() {
        SetLocalPush();
    }

    /// <summary>
    /// 破棄する
    /// </summary>
    void OnDestroy() {

        // The notifications are scheduled before the bridge is disposed.
        SetLocalPush();

        if (felloBridge != null) {
            felloBridge.Call("dispose");
        }

    }
    
    /// <summary>
    /// ローカルプッシュをスケジュールに登録する
    /// </summary>
    /// <param name="text">通知本文</param>
    /// <param name="date">通知を表示する年月日+時刻(世界標準時刻)</param>
    /// <param name="label">通知のラベル</param>
    public void ScheduleLocalNotification(string text, System.DateTime date, string label) {
        
        //世界標準時刻(GMT 0:00)に変換する
        date = date.ToUniversalTime();
        
        // The epoch is built with an unspecified DateTimeKind. Subtracting DateTimes ignores the
        // kind, so the UTC value converted above gives UTC seconds.
        System.DateTime UnixEpoch = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        TimeSpan span = (date - UnixEpoch);
        // The long cast truncates, so a span of 90.7 seconds is sent as 90.
        long timestamp = (long)span.TotalSeconds;

        if (felloBridge != null) {
            felloBridge.Call("scheduleLocalNotification", text, timestamp, label);
        }

    }


    /// <summary>
    /// ローカルプッシュをスケジュールから削除する
    /// </summary>
    /// <param name="label">通知のラベル</param>
    public void CancelLocalNotification(string label) {
        if (felloBridge != null) felloBridge.Call("cancelLocalNotification", label);
    }

    /// <summary>
    /// プッシュ通知を受信するかどうかを設定する
    /// </summary>
    /// <param name="enabled">プッシュ通知を受信するかどうか</param>
    public void SetNotificationsEnabled(bool enabled) {
        if (felloBridge != null) felloBridge.Call("setNotificationsEnabled", enabled);
    }

    /// <summary>
    /// プッシュ通知を受信するかどうかを取得する
    /// </summary>
    /// <returns>プッシュ通知を受信するかどうか</returns>
    public bool IsNotificationsEnabled() {
        // With no bridge, this reports notifications as disabled.
        if (felloBridge != null) return felloBridge.Call<bool>("isNotificationsEnabled");
        else return false;
    }


    /// <summary>
    /// プッシュ通知の送信対象デバイスを絞込むためのタグを設定（文字列）
    /// </summary>
    /// <param name="name">タグ名</param>
    /// <param name="value">値</param>
    public void SetTag(string name, string value) {
        if (felloBridge != null) felloBridge.Call("setTag", name, value);
    }

        /// <summary>
    /// プッシュ通知の送信対象デバイスを絞込むためのタグを設定（整数）
    /// </summary>
    /// <param name="name">タグ名</param>
    /// <param name="value">値</param>
    public void SetTag(string name, int value) {
        if (felloBridge != null) felloBridge.Call("setTag", name, value);
    }

    /// <summary>
    /// プッシュ通知の送信対象デバイスを絞込むためのタグを設定（日付）
    /// </summary>
    /// <param name="name">タグ名</param>
    /// <param name="value">値</param>
    public void SetTag(string name, System.DateTime value) {

        if (felloBridge != null) {

            //世界標準時刻(GMT 0:00)に変換する
            value = value.ToUniversalTime();

            // Converts the date the same way as ScheduleLocalNotification: UTC first, then whole
            // seconds since the epoch.
            System.DateTime UnixEpoch = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            TimeSpan span = (value - UnixEpoch);
            long timestamp = (long)span.TotalSeconds;

            felloBridge.Call("setTag", name, timestamp);
        }
    }

    /// <summary>
    /// 登録されているデバイストークンを取得する
    /// 
    /// ウェブアプリケーションでプッシュ通知を送信する場合に、送信対象デバイスを指定するために使用する。
    /// </summary>
    /// <returns>デバイストークン、取得できなかった場合は空文字</returns>
    public String GetDeviceToken() {
        if (felloBridge != null) return felloBridge.Call<String>("getRegistrationId");
        else return String.Empty;
    }

    /// <summary>
    /// プッシュ通知経由でアプリケーションが起動された端末上で、iOS標準の開くURLの確認ダイアログを表示するか指定する
    /// 
    /// 管理ページからプッシュ通知を送信する場合はこの設定を利用することができないが、
    /// 通知で開くURLをリンク先を意識するリンクになるか、直接ブラウザが開くようになるか指定することが可能
    /// </summary>
    /// <param name="openLinkInBrowser">開くURLをブラウザで開くならtrue、開くURLの確認後にブラウザで開くならfalse</param>
    public void OpenLinkInBrowser(bool openLinkInBrowser) {
        if (felloBridge != null) felloBridge.Call("openLinkInBrowser", openLinkInBrowser);
    }

    /// <summary>
    /// メッセージセンターを利用するかどうかを設定する（iOSのみ）
    /// </summary>
    /// <param name="enabled">メッセージセンターを利用するならtrue</param>
    public void SetMessageCenterEnabled(bool enabled) {
        Debug.Log("SetMessageCenterEnabled is not supported in Android.");
    }

    /// <summary>
    /// メッセージを取得する（iOSのみ）
    /// </summary>
    /// <param name="messageId">メッセージID</param>
    /// <returns>メッセージ</returns>
    public Message GetMessage(string messageId) {
        
        string result = string.Empty;

        if (felloBridge != null) {
            result = felloBridge.Call<String>("getMessage", messageId);
        }
        
        // Parses whatever string the bridge returned into a Message. With no bridge, the empty
        // string is what gets parsed.
        Message message = JsonMapper.ToObject<Message>(result);
        
        return message;
    }

    /// <summary>
    /// 動作中端末内に保存されているメッセージリストを取得する（iOSのみ）
    /// </summary>
    /// <returns>メッセージリスト</returns>
    public System.Collections.Generic.IList<Message> GetStoredMessages() {

        string result = string.Empty;

        if (felloBridge != null) {
            result = felloBridge.Call<String>("getStoredMessages");
        }


        // The JSON's top-level "messages" array fills Messages.messages.
        Messages messages = JsonMapper.ToObject<Messages>(result);

        // No stored messages give an empty list.
        if (messages == null) return new System.Collections.Generic.List<Message>();
        return messages.messages;
    }


    /// <summary>
    /// 動作中端末内に保存されている最近のメッセージリストを更新する（iOSのみ)
    /// 
    /// メソッドを実行すると、最新のメッセージ一覧を自動的に取得し端末内に保存する
    /// </summary>
    public void UpdateMessages() {
        if (felloBridge != null) felloBridge.Call("updateMessages");
    }

        /// <summary>
    /// 動作中端末内に保存されている未読メッセージの件数を取得する（iOSのみ）
    /// </summary>
    /// <returns>未読メッセージ件数</returns>
    public int GetUnreadMessageCount() {
        
        int count = 0;
        if (felloBridge != null) {
            count = felloBridge.Call<int>("getUnreadMessageCount");
        }
        
        return count;
    }

    /// <summary>
    /// 指定したメッセージを既読状態にする（iOSのみ）
    /// 
    /// 引数にはメッセージIDのリスト（ List<string> ）を指定する。
    /// この時、指定しなかったメッセージは変化しない。
    /// </summary>
    /// <param name="messageIds">メッセージIDのリスト（ List<string> ）</param>
    public void MarkMessagesRead(System.Collections.Generic.List<string> messageIds) {
            
        //Messageリストを{あらかじめメッセージIDが与えられている状態のJSON文字列}に仕立てる
        //{ "messageIds" : [ "messageId1", "messageId2" ] }
        string messageIdsJsonString = "[";
        // A separator is added before every ID except the first, because the string is still just
        // "[" until then. The string sent is a bare JSON array: IDs a and b give ["a", "b"].
        foreach(String messageId in messageIds) {
            if (!messageIdsJsonString.Equals("[")) messageIdsJsonString += ", ";
            messageIdsJsonString += "\"" + messageId + "\"";
        }
        messageIdsJsonString += "]";

        if (felloBridge != null) {
            felloBridge.Call("markMessagesRead", messageIdsJsonString);
        }
    }

    /// <summary>
    /// プッシュ通知を受領した時、自動でバッジを更新するかを設定する（iOSのみ）
    /// </summary>
    /// <param name="enabled">自動でバッジを更新するならtrue</param>
    public void SetAutoBadgeEnabled(bool enabled) {
        Debug.Log("SetAutoBadgeEnabled is not supported in Android.");
    }

    /// <summary>
    /// プッシュ通知受信登録処理（通知ダイアログ表示）（iOSのみ）
    /// </summary>
    public void RegisterForRemoteNotifications() {
        Debug.Log("RegisterForRemoteNotifications is not supported in Android.");
    }



    /// <summary>
    /// プッシュ通知受信登録状態取得（iOSのみ）
    /// 
    /// 登録すると、通知受信許可ダイアログ表示が一度だけ表示される
    /// この後ユーザが拒否すると、trueを返すが実際には受信平可はできていない
    /// </summary>
    /// <returns>登録済みの場合はtrue、未登録の場合はfalse</returns>
    public bool IsRegisteredForRemoteNotifications() {
        Debug.Log("IsRegisteredForRemoteNotifications is not supported in Android.");
        return false;
    }


    void Update() {
    }

    //モジュールから呼び出されるメソッド群
    public void onReady() {
        // The native side calls these callbacks by method name, so the names must stay unchanged.
        // Each one only logs.
        UnityEngine.Debug.Log("onReady");
    }

    public void onNotification(string param) {
        UnityEngine.Debug.Log("onNotification:" + param);
    }

    public void onLaunchFromNotification(string param) {
        UnityEngine.Debug.Log("onLaunchFromNotification:" + param);
    }

    public void onLaunchFromMessage(string param) {
        UnityEngine.Debug.Log("onLaunchFromNotification:" + param);
    }

    public void onUpdateMessages() {
        UnityEngine.Debug.Log("onUpdateMessages");
    }



    void SetLocalPush()
    {
        // Each date starts from the current UTC time, so every SetLocalPush call schedules
        // relative to the moment it runs.
        DateTime giftDate = DateTime.UtcNow;
        DateTime gift2Date = DateTime.UtcNow;
        DateTime pushDate_01 = DateTime.UtcNow;
        DateTime pushDate_02 = DateTime.UtcNow;
        DateTime pushDate_03 = DateTime.UtcNow;

        // When GetCanPushNotification is true, the day reminders are scheduled, plus the gift
        // notices if the play count is non-zero. Otherwise the same labels are cancelled.
        if (EvvaRio.Player.GetPlayer().GetCanPushNotification() == true)
        {
            if (EvvaRio.Player.GetPlayer().GetPlayCount() != 0)
            {
                //何分後(give)
                int giveMinute = giftInterval - (System.DateTime.UtcNow.Minute - EvvaRio.Player.GetPlayer().GetLastTimeGift().Minute);
                // The gift notices go out under the labels "gift" and "gift2", 2 minutes and 6
                // hours later with the defaults.
                giftDate = giftDate.AddMinutes(giftInterval);
                ScheduleLocalNotification(giftText, giftDate, "gift");
                gift2Date = gift2Date.AddHours(giftIntervalHour);
                ScheduleLocalNotification(giftText, gift2Date, "gift2");
            }
            //何日後
            pushDate_01 = pushDate_01.AddDays(intervalDay_01);
            // The labels "2", "3" and "7" match the ones CancelLocalNotification uses below, so
            // the cancel branch targets these notifications.
            ScheduleLocalNotification(pushSentence_01, pushDate_01, "2");
            pushDate_02 = pushDate_02.AddDays(intervalDay_02);
            ScheduleLocalNotification(pushSentence_02, pushDate_02, "3");
            pushDate_03 = pushDate_03.AddDays(intervalDay_03);
            ScheduleLocalNotification(pushSentence_03, pushDate_03, "7");
        }
        else
        {
            //何分後(give)
            if (EvvaRio.Player.GetPlayer().GetPlayCount() != 0)
            {
                // The gift labels are cancelled only when the play count is non-zero, the same
                // condition under which they are scheduled.
                CancelLocalNotification("gift");
                CancelLocalNotification("gift2");
            }
            //何日後
            CancelLocalNotification("2");
            CancelLocalNotification("3");
            CancelLocalNotification("7");
        }
    }



}
