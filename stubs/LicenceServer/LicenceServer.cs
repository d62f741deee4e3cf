// Stand-in for the licence server behind the game's fixed addresses: the channel package list
// (https) and the activation-key service (http, "checkopen" and "checkkey"). It is the proxy that
// the http_proxy / https_proxy settings point at, listening on 127.0.0.1, and it always refuses:
// checkopen answers that a key is needed (code 100), checkkey that the key is wrong (code 112),
// and any other request (the channel list's CONNECT among them) gets 403 at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace LicenceStandIn
{
    /// <summary>
    /// Serves one request per connection, each on its own task. The head is read up to the blank
    /// line, the body up to its Content-Length (after answering Expect: 100-continue), and the ac
    /// field of a POST form picks the JSON reply. Each request whose head parses is recorded in
    /// Requests, under a lock, before its answer is written. A request whose head cannot be read or
    /// parsed is dropped without a reply.
    /// </summary>
    public sealed class LicenceServer : IDisposable
    {
        readonly TcpListener listener;

        /// <summary>Requests seen, as "METHOD TARGET" with " ac=..." for form posts.</summary>
        public readonly List<string> Requests = new List<string>();

        public int Port { get; }

        LicenceServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(Accept);
        }

        /// <summary>Starts listening on 127.0.0.1 at port (0: any free port).</summary>
        public static LicenceServer Start(int port)
        {
            return new LicenceServer(port);
        }

        static void Main(string[] args)
        {
            using (LicenceServer server = Start(args.Length > 0 ? int.Parse(args[0]) : 8099))
            {
                Console.WriteLine("Licence server stand-in on 127.0.0.1:" + server.Port
                    + "; run the game with http_proxy and https_proxy set to http://127.0.0.1:" + server.Port);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        async Task Accept()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    string[] head = ReadHead(stream);
                    string[] request = head[0].Split(' ');
                    int length = 0;
                    foreach (string line in head)
                    {
                        int colon = line.IndexOf(':');
                        if (colon < 0) continue;
                        string name = line.Substring(0, colon).Trim().ToLowerInvariant(), value = line.Substring(colon + 1).Trim();
                        if (name == "content-length") length = int.Parse(value);
                        if (name == "expect" && value.ToLowerInvariant() == "100-continue") Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
                    }
                    byte[] body = new byte[length];
                    for (int read = 0; read < length;)
                    {
                        int n = stream.Read(body, read, length - read);
                        if (n == 0) break;
                        read += n;
                    }
                    string ac = request[0] == "POST" ? Field(Encoding.UTF8.GetString(body), "ac") : null;
                    lock (Requests) Requests.Add(request[0] + " " + request[1] + (ac != null ? " ac=" + ac : ""));
                    string answer = ac == "checkopen" ? "{\"code\":\"100\",\"msg\":\"key required\"}"
                        : ac == "checkkey" ? "{\"code\":\"112\",\"msg\":\"wrong key\"}" : null;
                    Console.WriteLine("licence stand-in: " + head[0] + (ac != null ? " ac=" + ac : "") + " -> " + (answer ?? "403"));
                    if (answer == null)
                    {
                        Write(stream, "HTTP/1.1 403 Forbidden\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                        return;
                    }
                    byte[] json = Encoding.UTF8.GetBytes(answer);
                    Write(stream, "HTTP/1.1 200 OK\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: "
                        + json.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(json, 0, json.Length);
                }
                catch (Exception e) when (e is IOException || e is FormatException || e is IndexOutOfRangeException)
                {
                }
            }
        }

        /// <summary>The request line and header lines, up to the blank line.</summary>
        static string[] ReadHead(Stream stream)
        {
            List<byte> bytes = new List<byte>();
            while (bytes.Count < 4 || bytes[bytes.Count - 4] != '\r' || bytes[bytes.Count - 3] != '\n'
                || bytes[bytes.Count - 2] != '\r' || bytes[bytes.Count - 1] != '\n')
            {
                int b = stream.ReadByte();
                if (b < 0) throw new IOException("connection closed");
                bytes.Add((byte)b);
            }
            return Encoding.ASCII.GetString(bytes.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        static string Field(string form, string name)
        {
            foreach (string pair in form.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0 && WebUtility.UrlDecode(pair.Substring(0, eq)) == name) return WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return null;
        }

        static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
