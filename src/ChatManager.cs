/*
 * Runs a Photon chat client for the game: it connects under the saved user name, joins the
 * configured channels, and publishes and receives lines on one selected channel. Outgoing text is
 * cut to 50 characters, masked by FilterWords and prefixed with a two-digit colour code taken from
 * the player's level. Incoming text is split back into that code and the body. Every line, local
 * or received, ends in SendMessageToChat, which keeps a pool of at most 50 UI rows. A ban count
 * received by private message blocks sending until BanTime counts it down to zero.
 */
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.Chat;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;

public class ChatManager : MonoBehaviour, IChatClientListener
{
    public Main main;

    public FilterWords filterWords;
    public ChatClient chatClient;

    public InputField inputFieldChat;
    public GameObject chatPanel;

    public GameObject textObject;
    public Text latestMessage;
    private int maxMessage = 50;
    List<ChatMessage> messageList = new List<ChatMessage>();

    public string[] channelsToJoinOnConnect;

    public int historyLengthToFetch;

    /// <summary>
    /// Remaining ban; any value above zero blocks sending. It is saved under "banTime" so it
    /// survives restarts.
    /// </summary>
    private int banTime = 0;

    public GameObject channelsList;

    /// <summary>
    /// Outgoing messages go to this channel, and only its incoming messages are shown; only
    /// ShowChannel changes it, once the client holds that channel.
    /// </summary>
    private string selectedChannelName = "ch.1";

    /// <summary>
    /// Indexed by colour code: 0 to 2 for player levels, 4 for unknown received codes and 5 for
    /// system lines, so it needs at least six entries.
    /// </summary>
    public Color[] textColor;

    public bool showState = true;
    public string UserName { get; set; }

    public Text channelNameText;

    public GameObject chatWindow;

    private void Start()
    {
        filterWords.FilteringWordsIni();
        Connect();
    }

    public bool CheckingSpecialText(string txt)
    {
        // Matches any character that is not an ASCII letter, digit or precomposed Hangul syllable,
        // so a single space or symbol makes the result true.
        Regex rx = new Regex(@"[^0-9a-zA-Z가-힣]");
        return rx.IsMatch(txt);
    }

    public void Load()
    {
        banTime = ObscuredPrefs.GetInt("banTime", 0);
        string loadChannel = ObscuredPrefs.GetString("selectChannel", "ch.1");
        SelectChannel(loadChannel);
    }

    public void Connect()
    {
        // A client is built only when none exists; OnApplicationPause clears the field to force a
        // fresh one.
        if (this.chatClient == null)
        {
            UserName = ObscuredPrefs.GetString("userName", "Guest");
            this.chatClient = new ChatClient(this);
            this.chatClient.Connect(ChatSettings.Instance.AppId, "1.0", new AuthenticationValues(UserName));
        } // else ignore.
    }
    public void OnApplicationQuit()
    {
        if (this.chatClient != null)
        {
            this.chatClient.Disconnect();
        }
    }

    private void OnApplicationPause(bool pause)
    {
        // in case the app is in background and out device has network, the chat should reconnect or you will lose the connection

        if (pause)
        {
            // The client is dropped as well as disconnected so that Connect, which skips an
            // existing client, builds a new one on resume.
            chatClient.Disconnect();
            chatClient = null;
        }
        else
        {
            // UserName is set only inside Connect, so a resume before the first connection does
            // not connect here.
            if (UserName != null)
            {
                Connect();
            }
        }
    }

    private void Update()
    {
        if (this.chatClient != null)
        {
            this.chatClient.Service(); // make sure to call this regularly! it limits effort internally, so calling often is ok!
        }
    }

    public void DebugReturn(DebugLevel level, string message)
    {
        if (level == DebugLevel.ERROR)
        {
            Debug.LogError(message);
        }
        else if (level == DebugLevel.WARNING)
        {
            Debug.LogWarning(message);
        }
        else
        {
            Debug.Log(message);
        }
    }


