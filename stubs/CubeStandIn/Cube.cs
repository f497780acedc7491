// Stand-in for a firing cube / DMX cube (the network device ZalbeRel's SocketManager talks to).
// It listens on 127.0.0.1, reads one message per line and answers every line with one line,
// keeps the script uploaded between SD-S and SD-E until S-STOP, plays it on S-START/S-PAUSE/S-BUMP,
// "fires" fire codes by printing them, and answers the version query S-VERSION.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CubeStandIn
{
    public class Cube
    {
        public const string version = "1.0.0";

        public readonly string name;
        public readonly string type;
        public int port;

        // Every message received, in order.
        public readonly List<string> received = new List<string>();
        // The script kept from the last SD-E until S-STOP: "time,code" (firing) or "time,duration,channel,value" (DMX).
        public List<string> script = new List<string>();
        // Codes fired, by the script or by a fire code message.
        public readonly List<string> fired = new List<string>();
        public string state = "stopped";

        private List<string> uploading;
        private HashSet<int> playedItems = new HashSet<int>();
        private double position = 0;
        private DateTime runningSince;
        private TcpListener listener;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private Timer playTimer;
        private readonly object cubeLock = new object();
        private TextWriter output;

        public Cube(int port, string type, string name, TextWriter output)
        {
            this.port = port;
            this.type = type;
            this.name = name;
            this.output = output;
        }

        public bool isDMX => type == "DMX";

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            // A restarted cube can take its port again at once.
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Print("listening on 127.0.0.1:" + port + " as " + type);
            Thread acceptThread = new Thread(AcceptClients);
            acceptThread.IsBackground = true;
            acceptThread.Start();
            playTimer = new Timer(o => Play(), null, 50, 50);
        }

        /// <summary>
        /// Stops listening and drops every connection, as a cube switched off.
        /// </summary>
        public void Stop()
        {
            playTimer?.Dispose();
            listener?.Stop();
            lock (clients)
            {
                foreach (TcpClient client in clients)
                {
                    client.Close();
                }
                clients.Clear();
            }
        }

        public List<string> Received()
        {
            lock (cubeLock) { return new List<string>(received); }
        }

        public List<string> Fired()
        {
            lock (cubeLock) { return new List<string>(fired); }
        }

        public void Clear()
        {
            lock (cubeLock) { received.Clear(); fired.Clear(); }
        }

        private void Print(string text)
        {
            lock (output)
            {
                output.WriteLine("[" + name + "] " + text);
                output.Flush();
            }
        }

        private void AcceptClients()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                lock (clients)
                {
                    clients.Add(client);
                }
                Thread clientThread = new Thread(() => Serve(client));
                clientThread.IsBackground = true;
                clientThread.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            Print("connected: " + client.Client.RemoteEndPoint);
            try
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false));
                writer.NewLine = "\n";
                writer.AutoFlush = true;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    writer.WriteLine(Handle(line));
                }
            }
            catch (Exception)
            {
            }
            client.Close();
            lock (clients)
            {
                clients.Remove(client);
            }
            Print("disconnected");
        }

        /// <summary>
        /// Acts on one message and returns the answer line.
        /// </summary>
        public string Handle(string message)
        {
            Print("< " + message);
            lock (cubeLock)
            {
                received.Add(message);

                if (message == "SD-S")
                {
                    uploading = new List<string>();
                    return "OK";
                }
                if (message.StartsWith("SI|"))
                {
                    if (uploading == null) { return "ERR|no SD-S"; }
                    uploading.Add(message.Substring(3));
                    return "OK";
                }
                if (message == "SD-E")
                {
                    if (uploading == null) { return "ERR|no SD-S"; }
                    script = uploading;
                    uploading = null;
                    playedItems.Clear();
                    position = 0;
                    state = "stopped";
                    Print("script stored: " + script.Count + " items");
                    return "OK";
                }
                if (message == "S-START")
                {
                    if (state != "running")
                    {
                        runningSince = DateTime.Now;
                        state = "running";
                    }
                    Print("show running from " + position.ToString("0.00", CultureInfo.InvariantCulture) + " s");
                    return "OK";
                }
                if (message == "S-PAUSE")
                {
                    position = ShowTime();
                    state = "paused";
                    Print("show paused at " + position.ToString("0.00", CultureInfo.InvariantCulture) + " s");
                    return "OK";
                }
                if (message == "S-STOP")
                {
                    // A stopped show is uploaded again before its next start.
                    state = "stopped";
                    position = 0;
                    playedItems.Clear();
                    script = new List<string>();
                    Print("show stopped, script cleared");
                    return "OK";
                }
                if (message.StartsWith("S-BUMP|"))
                {
                    double seconds = ParseNumber(message.Substring(7));
                    position += seconds;
                    Print("show bumped " + seconds.ToString("0.00", CultureInfo.InvariantCulture) + " s to " + ShowTime().ToString("0.00", CultureInfo.InvariantCulture) + " s");
                    return "OK";
                }
                if (message == "S-VERSION")
                {
                    return "VERSION|" + name + "|" + type + "|" + version;
                }
                long code;
                if (long.TryParse(message, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out code))
                {
                    fired.Add(message);
                    Print("fired code " + message);
                    return "OK";
                }
            }
            Print("unknown message");
            return "ERR|unknown";
        }

        private double ShowTime()
        {
            return state == "running" ? position + (DateTime.Now - runningSince).TotalSeconds : position;
        }

        private static double ParseNumber(string text)
        {
            double value;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) { return value; }
            double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
            return value;
        }

        /// <summary>
        /// Runs the script items whose time has come while the show runs.
        /// </summary>
        private void Play()
        {
            lock (cubeLock)
            {
                if (state != "running") { return; }
                double now = ShowTime();
                for (int i = 0; i < script.Count; i++)
                {
                    if (playedItems.Contains(i)) { continue; }
                    string item = script[i];
                    if (isDMX)
                    {
                        // time,duration,channel,value
                        string[] parts = item.Split(',');
                        if (parts.Length < 4 || ParseNumber(parts[0]) > now) { continue; }
                        playedItems.Add(i);
                        Print("DMX channel " + parts[2] + " = " + parts[3] + " for " + parts[1] + " s at " + now.ToString("0.00", CultureInfo.InvariantCulture) + " s");
                    }
                    else
                    {
                        // time,code; the code is after the last comma.
                        int comma = item.LastIndexOf(',');
                        if (comma < 0 || ParseNumber(item.Substring(0, comma)) > now) { continue; }
                        playedItems.Add(i);
                        string code = item.Substring(comma + 1);
                        fired.Add(code);
                        Print("fired code " + code + " at " + now.ToString("0.00", CultureInfo.InvariantCulture) + " s");
                    }
                }
            }
        }
    }
}
