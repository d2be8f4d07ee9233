// Stand-in for the game's server, battle part: a rival for a raid, and a raid's result (the rival's
// damaged state merged into its saved game, and the raid kept for the battle logs).
using System;
using System.Collections.Generic;

public partial class GameServer
{
    /// <summary>One raid as its result was sent: who raided whom, what was destroyed, the coins earned, when.</summary>
    public sealed class BattleLog
    {
        internal int RaiderId;
        public string RaiderName = "";
        internal int RivalId;
        public string RivalName = "";
        // the destroyed equipment's names, comma-joined as the client keeps them ("Dumbell,Cycle")
        public string Destroyed = "";
        public int Coins;
    }

    private readonly List<BattleLog> battleLogs = new List<BattleLog>();

    /// <summary>Every raid kept so far, oldest first.</summary>
    public BattleLog[] BattleLogs
    {
        get { lock (stateLock) { return battleLogs.ToArray(); } }
    }
    private readonly Random rivalPicker = new Random();

    partial void RegisterBattle()
    {
        routes["randomuser"] = RandomUser;
        routes["battleresult"] = BattleResult;
    }

    /// <summary>
    /// randomuser?APIKey= : a user picked at random among the others who have a saved game, with that
    /// game (userDetails), to be raided.
    /// </summary>
    private Reply RandomUser(Dictionary<string, string> parameters)
    {
        User raider = UserByAPIKey(Parameter(parameters, "APIKey"));
        if (raider == null)
        {
            return Reply.Error(403, "invalid APIKey");
        }
        List<User> rivals = users.FindAll(user => user != raider && !string.IsNullOrEmpty(user.Snapshot));
        if (rivals.Count == 0)
        {
            return Reply.Error(404, "no rival");
        }
        User rival = rivals[rivalPicker.Next(rivals.Count)];
        Dictionary<string, object> reply = new Dictionary<string, object>();
        reply["userId"] = rival.Id;
        reply["name"] = rival.Name;
        reply["userDetails"] = rival.Snapshot;
        return Reply.Ok(reply);
    }

    /// <summary>
    /// battleresult?APIKey=&opponentId=&opponentConfig=&coins=&log= : the end of a raid. opponentConfig is a
    /// JSON object of the rival's values after the raid; each replaces the same value among the "values" of
    /// the rival's saved game. The raid is kept for the battle logs.
    /// </summary>
    private Reply BattleResult(Dictionary<string, string> parameters)
    {
        User raider = UserByAPIKey(Parameter(parameters, "APIKey"));
        if (raider == null)
        {
            return Reply.Error(403, "invalid APIKey");
        }
        int rivalId;
        User rival = int.TryParse(Parameter(parameters, "opponentId"), out rivalId) ? UserById(rivalId) : null;
        if (rival == null || string.IsNullOrEmpty(rival.Snapshot))
        {
            return Reply.Error(404, "unknown opponent");
        }
        Dictionary<string, object> config = MiniJSON.Json.Deserialize(Parameter(parameters, "opponentConfig") ?? "") as Dictionary<string, object>;
        int coins;
        if (config == null || !int.TryParse(Parameter(parameters, "coins"), out coins))
        {
            return Reply.Error(400, "opponentConfig and coins needed");
        }

        Dictionary<string, object> snapshot = (Dictionary<string, object>)MiniJSON.Json.Deserialize(rival.Snapshot);
        Dictionary<string, object> values = (Dictionary<string, object>)snapshot["values"];
        foreach (KeyValuePair<string, object> value in config)
        {
            values[value.Key] = value.Value;
        }
        rival.Snapshot = MiniJSON.Json.Serialize(snapshot);

        BattleLog log = new BattleLog();
        log.RaiderId = raider.Id;
        log.RaiderName = raider.Name;
        log.RivalId = rival.Id;
        log.RivalName = rival.Name;
        log.Destroyed = Parameter(parameters, "log") ?? "";
        log.Coins = coins;
        battleLogs.Add(log);

        return Reply.Empty;
    }
}
