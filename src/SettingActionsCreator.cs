using FullSerializer;
using Newtonsoft.Json.Linq;

namespace Zi
{
    /// <summary>
    /// Writes what the center and the game server send into the stores, and keeps them.
    /// </summary>
    public static class SettingActionsCreator
    {
        public static void SetAccessToken(fsData token)
        {
            AccessTokenStore store = App.stores["accessToken"] as AccessTokenStore;
            store.data = token.AsString;
            store.Save();
        }

        /// <summary>
        /// data holds the center's id, username, nickname and provider.
        /// </summary>
        public static void SetDataFromCenter(fsData data)
        {
            UserdbStore store = App.stores["userdb"] as UserdbStore;
            var dic = data.AsDictionary;
            store.playerInfo.id = dic["id"].AsInt64;
            store.playerInfo.username = dic["username"].AsString;
            store.playerInfo.nickname = dic["nickname"].AsString;
            store.playerInfo.provider = dic["provider"].AsString;
            store.Save();
        }

        /// <summary>
        /// body is a pull reply: the account in "c" and the save's version in "v".
        /// </summary>
        public static void SetPlayerInfoFromServer(fsData body)
        {
            UserdbStore store = App.stores["userdb"] as UserdbStore;
            var dic = body.AsDictionary;
            var c = dic["c"].AsDictionary;
            store.playerInfo.id = c["id"].AsInt64;
            store.playerInfo.username = c["username"].AsString;
            store.playerInfo.nickname = c["nickname"].AsString;
            if (dic.ContainsKey("v") && dic["v"].IsInt64)
            {
                store.playerInfo.v = dic["v"].AsInt64;
            }
            store.Save();
        }

        public static void SetMailsFromServer(fsData body)
        {
            MailsStore store = App.stores["mails"] as MailsStore;
            store.data.v = body.AsDictionary["v"].AsInt64;
            store.data.mails = JArray.Parse(body.AsDictionary["mails"].ToString());
            store.Save();
        }

        public static void SetFriendsFromServer(fsData body)
        {
            FriendsStore store = App.stores["friends"] as FriendsStore;
            store.data.v = body.AsDictionary["v"].AsInt64;
            store.data.friends = JArray.Parse(body.AsDictionary["friends"].ToString());
            store.Save();
        }
    }
}
