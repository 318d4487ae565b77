/*
 * Keeps one TCP connection to the game server and writes each request as a line of JSON tagged
 * with a fresh sid. A background thread reads reply lines and matches each to the callback stored
 * under its sid. Connect must follow SetServer; it blocks for up to three seconds, then starts the
 * reader thread. Send callbacks and reply callbacks both go through Queue to App.Post, and pending
 * counts them until they run. gate guards current, awaiting and queued, and losing the connection
 * clears every awaited callback without calling it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using FullSerializer;

namespace Zi
{
    /// <summary>
    /// The game-server connection: one JSON object a line each way, {"sid","type","body"}. Replies
    /// reach the callback registered for their sid on the main thread.
    /// </summary>
    public class NetworkClient
    {
        public delegate void ReceiveCallback(int sid, string type, fsData body);
        public delegate void SendCallback(bool success, int sid, string type, fsData body);

        /// <summary>
        /// Connect's wait for the TCP handshake; on timeout the client is closed and isConnected
        /// stays false.
        /// </summary>
        const int connectTimeoutMs = 3000;

        /// <summary>
        /// Pairs the socket with its stream, so Lose can tell an old connection from the current
        /// one by reference and writes can lock on it.
        /// </summary>
        class Connection
        {
            public TcpClient client;
            public NetworkStream stream;
        }

        readonly object gate = new object();
        /// <summary>
        /// Reply callbacks by sid. A null callback is stored too, so its reply still clears the
        /// entry.
        /// </summary>
        readonly Dictionary<int, ReceiveCallback> awaiting = new Dictionary<int, ReceiveCallback>();
        string host;
        int port;
        Connection current;
        /// <summary>
        /// volatile, so isConnected reads the latest value without taking gate.
        /// </summary>
        volatile bool connected;
        /// <summary>
        /// Interlocked.Increment makes the first sid 1. lastSid is never reset, so sids stay unique
        /// across reconnects of one client.
        /// </summary>
        int lastSid;
        int queued;

        public bool isInited { get; private set; }

        public bool isConnected
        {
            get { return connected; }
        }

        /// <summary>
        /// Replies awaited plus answers queued for the main thread and not yet handled.
        /// </summary>
        public int pending
        {
            get
            {
                lock (gate)
                {
                    return awaiting.Count + queued;
                }
            }
        }

        /// <summary>
        /// Takes the game server's "host:port".
        /// </summary>
        public void SetServer(string address)
        {
            // The port comes after the final colon: "srv:7000" gives host "srv" and port 7000.
            // With no colon the whole string is the host. A missing or unparsable port leaves 0.
            int colon = address.LastIndexOf(':');
            host = colon < 0 ? address : address.Substring(0, colon);
            port = 0;
            if (colon >= 0)
            {
                int.TryParse(address.Substring(colon + 1), out port);
            }
            isInited = true;
        }

        /// <summary>
        /// Connects at once (or fails at once, leaving isConnected false) and starts reading replies.
        /// </summary>
        public void Connect()
        {
            // Does nothing before SetServer or while a connection is up.
            if (!isInited || connected)
            {
                return;
            }
            TcpClient client = new TcpClient();
            try
            {
                // Wait blocks the calling thread. A refused connection surfaces as an exception,
                // which the catch below handles the same as a timeout.
                if (!client.ConnectAsync(host, port).Wait(connectTimeoutMs))
                {
                    client.Close();
                    return;
                }
                // NoDelay sends each short line at once instead of holding it back to batch with
                // the next one.
                client.NoDelay = true;
            }
            catch (Exception)
            {
                client.Close();
                return;
            }

            Connection connection = new Connection { client = client, stream = client.GetStream() };
            // current and connected change together under gate, so SendAsync and Lose see them as
            // a pair.
            lock (gate)
            {
                current = connection;
                connected = true;
            }
            // The reader gets this connection, not the field, so when it ends it can only close
            // its own connection and never a later one.
            Thread reader = new Thread(() => Read(connection));
            reader.IsBackground = true;
            reader.Name = "NetworkClient reader";
            reader.Start();
        }

        public void DisConnect()
        {
            // current is read without the lock; Lose compares it again under gate, and a null does
            // nothing.
            Lose(current);
        }

        public void AuthorizeAsync(string query, ReceiveCallback callback, SendCallback sendCallback)
        {
            SendAsync("authorize", new fsData(query), callback, sendCallback);
        }

        public void SendAsync(string type, string json, ReceiveCallback callback, SendCallback sendCallback)
        {
            // A null json sends a null body. Other text must parse, or Json.Parse throws to the
            // caller before a sid is taken.
            SendAsync(type, json == null ? new fsData() : Json.Parse(json), callback, sendCallback);
        }

        public void Send(string type, fsData body, ReceiveCallback callback, SendCallback sendCallback)
        {
            // Send is the same call as SendAsync; either way the write happens on the calling
            // thread.
            SendAsync(type, body, callback, sendCallback);
        }

        /// <summary>
        /// Writes the request with a new sid; sendCallback hears whether the write went out.
        /// </summary>
        public void SendAsync(string type, fsData body, ReceiveCallback callback, SendCallback sendCallback)
        {
            int sid = Interlocked.Increment(ref lastSid);
            Dictionary<string, fsData> message = new Dictionary<string, fsData>();
            message["sid"] = new fsData((long)sid);
            message["type"] = new fsData(type);
            message["body"] = body ?? new fsData();
            // Built outside the lock. For example, sid 7 gives {"sid":7,"type":"ping","body":null}
            // followed by a newline.
            byte[] line = Encoding.UTF8.GetBytes(Json.Generate(message) + "\n");

            Connection connection;
            lock (gate)
            {
                connection = current;
                if (connection != null)
                {
                    // The callback is registered before the write, so a quick reply still finds
                    // it. With no connection nothing is registered, and the send reports failure.
                    awaiting[sid] = callback;
                }
            }

            bool success = false;
            if (connection != null)
            {
                try
                {
                    // Locking the connection keeps lines written from two threads from
                    // interleaving on the stream.
                    lock (connection)
                    {
                        connection.stream.Write(line, 0, line.Length);
                        connection.stream.Flush();
                    }
                    success = true;
                }
                catch (Exception)
                {
                    // A failed write drops the connection, which also clears awaiting, this sid's
                    // callback included.
                    Lose(connection);
                }
            }

            if (sendCallback != null)
            {
                // sendCallback always gets a null body, and it is queued whether or not the write
                // went out.
                Queue(() => sendCallback(success, sid, type, null));
            }
        }

        void Read(Connection connection)
        {
            try
            {
                // UTF-8 without a BOM, like the outgoing lines. ReadLine returns null once the
                // server closes the stream.
                StreamReader reader = new StreamReader(connection.stream, new UTF8Encoding(false));
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Receive(line);
                }
            }
            catch (Exception)
            {
                // A closed or broken socket ends the reading.
            }
            // Reached on a clean end of stream or on an error. If DisConnect already ran, this is
            // no longer current and Lose returns.
            Lose(connection);
        }

        void Receive(string line)
        {
            int sid;
            string type;
            fsData body;
            try
            {
                Dictionary<string, fsData> reply = Json.Parse(line).AsDictionary;
                // A missing key or a value of the wrong kind throws here, and the line is skipped.
                sid = (int)reply["sid"].AsInt64;
                fsData typeData = reply["type"];
                // A type that isn't a string is kept as its JSON text, so 3 becomes "3".
                type = typeData.IsString ? typeData.AsString : typeData.ToString();
                // An absent body becomes the null fsData, so a reply callback never gets a null
                // reference.
                if (!reply.TryGetValue("body", out body) || body == null)
                {
                    body = new fsData();
                }
            }
            catch (Exception)
            {
                // Not a reply: skipped.
                return;
            }

            ReceiveCallback callback;
            lock (gate)
            {
                // A sid that is not awaited (unknown, already answered, or cleared by Lose) is
                // dropped. Removing the entry makes each callback run at most once.
                if (!awaiting.TryGetValue(sid, out callback))
                {
                    return;
                }
                awaiting.Remove(sid);
            }
            if (callback != null)
            {
                Queue(() => callback(sid, type, body));
            }
        }

        /// <summary>
        /// Runs action on the main thread; pending counts it until then.
        /// </summary>
        void Queue(Action action)
        {
            lock (gate)
            {
                // Counted before posting and uncounted just before the action runs, so pending
                // includes the action until then.
                queued++;
            }
            App.Post(() =>
            {
                lock (gate)
                {
                    queued--;
                }
                action();
            });
        }

        /// <summary>
        /// Closes connection if it is the current one and drops the replies awaited on it.
        /// </summary>
        void Lose(Connection connection)
        {
            lock (gate)
            {
                // Only the current connection is closed, so an older reader thread that ends late
                // cannot cut a newer connection.
                if (connection == null || connection != current)
                {
                    return;
                }
                current = null;
                connected = false;
                // Callbacks cleared here are never called, but actions already queued still run.
                awaiting.Clear();
            }
            // Closed outside gate; closing the socket makes the reader's ReadLine fail, which ends
            // that thread.
            connection.client.Close();
        }
    }
}
