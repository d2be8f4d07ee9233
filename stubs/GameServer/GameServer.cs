// Stand-in for the game's server: a plain in-memory HTTP/1.1 server on loopback. This file holds the
// plumbing (listener, request parsing, routing, replies); each group of requests registers its routes from
// its own partial file. The client reaches it both directly and as its HTTP proxy: a request for any other
// host (the connectivity probe to www.google.com) gets an empty 200 page, as a reachable internet would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public partial class GameServer : IDisposable
{
    public const int DefaultPort = 8642;

    private const int MaxHeaderBytes = 64 * 1024;
    private const int ReadTimeoutMilliseconds = 10000;

    // Every handler runs under this lock, so the state in the partial files needs no locking of its own.
    private readonly object stateLock = new object();
    private readonly Dictionary<string, Func<Dictionary<string, string>, Reply>> routes =
        new Dictionary<string, Func<Dictionary<string, string>, Reply>>(StringComparer.Ordinal);

    private int port;
    private TcpListener listener;
    private Thread acceptThread;
    private volatile bool running;

    /// <summary>A server for the given loopback port; 0 picks a free port when started.</summary>
    public GameServer(int port)
    {
        this.port = port;
        RegisterUsers();
        RegisterBattle();
        RegisterChat();
        RegisterCrews();
        RegisterLists();
    }

    // Each group of requests that later parts of the client send registers its routes in a file of its own.
    partial void RegisterBattle();
    partial void RegisterChat();
    partial void RegisterCrews();
    partial void RegisterLists();

    /// <summary>The listening port (the chosen one once started, when 0 was asked for).</summary>
    public int Port
    {
        get { return port; }
    }

    public string BaseUrl
    {
        get { return "http://127.0.0.1:" + port + "/"; }
    }

    public void Start()
    {
        if (running)
        {
            return;
        }
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        port = ((IPEndPoint)listener.LocalEndpoint).Port;
        running = true;
        acceptThread = new Thread(AcceptLoop);
        acceptThread.IsBackground = true;
        acceptThread.Name = "GameServer accept";
        acceptThread.Start();
    }

    public void Stop()
    {
        if (!running)
        {
            return;
        }
        running = false;
        listener.Stop();
        if (acceptThread != Thread.CurrentThread)
        {
            acceptThread.Join();
        }
    }

    public void Dispose()
    {
        Stop();
    }

    /// <summary>The reply to a request: a status code and a body of the given content type.</summary>
    public sealed class Reply
    {
        public Reply(int statusCode, string contentType, string body)
        {
            StatusCode = statusCode;
            ContentType = contentType;
            Body = body;
        }

        public int StatusCode { get; private set; }
        public string ContentType { get; private set; }
        public string Body { get; private set; }

        /// <summary>200 with the value as JSON.</summary>
        public static Reply Ok(object value)
        {
            return new Reply(200, "application/json", MiniJSON.Json.Serialize(value));
        }

        /// <summary>The status code with {"status":"error","message":...}.</summary>
        public static Reply Error(int statusCode, string message)
        {
            Dictionary<string, object> body = new Dictionary<string, object>();
            body["status"] = "error";
            body["message"] = message;
            return new Reply(statusCode, "application/json", MiniJSON.Json.Serialize(body));
        }
    }

    private void AcceptLoop()
    {
        while (running)
        {
            TcpClient client;
            try
            {
                client = listener.AcceptTcpClient();
            }
            catch (SocketException)
            {
                continue; // Stop() closed the listener, or a connection was reset before it was taken.
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (InvalidOperationException)
            {
                return;
            }
            ThreadPool.QueueUserWorkItem(HandleConnection, client);
        }
    }

    private void HandleConnection(object state)
    {
        using (TcpClient client = (TcpClient)state)
        {
            try
            {
                client.ReceiveTimeout = ReadTimeoutMilliseconds;
                NetworkStream stream = client.GetStream();
                string head = ReadHead(stream);
                Reply reply = head == null ? Reply.Error(400, "bad request") : Answer(head);
                WriteReply(stream, reply);
            }
            catch (IOException)
            {
                // The client went away or was too slow; nothing to answer.
            }
            catch (SocketException)
            {
            }
        }
    }

    /// <summary>Reads the request line and headers, up to the empty line; null when there is none.</summary>
    private static string ReadHead(NetworkStream stream)
    {
        MemoryStream head = new MemoryStream();
        int matched = 0; // how much of "\r\n\r\n" the last bytes match
        while (head.Length < MaxHeaderBytes)
        {
            int b = stream.ReadByte();
            if (b < 0)
            {
                return null;
            }
            head.WriteByte((byte)b);
            if (b == '\n' && (matched == 1 || matched == 3))
            {
                matched++;
            }
            else if (b == '\r' && (matched == 0 || matched == 2))
            {
                matched++;
            }
            else
            {
                matched = b == '\r' ? 1 : 0;
            }
            if (matched == 4)
            {
                return Encoding.ASCII.GetString(head.ToArray());
            }
        }
        return null;
    }

    private Reply Answer(string head)
    {
        string[] lines = head.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        string[] requestLine = lines[0].Split(' ');
        if (requestLine.Length != 3 || !requestLine[2].StartsWith("HTTP/", StringComparison.Ordinal))
        {
            return Reply.Error(400, "bad request");
        }
        if (requestLine[0] != "GET")
        {
            return Reply.Error(405, "only GET is served");
        }
        string target = requestLine[1];

        string hostHeader = null;
        for (int i = 1; i < lines.Length; i++)
        {
            int colon = lines[i].IndexOf(':');
            if (colon > 0 && string.Equals(lines[i].Substring(0, colon).Trim(), "Host", StringComparison.OrdinalIgnoreCase))
            {
                hostHeader = lines[i].Substring(colon + 1).Trim();
            }
        }

        string pathAndQuery;
        string host;
        int hostPort;
        if (target.StartsWith("/", StringComparison.Ordinal))
        {
            pathAndQuery = target;
            if (!SplitHost(hostHeader, out host, out hostPort))
            {
                return Reply.Error(400, "bad Host header");
            }
        }
        else
        {
            Uri uri;
            if (!Uri.TryCreate(target, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
            {
                return Reply.Error(400, "bad request target");
            }
            pathAndQuery = uri.PathAndQuery;
            host = uri.Host;
            hostPort = uri.Port;
        }

        if (host != null && !IsOwnHost(host, hostPort))
        {
            return new Reply(200, "text/html", "");
        }

        string path = pathAndQuery;
        string query = "";
        int questionMark = pathAndQuery.IndexOf('?');
        if (questionMark >= 0)
        {
            path = pathAndQuery.Substring(0, questionMark);
            query = pathAndQuery.Substring(questionMark + 1);
        }
        string name = FirstSegment(path);

        Func<Dictionary<string, string>, Reply> handler;
        if (!routes.TryGetValue(name, out handler))
        {
            return Reply.Error(404, "unknown request");
        }
        Dictionary<string, string> parameters = ParseQuery(query);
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

    /// <summary>Splits a Host header into host and port (80 when none); a missing header gives a null host.</summary>
    private static bool SplitHost(string hostHeader, out string host, out int hostPort)
    {
        host = null;
        hostPort = 80;
        if (string.IsNullOrEmpty(hostHeader))
        {
            return true;
        }
        Uri uri;
        if (!Uri.TryCreate("http://" + hostHeader + "/", UriKind.Absolute, out uri))
        {
            return false;
        }
        host = uri.Host;
        hostPort = uri.Port;
        return true;
    }

    private bool IsOwnHost(string host, int hostPort)
    {
        bool loopbackName = host == "127.0.0.1" || string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase);
        return loopbackName && hostPort == port;
    }

    private static string FirstSegment(string path)
    {
        string trimmed = path.TrimStart('/');
        int slash = trimmed.IndexOf('/');
        if (slash >= 0)
        {
            trimmed = trimmed.Substring(0, slash);
        }
        return Uri.UnescapeDataString(trimmed);
    }

    /// <summary>
    /// Parses "a=1&b=x+y&c" into a=1, b="x y", c="": values are URL-decoded ('+' is a space), a piece
    /// without '=' has an empty value, empty pieces are skipped and a repeated name keeps its last value.
    /// </summary>
    private static Dictionary<string, string> ParseQuery(string query)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (string piece in query.Split('&'))
        {
            if (piece.Length == 0)
            {
                continue;
            }
            int equals = piece.IndexOf('=');
            string key = equals >= 0 ? piece.Substring(0, equals) : piece;
            string value = equals >= 0 ? piece.Substring(equals + 1) : "";
            parameters[WebUtility.UrlDecode(key)] = WebUtility.UrlDecode(value);
        }
        return parameters;
    }

    private static void WriteReply(NetworkStream stream, Reply reply)
    {
        byte[] body = Encoding.UTF8.GetBytes(reply.Body);
        string head = "HTTP/1.1 " + reply.StatusCode + " " + ReasonPhrase(reply.StatusCode) + "\r\n"
            + "Content-Type: " + reply.ContentType + "\r\n"
            + "Content-Length: " + body.Length + "\r\n"
            + "Connection: close\r\n"
            + "\r\n";
        byte[] headBytes = Encoding.ASCII.GetBytes(head);
        stream.Write(headBytes, 0, headBytes.Length);
        stream.Write(body, 0, body.Length);
        stream.Flush();
    }

    private static string ReasonPhrase(int statusCode)
    {
        switch (statusCode)
        {
            case 200: return "OK";
            case 400: return "Bad Request";
            case 403: return "Forbidden";
            case 404: return "Not Found";
            case 405: return "Method Not Allowed";
            case 500: return "Internal Server Error";
            default: return "Status";
        }
    }
}
