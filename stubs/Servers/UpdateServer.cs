// Stand-in for the game's update server: a folder of files and its manifest, served over HTTP.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Servers
{
    /// <summary>
    /// HTTP on http://127.0.0.1:port/. GET /manifest.json lists the folder's files as they are at
    /// that moment: {"restart":restart,"files":[{"name":"configs/chinese.txt","size":n,"hash":md5}]},
    /// name being the path under the folder with '/'. GET /files/name answers the file's bytes.
    /// </summary>
    public class UpdateServer : HttpServer
    {
        /// <summary>Whether the manifest says that applying the update needs a restart.</summary>
        public volatile bool restart;

        private readonly string folder;

        public UpdateServer(int port, string folder) : base(port)
        {
            this.folder = Path.GetFullPath(folder);
        }

        protected override void Handle(HttpListenerContext context)
        {
            string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
            if (context.Request.HttpMethod != "GET")
            {
                Reply(context, 405, new byte[0], null);
            }
            else if (path == "/manifest.json")
            {
                JArray files = new JArray();
                foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                {
                    byte[] bytes = File.ReadAllBytes(file);
                    files.Add(new JObject
                    {
                        ["name"] = Path.GetRelativePath(folder, file).Replace(Path.DirectorySeparatorChar, '/'),
                        ["size"] = bytes.Length,
                        ["hash"] = Convert.ToHexString(MD5.HashData(bytes)).ToLowerInvariant(),
                    });
                }
                JObject manifest = new JObject { ["restart"] = restart, ["files"] = files };
                Reply(context, 200, new UTF8Encoding(false).GetBytes(manifest.ToString(Formatting.None)), "application/json; charset=utf-8");
            }
            else if (path.StartsWith("/files/"))
            {
                string file = Path.GetFullPath(Path.Combine(folder, path.Substring("/files/".Length)));
                if (file.StartsWith(folder + Path.DirectorySeparatorChar) && File.Exists(file))
                    Reply(context, 200, File.ReadAllBytes(file), "application/octet-stream");
                else
                    Reply(context, 404, new byte[0], null);
            }
            else
            {
                Reply(context, 404, new byte[0], null);
            }
        }

        private static void Reply(HttpListenerContext context, int status, byte[] bytes, string contentType)
        {
            HttpListenerResponse response = context.Response;
            response.StatusCode = status;
            if (contentType != null)
                response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
