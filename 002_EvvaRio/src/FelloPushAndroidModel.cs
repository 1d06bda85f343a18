/*
 * Plain data classes whose public field names match the JSON keys, so LitJson's JsonMapper can
 * fill them from the bridge's message strings.
 */
using System.Collections.Generic;

using System;

/// <summary>
///Message
/// </summary>
public class Messages {
    public List<Message> messages;

}

public class Message {
    public String message_id;
    public String title;
    public String url;
    public String extra;
    public Int64 delivered_at;
    public int read;
}

public class CallbackParams {
    public String id;
    public String message;
    public String extra;
}
