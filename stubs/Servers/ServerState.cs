// Stand-in for the game's servers: the accounts and tokens that the center and the game server share.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servers
{
    /// <summary>One player as the servers know it. Guarded by the lock of its ServerState.</summary>
    public class Account
    {
        public long id;
        public string username;
        public string nickname;
        /// <summary>Set by the game server's "account" event; pull answers with "c" only then.</summary>
        public bool created;
        public long v;
        public JToken data = new JObject();
        public List<JToken> mails = new List<JToken>();
        public List<JToken> friends = new List<JToken>();
    }

    /// <summary>
    /// Guest tokens, access tokens and accounts. Pass the same instance to a later StandInServers
    /// to keep the players across a restart. Every member locks this object.
    /// </summary>
    public class ServerState
    {
        [JsonProperty] private long nextId = 1000;
        [JsonProperty] private readonly Dictionary<string, Account> guestTokens = new Dictionary<string, Account>();
        [JsonProperty] private readonly Dictionary<string, Account> accessTokens = new Dictionary<string, Account>();

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { PreserveReferencesHandling = PreserveReferencesHandling.Objects };

        /// <summary>The state kept in the file at path, or a new one when there is none.</summary>
        public static ServerState Load(string path)
        {
            return File.Exists(path) ? JsonConvert.DeserializeObject<ServerState>(File.ReadAllText(path), settings) : new ServerState();
        }

        public void Save(string path)
        {
            lock (this)
                File.WriteAllText(path, JsonConvert.SerializeObject(this, settings));
        }

        /// <summary>A new guest token, bound to a new account.</summary>
        public string NewGuestToken()
        {
            lock (this)
            {
                long id = nextId++;
                string token = NewToken();
                guestTokens[token] = new Account { id = id, username = "guest" + id, nickname = "游客" + id };
                return token;
            }
        }

        /// <summary>The account of a guest token this state issued and a new access token for it; null if unknown.</summary>
        public Account Authenticate(string guestToken, out string accessToken)
        {
            lock (this)
            {
                accessToken = null;
                Account account;
                if (guestToken == null || !guestTokens.TryGetValue(guestToken, out account))
                    return null;
                accessToken = NewToken();
                accessTokens[accessToken] = account;
                return account;
            }
        }

        /// <summary>The account of an access token this state issued; null if unknown.</summary>
        public Account FindByAccessToken(string accessToken)
        {
            lock (this)
            {
                Account account;
                return accessToken != null && accessTokens.TryGetValue(accessToken, out account) ? account : null;
            }
        }

        private static string NewToken()
        {
            return Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
        }
    }
}
