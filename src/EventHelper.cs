using System;
using System.Collections.Generic;
using FullSerializer;

namespace Zi
{
    /// <summary>
    /// The game-server calls shared by the login and the game: events, the save's push and its
    /// sync, and the RPCs.
    /// </summary>
    public class EventHelper
    {
        public fsData CreateEvent(string name, Dictionary<string, fsData> data)
        {
            fsData evt = fsData.CreateDictionary();
            evt.AsDictionary["name"] = new fsData(name);
            evt.AsDictionary["data"] = new fsData(data);
            return evt;
        }

        /// <summary>
        /// Error replies carry a numeric type of 400 or more.
        /// </summary>
        public bool IsErrorCode(string type)
        {
            int code;
            return int.TryParse(type, out code) && code >= 400;
        }

        /// <summary>
        /// Sends the local save and its version. The callback tells whether the server kept it.
        /// </summary>
        public void PushData(Action<bool> callback)
        {
            if (!App.network.isConnected)
            {
                callback(false);
                return;
            }
            UserdbStore userdbStore = App.stores["userdb"] as UserdbStore;
            fsData body = fsData.CreateDictionary();
            body.AsDictionary["v"] = new fsData(userdbStore.playerInfo.v);
            body.AsDictionary["data"] = Json.Parse(Json.Generate(userdbStore.playerInfo));
            App.network.SendAsync("push", body,
                (int sid, string type, fsData reply) => callback(!IsErrorCode(type)),
                (bool success, int sid, string type, fsData reply) =>
                {
                    if (!success)
                    {
                        callback(false);
                    }
                });
        }

        /// <summary>
        /// Pushes what is pending when there is a connection; without one the callback gets false.
        /// </summary>
        public void TrySynchronize(Action<bool> callback)
        {
            PushData(callback);
        }

        /// <summary>
        /// Clears the save, the mails and the friends of the last player.
        /// </summary>
        public void ClearPlayerData()
        {
            (App.stores["userdb"] as UserdbStore).Clear();
            MailsStore mailsStore = App.stores["mails"] as MailsStore;
            mailsStore.data = new MailsData();
            mailsStore.Save();
            FriendsStore friendsStore = App.stores["friends"] as FriendsStore;
            friendsStore.data = new FriendsData();
            friendsStore.Save();
        }

        /// <summary>
        /// An error reply goes to errorCallback when one is given.
        /// </summary>
        public void SendRPC(string type, fsData data, NetworkClient.ReceiveCallback callback,
            NetworkClient.SendCallback sendCallback, NetworkClient.ReceiveCallback errorCallback)
        {
            App.network.SendAsync(type, data, (int sid, string replyType, fsData body) =>
            {
                if (IsErrorCode(replyType) && errorCallback != null)
                {
                    errorCallback(sid, replyType, body);
                }
                else if (callback != null)
                {
                    callback(sid, replyType, body);
                }
            }, sendCallback);
        }
    }
}
