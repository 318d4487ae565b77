/*
 * Formats byte counts in binary steps of 1024 with at most one decimal, using the invariant
 * culture so the separator is always a dot.
 */
using System.Globalization;

namespace Zi
{
    public static class StringHelpers
    {
        /// <summary>
        /// 512 gives "512 B", 1536 gives "1.5 KB", 2411724 gives "2.3 MB".
        /// </summary>
        public static string ToReadableSize(long bytes)
        {
            if (bytes < 1024)
            {
                return bytes + " B";
            }
            if (bytes < 1024 * 1024)
            {
                return (bytes / 1024.0).ToString("0.#", CultureInfo.InvariantCulture) + " KB";
            }
            // Anything of 1024 KB or more stays in MB: 1048576 gives "1 MB".
            return (bytes / (1024.0 * 1024.0)).ToString("0.#", CultureInfo.InvariantCulture) + " MB";
        }
    }
}
