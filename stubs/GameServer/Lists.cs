// Stand-in for the game's server, lists part: the inbox (a crew member's message to the rest of the
// crew), a player's battle log (the raids kept by the battle part), and the leaderboards of players
// and crews.
using System;
using System.Collections.Generic;

public partial class GameServer
{
    /// <summary>A message in a user's inbox: who sent it and its text.</summary>
    private sealed class InboxMessage
    {
        public int RecipientId;
        public string SenderName = "";
        public string Text = "";
    }

    // In the order sent.
    private readonly List<InboxMessage> inboxMessages = new List<InboxMessage>();

    partial void RegisterLists()
    {
        routes["sendinboxmessage"] = SendInboxMessage;
        routes["inbox"] = Inbox;
        routes["battlelog"] = BattleLogOf;
        routes["topplayers"] = TopPlayers;
        routes["topcrews"] = TopCrews;
    }

    /// <summary>
    /// sendinboxmessage?APIKey=&message= : the text goes to the inbox of every other member of the key's
    /// user's crew (the users with that CrewId).
    /// </summary>
    private Reply SendInboxMessage(Dictionary<string, string> parameters)
    {
        User sender = UserByAPIKey(Parameter(parameters, "APIKey"));
        if (sender == null)
        {
            return Reply.Error(403, "invalid APIKey");
        }
        if (sender.CrewId == 0)
        {
            return Reply.Error(409, "not in a crew");
        }
        foreach (User member in users.FindAll(user => user.CrewId == sender.CrewId && user != sender))
        {
            InboxMessage message = new InboxMessage();
            message.RecipientId = member.Id;
            message.SenderName = sender.Name;
            message.Text = Parameter(parameters, "message") ?? "";
            inboxMessages.Add(message);
        }
        return Reply.Empty;
    }

    /// <summary>inbox?APIKey= : the key's user's messages, in the order sent.</summary>
    private Reply Inbox(Dictionary<string, string> parameters)
    {
        User user = UserByAPIKey(Parameter(parameters, "APIKey"));
        if (user == null)
        {
            return Reply.Error(403, "invalid APIKey");
        }
        List<object> messages = new List<object>();
        foreach (InboxMessage message in inboxMessages.FindAll(sent => sent.RecipientId == user.Id))
        {
            Dictionary<string, object> entry = new Dictionary<string, object>();
            entry["name"] = message.SenderName;
            entry["message"] = message.Text;
            messages.Add(entry);
        }
        Dictionary<string, object> reply = new Dictionary<string, object>();
        reply["messages"] = messages;
        return Reply.Ok(reply);
    }

    /// <summary>battlelog?APIKey= : the raids the key's user made or suffered, in the order made.</summary>
    private Reply BattleLogOf(Dictionary<string, string> parameters)
    {
        User user = UserByAPIKey(Parameter(parameters, "APIKey"));
        if (user == null)
        {
            return Reply.Error(403, "invalid APIKey");
        }
        List<object> logs = new List<object>();
        foreach (BattleLog log in battleLogs.FindAll(raid => raid.RaiderId == user.Id || raid.RivalId == user.Id))
        {
            Dictionary<string, object> entry = new Dictionary<string, object>();
            entry["raiderId"] = log.RaiderId;
            entry["raiderName"] = log.RaiderName;
            entry["rivalName"] = log.RivalName;
            entry["destroyed"] = log.Destroyed;
            entry["coins"] = log.Coins;
            logs.Add(entry);
        }
        Dictionary<string, object> reply = new Dictionary<string, object>();
        reply["logs"] = logs;
        return Reply.Ok(reply);
    }

    /// <summary>A saved value of the user's game ("values" of the snapshot), 0 when absent.</summary>
    private static int SavedValue(User user, string name)
    {
        Dictionary<string, object> snapshot = MiniJSON.Json.Deserialize(user.Snapshot) as Dictionary<string, object>;
        Dictionary<string, object> values = snapshot == null ? null : snapshot["values"] as Dictionary<string, object>;
        return values != null && values.ContainsKey(name) ? Convert.ToInt32(values[name]) : 0;
    }

    /// <summary>
    /// topplayers : the users with a saved game, the highest PlayerLevel first, then the higher
    /// PlayerXP, then the earlier sign-up.
    /// </summary>
    private Reply TopPlayers(Dictionary<string, string> parameters)
    {
        List<User> ranked = users.FindAll(user => !string.IsNullOrEmpty(user.Snapshot));
        ranked.Sort((a, b) =>
        {
            int order = SavedValue(b, "PlayerLevel").CompareTo(SavedValue(a, "PlayerLevel"));
            if (order == 0)
            {
                order = SavedValue(b, "PlayerXP").CompareTo(SavedValue(a, "PlayerXP"));
            }
            return order != 0 ? order : a.Id.CompareTo(b.Id);
        });
        List<object> players = new List<object>();
        foreach (User user in ranked)
        {
            Dictionary<string, object> entry = new Dictionary<string, object>();
            entry["userId"] = user.Id;
            entry["name"] = user.Name;
            entry["crewId"] = user.CrewId;
            entry["level"] = SavedValue(user, "PlayerLevel");
            players.Add(entry);
        }
        Dictionary<string, object> reply = new Dictionary<string, object>();
        reply["players"] = players;
        return Reply.Ok(reply);
    }

    /// <summary>topcrews : every crew, the most members first, then the earlier made.</summary>
    private Reply TopCrews(Dictionary<string, string> parameters)
    {
        List<Crew> ranked = new List<Crew>(crews);
        ranked.Sort((a, b) =>
        {
            int order = b.MemberIds.Count.CompareTo(a.MemberIds.Count);
            return order != 0 ? order : a.Id.CompareTo(b.Id);
        });
        List<object> found = new List<object>();
        foreach (Crew crew in ranked)
        {
            Dictionary<string, object> entry = new Dictionary<string, object>();
            entry["crewId"] = crew.Id;
            entry["name"] = crew.Name;
            entry["memberCount"] = crew.MemberIds.Count;
            found.Add(entry);
        }
        Dictionary<string, object> reply = new Dictionary<string, object>();
        reply["crews"] = found;
        return Reply.Ok(reply);
    }
}
