using System;

// dotnet run --project example [--scene-type 1-3] [--port N | --server BASE_URL] [--data DIR]
// Starts the server stand-in on loopback (port 8642 unless --port) unless --server is given, loads ModeSelectionScene<n>
// and runs one typed command a line (see README).
static class Program
{
	static int Main(string[] args)
	{
		int sceneType = 1;
		string server = null;
		string data = "example-data";
		int port = GameServer.DefaultPort;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--scene-type") sceneType = int.Parse(args[i + 1]);
			else if (args[i] == "--server") server = args[i + 1];
			else if (args[i] == "--data") data = args[i + 1];
			else if (args[i] == "--port") port = int.Parse(args[i + 1]);
			else { Console.Error.WriteLine("unknown option " + args[i]); return 2; }
		}
		GameServer standIn = null;
		if (server == null)
		{
			standIn = new GameServer(port);
			standIn.Start();
			server = standIn.BaseUrl;
			Console.WriteLine("server stand-in at " + server);
		}
		Host host = new Host(server, sceneType, data, Console.WriteLine);
		host.Start();
		string line;
		while ((line = Console.ReadLine()) != null && host.Run(line)) { }
		standIn?.Stop();
		return 0;
	}
}
