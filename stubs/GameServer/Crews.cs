// Stand-in for the game's server, crews part: making crews, listing and searching them, applying to
// one, the owner's answer, leaving, a crew's details, and a player's crew state. A user's crew is
// User.CrewId (0 for none), kept here.
using System;
using System.Collections.Generic;

public partial class GameServer
{
    /// <summary>A crew: its maker owns it; the members in the order they joined, the owner among them.</summary>
    public sealed class Crew
    {
        internal int Id;
        public string Name = "";
        public string Description = "";
        public int OwnerId;
        public readonly List<int> MemberIds = new List<int>();
    }

    /// <summary>A player's application to a crew, waiting for its owner's answer.</summary>
    private sealed class Application
    {
        public int UserId;
        public int CrewId;
    }

    private readonly List<Crew> crews = new List<Crew>();
    // At most one a player, in the order made.
    private readonly List<Application> applications = new List<Application>();
    private int nextCrewId = 1;

    partial void RegisterCrews()
    {
        routes["createcrew"] = CreateCrew;
        routes["crews"] = ListCrews;
        routes["applytocrew"] = ApplyToCrew;
        routes["acceptapplicant"] = AcceptApplicant;
        routes["rejectapplicant"] = RejectApplicant;
        routes["crew"] = CrewDetails;
        routes["crewstatus"] = CrewStatus;
    }

    /// <summary>The crew with this id, or null.</summary>
    public Crew CrewById(int id)
    {
        lock (stateLock)
        {
            return crews.Find(crew => crew.Id == id);
        }
    }

    private Crew RequestedCrew(Dictionary<string, string> parameters)
    {
        int id;
        return int.TryParse(Parameter(parameters, "crewId"), out id) ? CrewById(id) : null;
    }

    /// <summary>createcrew?APIKey=&name=&description= : a crew made and owned by the key's user, who must be in none.</summary>
    private Reply CreateCrew(Dictionary<string, string> parameters)
    {
        User user = UserByAPIKey(Parameter(parameters, "APIKey"));
        if (user == null)
        {
            return Reply.Error(403, "invalid APIKey");
        }
        string name = Parameter(parameters, "name");
        if (string.IsNullOrEmpty(name))
        {
            return Reply.Error(400, "a crew needs a name");
        }
        if (user.CrewId != 0)
        {
            return Reply.Error(409, "already in a crew");
        }
        Crew crew = new Crew();
        crew.Id = nextCrewId++;
        crew.Name = name;
        crew.Description = Parameter(parameters, "description") ?? "";
        crew.OwnerId = user.Id;
        crew.MemberIds.Add(user.Id);
        crews.Add(crew);
        user.CrewId = crew.Id;
        applications.RemoveAll(application => application.UserId == user.Id);

        return Reply.Empty;
    }

    /// <summary>
    /// crews?APIKey=&name= : the crews whose name holds the text (any case), all of them for none, in
    /// the order made; with the key's user's crew id.
    /// </summary>
    private Reply ListCrews(Dictionary<string, string> parameters)
    {
        User user = UserByAPIKey(Parameter(parameters, "APIKey"));
        if (user == null)
        {
            return Reply.Error(403, "invalid APIKey");
        }
        string name = Parameter(parameters, "name") ?? "";
        List<object> found = new List<object>();
        foreach (Crew crew in crews)
        {
            if (crew.Name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                Dictionary<string, object> entry = new Dictionary<string, object>();
                entry["crewId"] = crew.Id;
                entry["name"] = crew.Name;
                found.Add(entry);
            }
        }
        Dictionary<string, object> reply = new Dictionary<string, object>();
        reply["userCrewId"] = user.CrewId;
        reply["crews"] = found;
        return Reply.Ok(reply);
    }

    /// <summary>applytocrew?APIKey=&crewId= : the key's user, in no crew, applies; it replaces an earlier application.</summary>
    private Reply ApplyToCrew(Dictionary<string, string> parameters)
    {
        User user = UserByAPIKey(Parameter(parameters, "APIKey"));
        if (user == null)
        {
            return Reply.Error(403, "invalid APIKey");
        }
        Crew crew = RequestedCrew(parameters);
        if (crew == null)
        {
            return Reply.Error(404, "unknown crew");
        }
        if (user.CrewId != 0)
        {
            return Reply.Error(409, "already in a crew");
        }
        applications.RemoveAll(application => application.UserId == user.Id);
        Application made = new Application();
        made.UserId = user.Id;
        made.CrewId = crew.Id;
        applications.Add(made);

        return Reply.Empty;
    }

    private Application ApplicationTo(Crew crew, string userId)
    {
        int id;
        if (crew == null || !int.TryParse(userId, out id))
        {
            return null;
        }
        return applications.Find(application => application.UserId == id && application.CrewId == crew.Id);
    }

