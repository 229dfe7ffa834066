// Stand-in for the game's gate and game servers: frames as the client reads and writes them, one player kept in memory;
// and the web log-in the phone's SDKs ask (a JSON answer with the token and the server list).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Msg;

namespace GameServer
{
    /// <summary>One reply: a message id and the Msg object to send.</summary>
    public struct Reply
    {
        public MsgId Id;
        public object Body;
        public Reply(MsgId id, object body) { Id = id; Body = body; }
    }

    public class Server
    {
        readonly TcpListener gate;
        readonly TcpListener game;
        readonly TcpListener web;
        readonly Handlers handlers;
        volatile bool running = true;
        public readonly List<MsgId> Received = new List<MsgId>();

        public Server(string host, int gatePort, int gamePort, PlayerState state, int webPort = 0)
        {
            IPAddress address = IPAddress.Parse(host);
            gate = new TcpListener(address, gatePort);
            game = new TcpListener(address, gamePort);
            web = new TcpListener(address, webPort);
            gate.Start();
            game.Start();
            web.Start();
            handlers = new Handlers(state, host, GamePort);
            Accept(gate, "gate");
            Accept(game, "game");
            Accept(web, "web");
        }

        public int GatePort { get { return ((IPEndPoint)gate.LocalEndpoint).Port; } }
        public int GamePort { get { return ((IPEndPoint)game.LocalEndpoint).Port; } }
        public int WebPort { get { return ((IPEndPoint)web.LocalEndpoint).Port; } }

        public void Stop()
        {
            running = false;
            gate.Stop();
            game.Stop();
            web.Stop();
        }

        /// <summary>One HTTP GET of the web log-in (/client/login/…?openid=…): the token and the server list as JSON.</summary>
        void ServeWeb(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string request = reader.ReadLine() ?? "";
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                Console.WriteLine("[web] <- " + request);
                string target = request.Split(' ').Length > 1 ? request.Split(' ')[1] : "";
                string body = handlers.WebLogin(target);
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + bytes.Length + "\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        void Accept(TcpListener listener, string name)
        {
            Thread t = new Thread(() =>
            {
                while (running)
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); }
                    catch (SocketException) { return; }
                    catch (ObjectDisposedException) { return; }
                    Thread c = new Thread(() => { if (name == "web") ServeWeb(client); else Serve(client, name); }) { IsBackground = true };
                    c.Start();
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        static bool ReadExactly(Stream s, byte[] buf, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = s.Read(buf, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        /// <summary>Client frames: [u16 BE body length][u16 BE id][base64 of the protobuf body].</summary>
        void Serve(TcpClient client, string name)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                byte[] head = new byte[4];
                // The game connection is told of a repair as its end time passes, with no request to answer.
                bool open = true;
                if (name == "game")
                    new Thread(() =>
                    {
                        try
                        {
                            while (running && open)
                            {
                                Thread.Sleep(100);
                                List<Reply> ended;
                                lock (handlers) ended = handlers.EndRepairs();
                                Send(stream, ended, name);
                            }
                        }
                        catch (IOException) { }
                        catch (ObjectDisposedException) { }
                    }) { IsBackground = true }.Start();
                try
                {
                    while (running && ReadExactly(stream, head, 4))
                    {
                        int length = (head[0] << 8) | head[1];
                        MsgId id = (MsgId)((head[2] << 8) | head[3]);
                        byte[] text = new byte[length];
                        if (!ReadExactly(stream, text, length)) break;
                        byte[] body = length == 0 ? new byte[0] : Convert.FromBase64String(Encoding.UTF8.GetString(text));
                        lock (Received) Received.Add(id);
                        Console.WriteLine("[" + name + "] <- " + id + " (" + body.Length + " bytes)");
                        List<Reply> replies;
                        lock (handlers) replies = handlers.Handle(id, body);
                        Send(stream, replies, name);
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
                open = false;
            }
        }

        static void Send(NetworkStream stream, List<Reply> replies, string name)
        {
            lock (stream)
                foreach (Reply r in replies)
                {
                    byte[] frame = Frame(r);
                    stream.Write(frame, 0, frame.Length);
                    Console.WriteLine("[" + name + "] -> " + r.Id);
                }
        }

        /// <summary>Server frames: [u16 BE 2 + payload length][u16 BE id][protobuf payload].</summary>
        public static byte[] Frame(Reply r)
        {
            byte[] payload = Serialize(r.Body);
            int length = 2 + payload.Length;
            byte[] frame = new byte[2 + length];
            frame[0] = (byte)(length >> 8); frame[1] = (byte)length;
            frame[2] = (byte)((int)r.Id >> 8); frame[3] = (byte)r.Id;
            Array.Copy(payload, 0, frame, 4, payload.Length);
            return frame;
        }

        public static byte[] Serialize(object msg)
        {
            if (msg == null) return new byte[0];
            MethodInfo m = msg.GetType().GetMethod("Serialize", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(Stream), msg.GetType() }, null);
            using (MemoryStream ms = new MemoryStream())
            {
                m.Invoke(null, new object[] { ms, msg });
                return ms.ToArray();
            }
        }

        public static T Parse<T>(byte[] body) where T : new()
        {
            T msg = new T();
            MethodInfo m = typeof(T).GetMethod("Deserialize", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(Stream), typeof(T) }, null);
            using (MemoryStream ms = new MemoryStream(body)) m.Invoke(null, new object[] { ms, msg });
            return msg;
        }

        public static int Main(string[] args)
        {
            string host = "127.0.0.1";
            int gatePort = 9100, gamePort = 9101, webPort = 9102;
            string data = Path.Combine(AppContext.BaseDirectory, "player.txt");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--host": host = args[i + 1]; break;
                    case "--gate-port": gatePort = int.Parse(args[i + 1]); break;
                    case "--game-port": gamePort = int.Parse(args[i + 1]); break;
                    case "--web-port": webPort = int.Parse(args[i + 1]); break;
                    case "--player": data = args[i + 1]; break;
                    case "--clock": Handlers.Clock = args[i + 1]; break;
                    default: throw new ArgumentException("unknown option " + args[i]);
                }
            }
            Server server = new Server(host, gatePort, gamePort, PlayerState.Load(data), webPort);
            Console.WriteLine("gate " + host + ":" + server.GatePort + ", game " + host + ":" + server.GamePort + ", web " + host + ":" + server.WebPort);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
