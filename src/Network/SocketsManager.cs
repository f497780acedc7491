/*
 * Keeps one connection object for each cube entry in the CubeAddresses setting, and runs a single
 * background thread that connects any that are down. ConnectSockets rebuilds the list under a
 * lock, reuses the socket of each unchanged entry, and disconnects the sockets whose entry is
 * gone. The first call starts the thread and later calls wake it. The thread retries every 3
 * seconds, or at once when woken, and skips connecting while paused. Each socket's status events
 * are passed on through socketsStatusChanged, and lookups work on a copy of the list taken under
 * the lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using ZalbeRel.DataModel;
using ZalbeRel.Properties;

namespace ZalbeRel.Network
{
    /// <summary>
    /// Singleton holding the connections to the cubes named in the CubeAddresses setting
    /// ("host:port|CubeType|name|universe" per entry). Lost cubes are connected again every few
    /// seconds unless attempts are paused.
    /// </summary>
    public class SocketsManager
    {
        public static readonly SocketsManager Manager = new SocketsManager();

        public delegate void SocketsStatusChanged(bool isConnected, SocketManager socket);
        public SocketsStatusChanged socketsStatusChanged;

        private const int reconnectInterval = 3000;

        private List<SocketManager> sockets = new List<SocketManager>();
        /// <summary>
        /// Keyed by the exact setting string, so any change to an entry, even to its name, creates
        /// a new socket and drops the old one.
        /// </summary>
        private Dictionary<string, SocketManager> socketsByEntry = new Dictionary<string, SocketManager>();
        private bool pauseAttempts = false;
        private Thread connectThread;
        /// <summary>
        /// Cuts the reconnect wait short; being auto-reset, one Set wakes the thread once.
        /// </summary>
        private readonly AutoResetEvent attemptNow = new AutoResetEvent(false);

        /// <summary>
        /// Builds the cube list from the setting and starts connecting in the background.
        /// Called again, it reads the setting anew and drops the cubes no longer named there.
        /// </summary>
        public void ConnectSockets()
        {
            List<SocketManager> droppedSockets = new List<SocketManager>();
            lock (sockets)
            {
                // Cubes whose entry is unchanged keep their connection.
                Dictionary<string, SocketManager> keptSockets = new Dictionary<string, SocketManager>();
                if (Settings.Default.CubeAddresses != null)
                {
                    foreach (string entry in Settings.Default.CubeAddresses)
                    {
                        SocketManager socket;
                        // A repeated entry is kept only once and shares one socket.
                        if (keptSockets.ContainsKey(entry)) { continue; }
                        if (!socketsByEntry.TryGetValue(entry, out socket))
                        {
                            socket = SocketFromSetting(entry);
                            if (socket == null) { continue; }
                            socket.statusChanged += SocketStatusChanged;
                        }
                        keptSockets[entry] = socket;
                    }
                }
                // Collected before the list is replaced; these sockets are disconnected and
                // unsubscribed only after the lock is released.
                droppedSockets = sockets.FindAll(x => !keptSockets.ContainsValue(x));
                socketsByEntry = keptSockets;
                sockets.Clear();
                sockets.AddRange(keptSockets.Values);
            }
            foreach (SocketManager socket in droppedSockets)
            {
                socket.Disconnect();
                socket.statusChanged -= SocketStatusChanged;
            }

            if (connectThread == null)
            {
                connectThread = new Thread(AttemptToConnect);
                connectThread.IsBackground = true;
                connectThread.Start();
            }
            else
            {
                attemptNow.Set();
            }
        }

        private SocketManager SocketFromSetting(string entry)
        {
            // e.g. "127.0.0.1:47001|BravovoShow|Bravovo Cube|0"
            string[] parts = entry.Split('|');
            int colon = parts[0].LastIndexOf(':');
            // ConnectSockets skips entries that have no type part or no colon before the port.
            if (parts.Length < 2 || colon < 0)
            {
                return null;
            }
            string host = parts[0].Substring(0, colon);
            int port = Convert.ToInt32(parts[0].Substring(colon + 1));
            CubeType type = (CubeType)Enum.Parse(typeof(CubeType), parts[1]);
            // Without a name, the host:port text is used as the name; without a universe, the
            // universe is 0.
            string name = parts.Length > 2 ? parts[2] : parts[0];
            int universe = parts.Length > 3 ? Convert.ToInt32(parts[3]) : 0;
            return new SocketManager(host, port, type, name, universe);
        }

        private void AttemptToConnect()
        {
            while (true)
            {
                if (!pauseAttempts)
                {
                    // Works on a copy, so Connect runs without holding the list lock and
                    // ConnectSockets can replace the list meanwhile.
                    foreach (SocketManager socket in AllSockets())
                    {
                        if (!socket.isConnected)
                        {
                            socket.Connect();
                        }
                    }
                }
                // Waits up to 3000 ms, but returns early when attemptNow is set.
                attemptNow.WaitOne(reconnectInterval);
            }
        }

        private void SocketStatusChanged(bool isConnected, SocketManager socket)
        {
            socketsStatusChanged?.Invoke(isConnected, socket);
        }

        public void PauseAttemptingToConnect(bool pause)
        {
            pauseAttempts = pause;
            if (!pause)
            {
                // Resuming retries at once instead of waiting out the rest of the interval.
                attemptNow.Set();
            }
        }

        private List<SocketManager> AllSockets()
        {
            lock (sockets)
            {
                return new List<SocketManager>(sockets);
            }
        }

        public List<SocketManager> GetConnectedSockets()
        {
            return AllSockets().FindAll(x => x.isConnected);
        }

        /// <summary>
        /// The cube that fires cues (not a DMX cube), preferring a connected one; null when the
        /// setting names none.
        /// </summary>
        public SocketManager GetFiringCube()
        {
            List<SocketManager> firingCubes = AllSockets().FindAll(x => x.cubeType != CubeType.DMX);
            return firingCubes.FirstOrDefault(x => x.isConnected) ?? firingCubes.FirstOrDefault();
        }

        public SocketManager GetDMXSocketForUniverse(int universe)
        {
            // Only connected DMX cubes count; the result is null when none has that universe.
            return GetConnectedSockets().FirstOrDefault(x => x.cubeType == CubeType.DMX && x.universe == universe);
        }
    }
}
