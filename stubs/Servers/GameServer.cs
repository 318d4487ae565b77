// Stand-in for the game's servers: the game server (authorize, push, pull, events, mails, friends) over TCP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servers
{
    /// <summary>
    /// TCP on 127.0.0.1:port, one JSON object per line (UTF-8) both ways: request {"sid","type","body"},
    /// reply {"sid","type","body"}. A connection must "authorize" with an access token the center issued
    /// before anything else.
    /// </summary>
    public class GameServer
    {
        private readonly int port;
        private readonly ServerState state;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private TcpListener listener;
        private Thread thread;

        public GameServer(int port, ServerState state)
        {
            this.port = port;
            this.state = state;
        }

        public void Start()
        {
            TcpListener own = new TcpListener(IPAddress.Loopback, port);
            // No ReuseAddress: on Linux .NET already rebinds over TIME_WAIT, and the option would add
            // SO_REUSEPORT, letting a second server share a busy port silently.
            own.Start();
            listener = own;
            thread = new Thread(() => Accept(own)) { IsBackground = true, Name = "GameServer" };
            thread.Start();
        }

        public void Stop()
        {
            if (listener == null)
                return;
            listener.Stop();
            thread.Join(2000);
            listener = null;
            lock (clients)
            {
                foreach (TcpClient client in clients)
                    client.Close();
                clients.Clear();
            }
        }

        private void Accept(TcpListener own)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = own.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                lock (clients)
                    clients.Add(client);
                new Thread(() => Serve(client)) { IsBackground = true, Name = "GameServer client" }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            Account account = null;
            try
            {
                using (NetworkStream stream = client.GetStream())
                using (StreamReader reader = new StreamReader(stream, new UTF8Encoding(false)))
                using (StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" })
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Trim().Length == 0)
                            continue;
                        JObject reply = Answer(line, ref account);
                        writer.WriteLine(reply.ToString(Formatting.None));
                    }
                }
            }
            catch (Exception)
            {
                // the client went away or the server stopped
            }
            finally
            {
                client.Close();
                lock (clients)
                    clients.Remove(client);
            }
        }

        private JObject Answer(string line, ref Account account)
        {
            JObject request;
            try
            {
                request = JObject.Parse(line);
            }
            catch (JsonException)
            {
                return Reply(0, "400", Error("bad request"));
            }
            JToken sid = request["sid"] ?? 0;
            string type = (string)request["type"];
            JToken body = request["body"];

            if (type == "authorize")
            {
                string text = body != null && body.Type == JTokenType.String ? (string)body : "";
                string token = text.StartsWith("token=") ? WebUtility.UrlDecode(text.Substring(6)) : null;
                account = state.FindByAccessToken(token);
                if (account == null)
                    return Reply(sid, "401", Error("invalid token"));
                return Reply(sid, "200", new JObject { ["id"] = account.id });
            }
            if (account == null)
                return Reply(sid, "401", Error("not authorized"));

            JObject data = body as JObject ?? new JObject();
            lock (state)
            {
                switch (type)
                {
                    case "push":
                        account.v = data.Value<long?>("v") ?? 0;
                        account.data = data["data"] ?? new JObject();
                        return Reply(sid, "push", new JObject { ["v"] = account.v });
                    case "pull":
                        if (!account.created)
                            return Reply(sid, "pull", new JObject { ["v"] = 0 });
                        return Reply(sid, "pull", new JObject { ["c"] = Names(account), ["v"] = account.v, ["data"] = account.data.DeepClone() });
                    case "event":
                        return Event(sid, account, (string)data["name"], data["data"] as JObject ?? new JObject());
                    case "mails":
                        return Reply(sid, "mails", new JObject { ["v"] = account.mails.Count, ["mails"] = new JArray(account.mails.ConvertAll(m => m.DeepClone())) });
                    case "friends":
                        return Reply(sid, "friends", new JObject { ["v"] = account.friends.Count, ["friends"] = new JArray(account.friends.ConvertAll(f => f.DeepClone())) });
                    case "bind":
                        return Reply(sid, "bind", new JObject());
                    default:
                        return Reply(sid, "404", Error("unknown type"));
                }
            }
        }

        private static JObject Event(JToken sid, Account account, string name, JObject data)
        {
            if (name == "account")
            {
                account.created = true;
            }
            else if (name == "profile")
            {
                if (!account.created)
                    return Reply(sid, "404", Error("no account"));
                account.username = data.Value<string>("username") ?? account.username;
                account.nickname = data.Value<string>("nickname") ?? account.nickname;
            }
            else
            {
                return Reply(sid, "404", Error("unknown event"));
            }
            return Reply(sid, "event", new JObject { ["c"] = Names(account) });
        }

        private static JObject Names(Account account)
        {
            return new JObject { ["id"] = account.id, ["username"] = account.username, ["nickname"] = account.nickname };
        }

        private static JObject Error(string msg)
        {
            return new JObject { ["msg"] = msg };
        }

        private static JObject Reply(JToken sid, string type, JObject body)
        {
            return new JObject { ["sid"] = sid.DeepClone(), ["type"] = type, ["body"] = body };
        }
    }
}
