// Stands in for the Sentry crash reporter client behind App.raven (Raven.RavenClient).
using System.Collections.Generic;

namespace Raven
{
    /// <summary>
    /// Keeps the tags that reports would carry.
    /// </summary>
    public class RavenClient
    {
        public Dictionary<string, string> Tags { get; } = new Dictionary<string, string>();

        public void SetTag(string key, string value)
        {
            Tags[key] = value;
        }
    }
}
