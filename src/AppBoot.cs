/*
 * Puts the stores that App, EventHelper and the views later fetch from App.stores by fixed string
 * keys and cast back by type. App.stores must exist first, which App.Awake sees to, and InitConfig
 * also needs the loader that AssetBundleManager.Initialize makes.
 */
using System.Collections;
using System.Collections.Generic;
using ABM;
using UnityEngine;

namespace Zi
{
    /// <summary>
    /// Fills App.stores at game start: the config tables first, then the player's stores.
    /// </summary>
    public static class AppBoot
    {
        public static IEnumerator InitConfig()
        {
            var p = AssetBundleManager.loader.LoadAsset<TextAsset>("configs", "levels");
            yield return p;
            // The level table's JSON keys become the int keys of the dictionary the store wraps.
            App.stores["config/levels"] = new LevelConfigStore(Json.Parse<Dictionary<int, Level>>(p.result.text));
            MyTD.Instance.OnInitConfig();
        }

        public static void InitStore()
        {
            App.stores["userdb"] = new UserdbStore();
            App.stores["accessToken"] = new AccessTokenStore();
            App.stores["servers"] = new ServersStore();
            App.stores["mails"] = new MailsStore();
            App.stores["friends"] = new FriendsStore();
            MyTD.Instance.OnInitStore();
        }
    }
}
