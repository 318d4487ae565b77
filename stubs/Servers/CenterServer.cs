// Stand-in for the game's servers: the center server (server list, guests, auth) over HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servers
{
    /// <summary>One entry of the server list.</summary>
    public class ServerEntry
    {
        public string name;
        public string status;
        public string address;
    }

    /// <summary>
    /// HTTP on http://127.0.0.1:port/. GET /servers is open; /guests and /auth need header
    /// X-Api-Key equal to apiKey, else 401 with an empty body.
    /// </summary>
    public class CenterServer : HttpServer
    {
        /// <summary>The list that GET /servers answers with; index 1 is the official server.</summary>
        public readonly List<ServerEntry> servers = new List<ServerEntry>();

        private readonly string apiKey;
        private readonly ServerState state;

        public CenterServer(int port, string apiKey, ServerState state, int gamePort) : base(port)
        {
            this.apiKey = apiKey;
            this.state = state;
            string address = "127.0.0.1:" + gamePort;
            servers.Add(new ServerEntry { name = "测试服", status = "正常", address = address });
            servers.Add(new ServerEntry { name = "正式服", status = "正常", address = address });
        }

        public void SetStatus(int index, string status)
        {
            lock (servers)
                servers[index].status = status;
        }

        protected override void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath.TrimEnd('/');
            if (path == "/servers")
            {
                JArray list = new JArray();
                lock (servers)
                {
                    foreach (ServerEntry entry in servers)
                        list.Add(new JObject { ["name"] = entry.name, ["status"] = entry.status, ["address"] = entry.address });
                }
                Reply(context, 200, new JObject { ["servers"] = list });
            }
            else if (path == "/guests" || path == "/auth")
            {
                if (request.Headers["X-Api-Key"] != apiKey)
                {
                    Reply(context, 401, null);
                }
                else if (path == "/guests")
                {
                    Reply(context, 200, new JObject { ["token"] = state.NewGuestToken() });
                }
                else
                {
                    Auth(context);
                }
            }
            else
            {
                Reply(context, 404, null);
            }
        }

        private void Auth(HttpListenerContext context)
        {
            JObject body;
            try
            {
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = JObject.Parse(reader.ReadToEnd());
            }
            catch (JsonException)
            {
                Reply(context, 400, null);
                return;
            }
            string accessToken;
            Account account = state.Authenticate((string)body["token"], out accessToken);
            if (account == null)
            {
                Reply(context, 403, null);
                return;
            }
            JObject reply;
            lock (state)
            {
                reply = new JObject
                {
                    ["id"] = account.id,
                    ["access_token"] = accessToken,
                    ["username"] = account.username,
                    ["nickname"] = account.nickname,
                    ["provider"] = body["provider"],
                };
            }
            Reply(context, 200, reply);
        }

        private static void Reply(HttpListenerContext context, int status, JObject json)
        {
            HttpListenerResponse response = context.Response;
            response.StatusCode = status;
            byte[] bytes = json == null ? new byte[0] : new UTF8Encoding(false).GetBytes(json.ToString(Formatting.None));
            if (json != null)
                response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
