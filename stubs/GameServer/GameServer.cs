// Stand-in for the game's server: a plain in-memory HTTP server on the framework's HttpListener. This file
// holds the plumbing (listener, routing, replies); each group of requests registers its routes from its own
// partial file. The client reaches it both directly and as its HTTP proxy: a request for any other host
// (the connectivity probe to www.google.com) gets an empty 200 page, as a reachable internet would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public partial class GameServer : IDisposable
{
    public const int DefaultPort = 8642;

    // Every handler runs under this lock, so the state in the partial files needs no locking of its own.
    private readonly object stateLock = new object();
    private readonly Dictionary<string, Func<Dictionary<string, string>, Reply>> routes =
        new Dictionary<string, Func<Dictionary<string, string>, Reply>>(StringComparer.Ordinal);

    private int port;
    private HttpListener listener;

    /// <summary>A server for the given port; 0 picks a free port when started.</summary>
    public GameServer(int port)
    {
        this.port = port;
        RegisterUsers();
        RegisterBattle();
        RegisterChat();
        RegisterCrews();
        RegisterLists();
    }

    // Each other group of requests registers its routes in a file of its own.
    partial void RegisterBattle();
    partial void RegisterChat();
    partial void RegisterCrews();
    partial void RegisterLists();

    public string BaseUrl
    {
        get { return "http://127.0.0.1:" + port + "/"; }
    }

    public void Start()
    {
        if (listener != null)
        {
            return;
        }
        if (port == 0)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
        }
        // Any host on the port: the requests for other hosts, sent to the proxy, arrive too.
        listener = new HttpListener();
        listener.Prefixes.Add("http://+:" + port + "/");
        listener.Start();
        Task.Run(Serve);
    }

    public void Stop()
    {
        if (listener != null && listener.IsListening)
        {
            listener.Close();
        }
    }

    public void Dispose()
    {
        Stop();
    }

    /// <summary>The reply to a request: a status code, its reason phrase for an error, and a body.</summary>
    private sealed class Reply
    {
        private int statusCode = 200;
        private string message;
        private string body = "";

        /// <summary>200 with an empty page: the answer to another host, and to a request whose answer the client does not read.</summary>
        public static Reply Empty
        {
            get { return new Reply(); }
        }

        /// <summary>200 with the value as JSON.</summary>
        public static Reply Ok(object value)
        {
            Reply reply = new Reply();
            reply.body = MiniJSON.Json.Serialize(value);
            return reply;
        }

        /// <summary>The status code, with the message as its reason phrase (what the client logs as the error).</summary>
        public static Reply Error(int statusCode, string message)
        {
            Reply reply = new Reply();
            reply.statusCode = statusCode;
            reply.message = message;
            return reply;
        }

        public void Send(HttpListenerResponse response)
        {
            response.StatusCode = statusCode;
            if (message != null)
            {
                response.StatusDescription = message;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }

    // One request after another, until Stop() closes the listener.
    private async Task Serve()
    {
        while (listener.IsListening)
        {
            try
            {
                HttpListenerContext context = await listener.GetContextAsync();
                Answer(context.Request).Send(context.Response);
            }
            catch (Exception e) when (e is HttpListenerException || e is IOException || e is ObjectDisposedException)
            {
                // Stop() closed the listener, or the client went away before its answer.
            }
        }
    }

    private Reply Answer(HttpListenerRequest request)
    {
        if (!request.Url.IsLoopback)
        {
            return Reply.Empty;
        }
        Func<Dictionary<string, string>, Reply> handler;
        if (!routes.TryGetValue(request.Url.AbsolutePath.Trim('/'), out handler))
        {
            return Reply.Error(404, "unknown request");
        }
        Dictionary<string, string> parameters = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (string name in request.QueryString.AllKeys)
        {
            if (name != null)
            {
                parameters[name] = request.QueryString[name];
            }
        }
        lock (stateLock)
        {
            try
            {
                return handler(parameters);
            }
            catch (Exception e)
            {
                return Reply.Error(500, "server error: " + e.Message);
            }
        }
    }
}
