// Stand-in for the game's server, chat part: the global chat and each crew's chat.
using System.Collections.Generic;

public partial class GameServer
{
    /// <summary>A chat message: its sender, and the crew it was sent to (0 for global chat).</summary>
    private sealed class ChatMessage
    {
        public int UserId;
        public int CrewId;
        public string Text = "";
    }

    private readonly List<ChatMessage> chatMessages = new List<ChatMessage>();

    partial void RegisterChat()
    {
        routes["getchat"] = GetChat;
        routes["sendchat"] = SendChat;
    }

    /// <summary>
    /// getchat?APIKey=&global=1|0 : the global messages, or those of the key's user's crew (none
    /// without a crew), oldest first, each with its sender's id, name and present crew (0 for none).
    /// </summary>
    private Reply GetChat(Dictionary<string, string> parameters)
    {
        User user = UserByAPIKey(Parameter(parameters, "APIKey"));
        if (user == null)
        {
            return Reply.Error(403, "invalid APIKey");
        }
        bool global = Parameter(parameters, "global") == "1";
        int crewId = global ? 0 : user.CrewId;
        List<object> messages = new List<object>();
        if (global || crewId != 0)
        {
            foreach (ChatMessage message in chatMessages)
            {
                if (message.CrewId != crewId)
                {
                    continue;
                }
                User sender = UserById(message.UserId);
                Dictionary<string, object> row = new Dictionary<string, object>();
                row["userId"] = sender.Id;
                row["name"] = sender.Name;
                row["groupId"] = sender.CrewId;
                row["message"] = message.Text;
                messages.Add(row);
            }
        }
        Dictionary<string, object> reply = new Dictionary<string, object>();
        reply["messages"] = messages;
        return Reply.Ok(reply);
    }

    /// <summary>sendchat?APIKey=&global=1|0&message= : a message to the global chat, or to the user's crew.</summary>
    private Reply SendChat(Dictionary<string, string> parameters)
    {
        User user = UserByAPIKey(Parameter(parameters, "APIKey"));
        if (user == null)
        {
            return Reply.Error(403, "invalid APIKey");
        }
        ChatMessage message = new ChatMessage();
        message.UserId = user.Id;
        if (Parameter(parameters, "global") != "1")
        {
            if (user.CrewId == 0)
            {
                return Reply.Error(403, "not in a crew");
            }
            message.CrewId = user.CrewId;
        }
        message.Text = Parameter(parameters, "message") ?? "";
        chatMessages.Add(message);
        return Reply.Empty;
    }
}
