// Stand-in for the game's servers: the HTTP loop that the center and update servers share.
using System;
using System.Net;
using System.Threading;

namespace Servers
{
    /// <summary>
    /// Answers HTTP on http://127.0.0.1:port/, one request at a time, on a thread of its own.
    /// </summary>
    public abstract class HttpServer
    {
        private readonly int port;
        private HttpListener listener;
        private Thread thread;

        protected HttpServer(int port)
        {
            this.port = port;
        }

        public void Start()
        {
            HttpListener own = new HttpListener();
            own.Prefixes.Add("http://127.0.0.1:" + port + "/");
            own.Start();
            listener = own;
            thread = new Thread(() => Run(own)) { IsBackground = true, Name = GetType().Name };
            thread.Start();
        }

        public void Stop()
        {
            if (listener == null)
                return;
            listener.Close();
            thread.Join(2000);
            listener = null;
        }

        private void Run(HttpListener own)
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = own.GetContext();
                }
                catch (Exception)
                {
                    return; // closed
                }
                try
                {
                    Handle(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(GetType().Name + ": " + e.Message);
                    try { context.Response.Abort(); } catch (Exception) { }
                }
            }
        }

        protected abstract void Handle(HttpListenerContext context);
    }
}
