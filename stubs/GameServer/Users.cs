// Stand-in for the game's server, users part: sign-in and the push device of a user.
using System;
using System.Collections.Generic;

public partial class GameServer
{
    /// <summary>A player account. Snapshot is the user's last saved game data ("" until something saves it).</summary>
    public sealed class User
    {
        internal int Id;
        public string FacebookId = "";
        public string Name = "";
        public string PushId = "";
        public string DeviceId = "";
        public string APIKey = "";
        public string Snapshot = "";
        internal string Email = "";
        internal string Password = "";
        // the crew the user belongs to, 0 for none
        public int CrewId;
    }

    private readonly List<User> users = new List<User>();
    private int nextUserId = 1;

    private void RegisterUsers()
    {
        routes["signin"] = SignIn;
        routes["updateuserdevice"] = UpdateUserDevice;
        routes["register"] = Register;
        routes["login"] = LogIn;
        routes["savedata"] = SaveData;
    }

    /// <summary>The user with this id, or null.</summary>
    public User UserById(int id)
    {
        lock (stateLock)
        {
            return users.Find(user => user.Id == id);
        }
    }

    /// <summary>The user this API key belongs to, or null (also for an empty key).</summary>
    private User UserByAPIKey(string apiKey)
    {
        if (string.IsNullOrEmpty(apiKey))
        {
            return null;
        }
        lock (stateLock)
        {
            return users.Find(user => user.APIKey == apiKey);
        }
    }

    private User UserByFacebookId(string facebookId)
    {
        return users.Find(user => user.FacebookId == facebookId);
    }

    /// <summary>A Facebook id that names an account: the client sends "" or "0" for none.</summary>
    private static bool IsFacebookId(string facebookId)
    {
        return !string.IsNullOrEmpty(facebookId) && facebookId != "0";
    }

    private static string Parameter(Dictionary<string, string> parameters, string name)
    {
        string value;
        return parameters.TryGetValue(name, out value) ? value : null;
    }

    /// <summary>
    /// signin?userId=&facebookId=&name=&gender=&facebookThumbnail=&androidPushId=
    /// No userId (or "0"): the user with that Facebook id, else a new user. A userId: that user.
    /// The name, Facebook id and push id sent are stored on the user; an empty one keeps what is stored.
    /// </summary>
    private Reply SignIn(Dictionary<string, string> parameters)
    {
        string userId = Parameter(parameters, "userId");
        string facebookId = Parameter(parameters, "facebookId");
        User user;
        if (string.IsNullOrEmpty(userId) || userId == "0")
        {
            user = IsFacebookId(facebookId) ? UserByFacebookId(facebookId) : null;
            if (user == null)
            {
                user = NewUser();
            }
        }
        else
        {
            int id;
            user = int.TryParse(userId, out id) ? UserById(id) : null;
            if (user == null)
            {
                return Reply.Error(404, "unknown user");
            }
        }

        // A guest's "0" or empty Facebook id does not unlink an account signed in with Facebook before.
        if (IsFacebookId(facebookId))
        {
            user.FacebookId = facebookId;
        }
        string name = Parameter(parameters, "name");
        if (!string.IsNullOrEmpty(name))
        {
            user.Name = name;
        }
        return SignedIn(user, parameters);
    }

    /// <summary>register?name=&email=&password=&androidPushId= : a new user with an own account.</summary>
    private Reply Register(Dictionary<string, string> parameters)
    {
        string email = Parameter(parameters, "email");
        string password = Parameter(parameters, "password");
        if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password))
        {
            return Reply.Error(400, "email and password needed");
        }
        if (users.Exists(other => other.Email == email))
        {
            return Reply.Error(409, "email already registered");
        }
        User user = NewUser();
        user.Email = email;
        user.Password = password;
        user.Name = Parameter(parameters, "name") ?? "";
        return SignedIn(user, parameters);
    }

    /// <summary>
    /// login?name=&email=&password=&APIKey=&androidPushId= : the user of that own account, by its
    /// password or by the key of an earlier sign-in (the next start's, which keeps no password).
    /// </summary>
    private Reply LogIn(Dictionary<string, string> parameters)
    {
        string email = Parameter(parameters, "email");
        User user = string.IsNullOrEmpty(email) ? null : users.Find(other => other.Email == email);
        if (user == null || (user.Password != Parameter(parameters, "password") && user.APIKey != Parameter(parameters, "APIKey")))
        {
            return Reply.Error(403, "wrong email or password");
        }
        return SignedIn(user, parameters);
    }

    private User NewUser()
    {
        User user = new User();
        user.Id = nextUserId++;
        user.APIKey = Guid.NewGuid().ToString("N");
        users.Add(user);
        return user;
    }

    /// <summary>The reply to every sign-in: who the user is, the key for later requests, and the saved game.</summary>
    private Reply SignedIn(User user, Dictionary<string, string> parameters)
    {
        string pushId = Parameter(parameters, "androidPushId");
        if (pushId != null)
        {
            user.PushId = pushId;
        }

        Dictionary<string, object> reply = new Dictionary<string, object>();
        reply["userId"] = user.Id;
        reply["APIKey"] = user.APIKey;
        reply["isDataAvailable"] = string.IsNullOrEmpty(user.Snapshot) ? 0 : 1;
        reply["userDetails"] = user.Snapshot ?? "";
        return Reply.Ok(reply);
    }

    /// <summary>savedata?APIKey=&data= : keeps the user's last saved game, handed back at sign-in.</summary>
    private Reply SaveData(Dictionary<string, string> parameters)
    {
        User user = UserByAPIKey(Parameter(parameters, "APIKey"));
        if (user == null)
        {
            return Reply.Error(403, "invalid APIKey");
        }
        user.Snapshot = Parameter(parameters, "data") ?? "";
        return Reply.Empty;
    }

    /// <summary>updateuserdevice?APIKey=&deviceId= : stores the push device id of the key's user.</summary>
    private Reply UpdateUserDevice(Dictionary<string, string> parameters)
    {
        User user = UserByAPIKey(Parameter(parameters, "APIKey"));
        if (user == null)
        {
            return Reply.Error(403, "invalid APIKey");
        }
        user.DeviceId = Parameter(parameters, "deviceId") ?? "";
        return Reply.Empty;
    }
}
