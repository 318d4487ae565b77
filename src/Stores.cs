/*
 * Defines the stores the app keeps by name, and the data each one holds: the player, the access
 * token, the server list, mails, friends and level configs. Stores with a file name persist as
 * JSON through Store<T>. ServersStore and LevelConfigStore pass null, so they live only in memory.
 * UserdbStore also gives the device a guid on first use and restores energy over time.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Zi;

public enum NetworkState
{
    Offline,
    Online,
}

public class PlayerInfo
{
    public string guid;
    public long id;
    public string username;
    public string nickname;
    public string provider;
    public long v;
    /// <summary>
    /// A new player, and a cleared save, start with full energy.
    /// </summary>
    public int energy = UserdbStore.maxEnergy;
    public long energyTime;
}

/// <summary>
/// The player on this device, kept in userdb.json.
/// </summary>
public class UserdbStore : Store<PlayerInfo>
{
    public const int maxEnergy = 5;
    public const long restoreEnergySeconds = 30 * 60;

    public UserdbStore() : base("userdb.json", new PlayerInfo())
    {
        // The device gets its guid on first use.
        if (string.IsNullOrEmpty(data.guid))
        {
            data.guid = Guid.NewGuid().ToString();
            // The energy clock starts when the guid is made.
            data.energyTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Save();
        }
    }

    public PlayerInfo playerInfo
    {
        get { return data; }
    }

    /// <summary>
    /// Clears the save. Only the device guid stays.
    /// </summary>
    public void Clear()
    {
        // Energy goes back to its full default and the restore clock restarts at now.
        data = new PlayerInfo { guid = data.guid, energyTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
        Save();
    }

    /// <summary>
    /// Adds one energy point per restore interval passed since the last restore, up to the maximum.
    /// </summary>
    public void SetRestoreEnergy()
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // Integer division: after 95 minutes, 5700 / 1800 gives 3 points, and the 5 leftover
        // minutes count toward the next point.
        long points = (now - data.energyTime) / restoreEnergySeconds;
        if (points <= 0)
        {
            return;
        }
        // energyTime advances by whole intervals even when energy is capped at 5, so time spent
        // full is not banked.
        data.energy = (int)Math.Min(maxEnergy, data.energy + points);
        data.energyTime += points * restoreEnergySeconds;
        Save();
    }
}

public class AccessTokenStore : Store<string>
{
    /// <summary>
    /// The token is null until SetAccessToken saves one.
    /// </summary>
    public AccessTokenStore() : base("accessToken.json", null)
    {
    }
}

public class ServerConfig
{
    public string name;
    public string status;
    public string address;
}

public class ServersData
{
    public List<ServerConfig> servers = new List<ServerConfig>();
}

public class ServersStore : Store<ServersData>
{
    public ServersStore() : base(null, new ServersData())
    {
    }
}

public class MailsData
{
    public long v;
    public JArray mails = new JArray();
}

public class MailsStore : Store<MailsData>
{
    public MailsStore() : base("mails.json", new MailsData())
    {
    }
}

public class FriendsData
{
    public long v;
    public JArray friends = new JArray();
}

public class FriendsStore : Store<FriendsData>
{
    public FriendsStore() : base("friends.json", new FriendsData())
    {
    }
}

public class LevelConfigStore : Store<Dictionary<int, Level>>
{
    public LevelConfigStore(Dictionary<int, Level> levels) : base(null, levels)
    {
    }
}