    /// <summary>acceptapplicant?APIKey=&userId= : the owner takes that user's application to the owner's crew; the user joins.</summary>
    private Reply AcceptApplicant(Dictionary<string, string> parameters)
    {
        User owner = UserByAPIKey(Parameter(parameters, "APIKey"));
        if (owner == null)
        {
            return Reply.Error(403, "invalid APIKey");
        }
        Crew crew = crews.Find(owned => owned.OwnerId == owner.Id);
        if (crew == null)
        {
            return Reply.Error(403, "not a crew owner");
        }
        Application application = ApplicationTo(crew, Parameter(parameters, "userId"));
        if (application == null)
        {
            return Reply.Error(404, "no such application");
        }
        applications.Remove(application);
        User member = UserById(application.UserId);
        member.CrewId = crew.Id;
        crew.MemberIds.Add(member.Id);

        return Reply.Empty;
    }

    /// <summary>
    /// rejectapplicant?APIKey=&userId= : the owner turns that user's application down. With the key's
    /// own user id the user leaves the crew (or withdraws the application): a leaving owner's crew
    /// passes to the member who joined first after, and a crew left empty ends.
    /// </summary>
    private Reply RejectApplicant(Dictionary<string, string> parameters)
    {
        User user = UserByAPIKey(Parameter(parameters, "APIKey"));
        if (user == null)
        {
            return Reply.Error(403, "invalid APIKey");
        }
        string userId = Parameter(parameters, "userId");
        if (userId == user.Id.ToString())
        {
            Crew own = crews.Find(crew => crew.Id == user.CrewId);
            if (own != null)
            {
                own.MemberIds.Remove(user.Id);
                user.CrewId = 0;
                if (own.MemberIds.Count == 0)
                {
                    crews.Remove(own);
                    applications.RemoveAll(application => application.CrewId == own.Id);
                }
                else if (own.OwnerId == user.Id)
                {
                    own.OwnerId = own.MemberIds[0];
                }
                return Reply.Empty;
            }
            if (applications.RemoveAll(application => application.UserId == user.Id) > 0)
            {
                return Reply.Empty;
            }
            return Reply.Error(404, "not in a crew");
        }
        Crew owned = crews.Find(crew => crew.OwnerId == user.Id);
        if (owned == null)
        {
            return Reply.Error(403, "not a crew owner");
        }
        Application application = ApplicationTo(owned, userId);
        if (application == null)
        {
            return Reply.Error(404, "no such application");
        }
        applications.Remove(application);
        return Reply.Empty;
    }

    /// <summary>crew?APIKey=&crewId= : a crew's name, description, owner and members.</summary>
    private Reply CrewDetails(Dictionary<string, string> parameters)
    {
        if (UserByAPIKey(Parameter(parameters, "APIKey")) == null)
        {
            return Reply.Error(403, "invalid APIKey");
        }
        Crew crew = RequestedCrew(parameters);
        if (crew == null)
        {
            return Reply.Error(404, "unknown crew");
        }
        List<object> members = new List<object>();
        foreach (int id in crew.MemberIds)
        {
            members.Add(Person(UserById(id)));
        }
        Dictionary<string, object> reply = new Dictionary<string, object>();
        reply["name"] = crew.Name;
        reply["description"] = crew.Description;
        reply["ownerId"] = crew.OwnerId;
        reply["members"] = members;
        return Reply.Ok(reply);
    }

    /// <summary>
    /// crewstatus?APIKey= : the key's user's crew (0 for none), whether the user owns it, the crew
    /// applied to (0 for none), and for an owner the applications waiting, in the order made.
    /// </summary>
    private Reply CrewStatus(Dictionary<string, string> parameters)
    {
        User user = UserByAPIKey(Parameter(parameters, "APIKey"));
        if (user == null)
        {
            return Reply.Error(403, "invalid APIKey");
        }
        Crew owned = crews.Find(crew => crew.OwnerId == user.Id);
        Application applied = applications.Find(application => application.UserId == user.Id);
        List<object> waiting = new List<object>();
        foreach (Application application in applications)
        {
            if (owned != null && application.CrewId == owned.Id)
            {
                waiting.Add(Person(UserById(application.UserId)));
            }
        }
        Dictionary<string, object> reply = new Dictionary<string, object>();
        reply["crewId"] = user.CrewId;
        reply["isOwner"] = owned != null;
        reply["appliedCrewId"] = applied == null ? 0 : applied.CrewId;
        reply["applications"] = waiting;
        return Reply.Ok(reply);
    }

    private static Dictionary<string, object> Person(User user)
    {
        Dictionary<string, object> person = new Dictionary<string, object>();
        person["userId"] = user.Id;
        person["name"] = user.Name;
        return person;
    }
}
