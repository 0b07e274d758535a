using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// A plain HTTP/1.1 server on 127.0.0.1 (a free port) for one test: it answers every request with
/// what the test's handler gives and keeps the requests it got. It also serves as an HTTP proxy,
/// as a proxied request is one whose target is a whole URL.
/// </summary>
public sealed class LoopbackServer : IDisposable
{
    public sealed class Request
    {
        public string Method;
        public string Target;
        public string Body;
    }

    private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    private readonly Func<Request, (int Status, string Body)> answer;
    private readonly List<Request> requests = new List<Request>();

    public LoopbackServer(Func<Request, (int Status, string Body)> answer)
    {
        this.answer = answer;
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public string Url => "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;

    public List<Request> Requests
    {
        get
        {
            lock (requests)
            {
                return requests.ToList();
            }
        }
    }

    /// <summary>The targets asked for so far that start with the path.</summary>
    public int Count(string path) => Requests.Count(r => r.Target.StartsWith(path, StringComparison.Ordinal));

    public void Dispose() => listener.Stop();

    private void Serve()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = listener.AcceptTcpClient();
            }
            catch (Exception)
            {
                return;
            }
            ThreadPool.QueueUserWorkItem(_ => Handle(client));
        }
    }

    private void Handle(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            var head = new MemoryStream();
            while (!Encoding.ASCII.GetString(head.ToArray()).EndsWith("\r\n\r\n", StringComparison.Ordinal))
            {
                int next = stream.ReadByte();
                if (next < 0)
                {
                    return;
                }
                head.WriteByte((byte)next);
            }
            string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split("\r\n");
            string length = lines.FirstOrDefault(l => l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase));
            var body = new byte[length == null ? 0 : int.Parse(length.Substring(15).Trim())];
            for (int read = 0; read < body.Length;)
            {
                read += stream.Read(body, read, body.Length - read);
            }
            var request = new Request { Method = lines[0].Split(' ')[0], Target = lines[0].Split(' ')[1], Body = Encoding.UTF8.GetString(body) };
            lock (requests)
            {
                requests.Add(request);
            }
            (int status, string text) = answer(request);
            byte[] content = Encoding.UTF8.GetBytes(text ?? "");
            string reason = status == 200 ? "OK" : status == 404 ? "Not Found" : "Server Error";
            byte[] response = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " " + reason + "\r\nContent-Type: application/json\r\nContent-Length: "
                + content.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(response, 0, response.Length);
            stream.Write(content, 0, content.Length);
        }
    }
}

/// <summary>
/// A test of the game's outside services: the game's URLs point at a loopback server through
/// remote-config.json, and the stand-ins' and the game's log lines can be read.
/// </summary>
public abstract class ServiceTestGame : TestGame
{
    /// <summary>
    /// Writes remote-config.json: every URL of the game under the server (country, ecpm,
    /// notifications, events), then the given keys and values.
    /// </summary>
    protected void Configure(LoopbackServer server, params string[] keysAndValues)
    {
        var values = new Dictionary<string, string>
        {
            ["CountryURL"] = server.Url + "/country",
            ["BaseEcpmURL"] = server.Url + "/ecpm",
            ["NotificationAssetsURL"] = server.Url + "/notifications",
            ["MA_URL"] = server.Url + "/events",
        };
        for (int i = 0; i < keysAndValues.Length; i += 2)
        {
            values[keysAndValues[i]] = keysAndValues[i + 1];
        }
        WriteData("remote-config.json", System.Text.Json.JsonSerializer.Serialize(values));
    }

    /// <summary>Runs host commands and gives back what they printed, the game's log (stderr) included.</summary>
    protected static string RunLogged(params string[] commands)
    {
        return Logged(() => Array.ForEach(commands, Host.Execute));
    }

    /// <summary>
    /// Starts the game (StartGame), then runs until the game scene has started (a cold start may
    /// take longer than StartGame waits); gives back what it printed and logged.
    /// </summary>
    protected static string StartLogged()
    {
        return Logged(() =>
        {
            StartGame();
            RunUntil(() => EngineStandIn.Engine.Find("Core") != null);
            EngineStandIn.Engine.Frame();
        });
    }

    /// <summary>Runs the action and gives back what it printed and logged.</summary>
    protected static string Logged(Action action)
    {
        TextWriter output = Console.Out;
        TextWriter error = Console.Error;
        var log = new StringWriter();
        Console.SetOut(log);
        Console.SetError(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(output);
            Console.SetError(error);
        }
        return log.ToString();
    }

    /// <summary>Runs frames until the condition holds or the seconds have passed; gives the condition.</summary>
    protected static bool RunUntil(Func<bool> condition, double seconds = 5)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(seconds);
        while (!condition() && DateTime.UtcNow < end)
        {
            EngineStandIn.Engine.Run(0.05);
        }
        return condition();
    }

    protected static int Count(string text, string part)
    {
        return text.Split('\n').Count(line => line.Contains(part));
    }
}
