using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// the engine stand-in is one shared state: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One player's device, driven as the example drives it: its own PlayerPrefs folder, the host's
// scene table and commands, and what the game prints.
public sealed class Play : IDisposable
{
	public readonly List<string> Output = new List<string>();
	public readonly string DataDir;
	public GameServer Server;
	bool ownServer;
	Host host;

	// A device of a new player; with no server given, a server stand-in of its own on a free port.
	public Play(GameServer server = null, string baseUrl = null, int sceneType = 1)
	{
		DataDir = Path.Combine(Path.GetTempPath(), "gymgame-" + Guid.NewGuid().ToString("N"));
		if (server == null && baseUrl == null)
		{
			server = new GameServer(0);
			server.Start();
			ownServer = true;
		}
		Server = server;
		Restart(baseUrl ?? server.BaseUrl, sceneType);
	}

	// The game started again on the same device: the state in memory is gone, PlayerPrefs stay.
	public void Restart(string baseUrl = null, int sceneType = 1)
	{
		host = new Host(baseUrl ?? Server.BaseUrl, sceneType, DataDir, Output.Add);
		host.Start();
	}

	// From the login options of a first start to the gym, as a guest.
	public Play SignIn(string name = "Sam")
	{
		return Do("wait 4", "send BaseFloor EnterLoginDetails", "type nameText " + name, "send EnterName(Clone) loginAsGuestButton", "frames 3", "wait 1");
	}

	// The device started again: the game signs in as the same user and reaches the gym.
	public Play Back()
	{
		Restart();
		return Do("wait 4", "frames 3", "wait 1");
	}

	// Runs host commands, one a line.
	public Play Do(params string[] commands)
	{
		foreach (string command in commands)
			host.Run(command);
		return this;
	}

	public string Print(string what)
	{
		int before = Output.Count;
		host.Run("print " + what);
		string line = Output[before];
		return line.Substring(line.IndexOf(" = ") + 3);
	}

	public bool Printed(string text) => Output.Any(line => line.Contains(text));

	public static GameObject Find(string name) => Host.All().FirstOrDefault(o => o.name == name);

	public static SingletonClass Game => SingletonClass.GetInstance();

	public void Dispose()
	{
		if (ownServer)
			Server.Stop();
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
	}
}