    public void OnEnterSend()
    {
        // Sends only if Enter is held while the handler runs, so ending the edit another way
        // leaves the text in the field.
        if (Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter))
        {
            SendChatMessage(inputFieldChat.text);
            inputFieldChat.text = string.Empty;
        }
    }

    public void OnClickSend()
    {
        if (inputFieldChat != null)
        {
            SendChatMessage(this.inputFieldChat.text);

            inputFieldChat.text = string.Empty;
        }
    }

    /// <summary>
    /// Level up to 40 gives 0, 41 to 80 gives 1 and above 80 gives 2; for example, level 55 gives
    /// 1.
    /// </summary>
    int ReturnTextColorCode()
    {
        int userLv = main.UserLv;
        int colorCode = 0;
        if (userLv <= 40)
        {
            colorCode = 0;
        }
        else if (40 < userLv && userLv <= 80)
        {
            colorCode = 1;
        }
        else
        {
            colorCode = 2;
        }

        return colorCode;
    }

    private void SendChatMessage(string inputLine)
    {
        if (banTime <= 0)
        {
            int color = ReturnTextColorCode();
            if (inputLine.Length > 50)
            {
                inputLine = inputLine.Substring(0, 50);
            }
            inputLine = filterWords.ChangeWords(inputLine);
            // Masks are never empty, so only an empty input reaches this return, and empty lines
            // are not published.
            if (string.IsNullOrEmpty(inputLine))
            {
                return;
            }
            // At level 55, typing hi publishes "01hi".
            inputLine = "0" + color.ToString() + inputLine;

            this.chatClient.PublishMessage(this.selectedChannelName, inputLine);
        }
        else
        {
            string banString = Calculator.calculator.TimeTextIncludeHour(banTime);

            banString = banString + "동안 채팅 하실 수 없습니다";

            SendMessageToChat(banString, "System", 5);
        }
    }

    public void OnConnected()
    {
        if (this.channelsToJoinOnConnect != null && this.channelsToJoinOnConnect.Length > 0)
        {
            this.chatClient.Subscribe(this.channelsToJoinOnConnect, this.historyLengthToFetch);
        }

        this.chatClient.SetOnlineStatus(ChatUserStatus.Online); // You can set your online state (without a mesage).
    }

    public void OnDisconnected()
    {
    }

    public void OnSubscribed(string[] channels, bool[] results)
    {
        ShowChannel(channels[0]);

    }

    public void OnUnsubscribed(string[] channels)
    {
    }

    public void OnChatStateChange(ChatState state)
    {
    }


    public void OnGetMessages(string channelName, string[] senders, object[] messages)
    {
        if (channelName.Equals(this.selectedChannelName))
        {
            for (int i = 0; i < senders.Length; i++)
            {
                string message = messages[i].ToString();
                // Reads back the two-digit prefix, so "01hi" yields code 1 and the body "hi".
                int messageColor = int.Parse(message.Substring(0, 2));
                message = message.Substring(2);

                // Codes 5 and up include the system code, so they are shown with colour 4 and a
                // received line cannot look like a system notice.
                if (messageColor < 5)
                {
                    SendMessageToChat(message, senders[i], messageColor);
                }
                else
                {
                    SendMessageToChat(message, senders[i], 4);
                }
            }
        }
    }

    public void OnPrivateMessage(string sender, object message, string channelName)
    {
        // A ban is taken only from the operators' names, which SaveLoad.SetUserName keeps from
        // players.
        if (sender != "루리" && sender != "곰이" && sender != "팡이" && sender != "곰이팡이")
        {
            return;
        }
        string loadMessage = message.ToString();
        // The body is the new ban count; it replaces any earlier count rather than adding to it.
        banTime = int.Parse(loadMessage);

        ObscuredPrefs.SetInt("banTime", banTime);
    }

    public void OnStatusUpdate(string user, int status, bool gotMessage, object message)
    {
    }

    public void ShowChannel(string channelName)
    {
        if (string.IsNullOrEmpty(channelName))
        {
            return;
        }

        ChatChannel channel = null;
        // Only subscribed channels are found, so an unknown name leaves the selection unchanged.
        bool found = this.chatClient.TryGetChannel(channelName, out channel);
        if (!found)
        {
            return;
        }

        this.selectedChannelName = channelName;
    }

    public void SelectChannel(string channel)
    {
        ObscuredPrefs.SetString("selectChannel", channel);

        ShowChannel(channel);

        channelsList.SetActive(false);
        // Names other than ch.1 to ch.3 get no notice and leave the label as it was.
        switch (channel)
        {
            case "ch.1":
                SendMessageToChat("채널1에 입장하였습니다.", "System", 5);
                channelNameText.text = "채널1";
                break;
            case "ch.2":
                SendMessageToChat("채널2에 입장하였습니다.", "System", 5);
                channelNameText.text = "채널2";
                break;
            case "ch.3":
                SendMessageToChat("채널3에 입장하였습니다.", "System", 5);
                channelNameText.text = "채널3";
                break;
        }
    }

    public void SendMessageToChat(string text, string name, int colorCode)
    {
        ChatMessage chatMessage;

        // When the pool is full, the oldest row is taken off the front and added back at the end
        // with the new text, so the list stays oldest-first.
        if (messageList.Count >= maxMessage)
        {
            chatMessage = messageList[0];
            messageList.Remove(chatMessage);
        }
        else
        {
            chatMessage = new ChatMessage();
            var go = Instantiate(textObject, chatPanel.transform);
            chatMessage.textObject = go.GetComponent<TextTest>().text;
            chatMessage.nameText = go.GetComponent<TextTest>().name;
        }

        chatMessage.textObject.text = text;
        chatMessage.nameText.text = name;
        latestMessage.text = text;

        // Moves the row to the bottom of the panel so that a reused row shows as the newest.
        chatMessage.textObject.transform.SetAsLastSibling();


        chatMessage.textObject.color = textColor[colorCode];
        latestMessage.color = textColor[colorCode];
        messageList.Add(chatMessage);
    }

    public void ShowChannels()
    {
        channelsList.SetActive(true);
    }

    public void BanTime()
    {
        // Each call takes off one and saves, so the rate at which the caller runs this sets how
        // long a ban lasts.
        if (banTime > 0)
        {
            banTime = banTime - 1;
            ObscuredPrefs.SetInt("banTime", banTime);
        }
    }

    public void OpenChatWindow()
    {
        chatWindow.SetActive(true);
    }
}
