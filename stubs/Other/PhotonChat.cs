// Stand-in for Photon Chat (a game's chat server, not rebuilt): an in-process server. Connect,
// Subscribe and PublishMessage are answered through the listener when the client's Service runs,
// and a published line comes back to every subscriber of the channel.
using System.Collections.Generic;

/// <summary>The chat settings asset, in the global namespace as Photon Chat ships it.</summary>
public class ChatSettings
{
    public static ChatSettings Instance = new ChatSettings();
    public string AppId;
}

namespace ExitGames.Client.Photon
{
    public enum DebugLevel : byte
    {
        ERROR = 1,
        WARNING = 2
    }
}

namespace ExitGames.Client.Photon.Chat
{
    using System;
    using ExitGames.Client.Photon;

    public enum ChatState
    {
        Uninitialized,
        ConnectedToFrontEnd = 7,
        Disconnected = 10
    }

    public static class ChatUserStatus
    {
        public const int Online = 2;
    }

    public class AuthenticationValues
    {
        public string UserId;

        public AuthenticationValues(string userId)
        {
            UserId = userId;
        }
    }

    public class ChatChannel
    {
        public readonly List<object> Messages = new List<object>();
    }

    public interface IChatClientListener
    {
        void DebugReturn(DebugLevel level, string message);
        void OnDisconnected();
        void OnConnected();
        void OnChatStateChange(ChatState state);
        void OnGetMessages(string channelName, string[] senders, object[] messages);
        void OnPrivateMessage(string sender, object message, string channelName);
        void OnSubscribed(string[] channels, bool[] results);
        void OnUnsubscribed(string[] channels);
        void OnStatusUpdate(string user, int status, bool gotMessage, object message);
    }

    public class ChatClient
    {
        static readonly List<ChatClient> server = new List<ChatClient>();
        readonly IChatClientListener listener;
        readonly Queue<Action> pending = new Queue<Action>();
        readonly Dictionary<string, ChatChannel> channels = new Dictionary<string, ChatChannel>();
        internal string UserId;
        public ChatState State = ChatState.Uninitialized;

        public ChatClient(IChatClientListener listener)
        {
            this.listener = listener;
        }

        internal static void ResetServer()
        {
            server.Clear();
        }

        public bool Connect(string appId, string appVersion, AuthenticationValues authValues)
        {
            if (string.IsNullOrEmpty(appId))
            {
                pending.Enqueue(() => listener.DebugReturn(DebugLevel.ERROR, "Connect failed: no AppId."));
                return false;
            }
            UserId = authValues.UserId;
            server.Add(this);
            pending.Enqueue(() =>
            {
                State = ChatState.ConnectedToFrontEnd;
                listener.OnChatStateChange(State);
                listener.OnConnected();
            });
            return true;
        }

        public void Service()
        {
            while (pending.Count > 0)
                pending.Dequeue()();
        }

        public void Disconnect()
        {
            server.Remove(this);
            channels.Clear();
            State = ChatState.Disconnected;
            pending.Enqueue(listener.OnDisconnected);
        }

        public bool Subscribe(string[] channelNames, int messagesFromHistory)
        {
            foreach (var name in channelNames)
                channels[name] = new ChatChannel();
            // Every channel is reported as subscribed. messagesFromHistory is ignored and each
            // channel starts empty, whereas the Photon server can send recent messages.
            var results = Array.ConvertAll(channelNames, n => true);
            pending.Enqueue(() => listener.OnSubscribed(channelNames, results));
            return true;
        }

        public bool PublishMessage(string channelName, object message)
        {
            if (!channels.ContainsKey(channelName))
                return false;
            foreach (var client in server)
                if (client.channels.TryGetValue(channelName, out var channel))
                {
                    channel.Messages.Add(message);
                    string sender = UserId;
                    client.pending.Enqueue(() => client.listener.OnGetMessages(channelName, new[] { sender }, new[] { message }));
                }
            return true;
        }

        public bool SetOnlineStatus(int status)
        {
            // The status value is ignored and no OnStatusUpdate reaches other users; Photon Chat
            // sends the status to the server, which passes it on to the user's friends.
            return server.Contains(this);
        }

        public bool TryGetChannel(string channelName, out ChatChannel channel)
        {
            return channels.TryGetValue(channelName, out channel);
        }
    }
}
