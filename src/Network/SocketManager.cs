/*
 * Connect opens a TCP connection with a time limit, sets up a line writer, resets the answer
 * counters and starts a background thread that reads the cube's lines. Each sender holds sendLock
 * for its whole exchange, so at most one request waits for an answer at a time. The counters and
 * the waited answer are guarded by responseLock, and the reader thread wakes a waiting sender with
 * PulseAll. When reading ends or a write fails, Disconnected marks that connection lost and raises
 * statusChanged with false; after Disconnect, Connect no longer connects.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ZalbeRel.DataModel;

namespace ZalbeRel.Network
{
    /// <summary>
    /// One TCP connection to a cube. Messages go out one per line; the cube answers every line
    /// with one line, in order. SendMessage waits for that answer only when asked to.
    /// </summary>
    public class SocketManager
    {
        public string host;
        public int port;
        public string cubeName;
        public CubeType cubeType;
        public int universe;
        public bool isConnected = false;
        public bool scriptUploaded = false;

        // Raised when the connection is made or lost.
        public delegate void StatusChanged(bool isConnected, SocketManager socket);
        public StatusChanged statusChanged;

        private const int connectTimeout = 2000;
        private const int responseTimeout = 5000;

        private TcpClient client;
        private StreamWriter writer;
        private readonly object sendLock = new object();
        private readonly object responseLock = new object();

        // Lines sent and answers received on the current connection. Answer N belongs to line N.
        private long sentCount = 0;
        private long receivedCount = 0;
        private long waitingFor = 0;
        private string waitedResponse;
        // Set once the cube is dropped from the cube list; it is not connected again.
        private bool dropped = false;

        public SocketManager(string host, int port, CubeType cubeType, string cubeName, int universe)
        {
            this.host = host;
            this.port = port;
            this.cubeType = cubeType;
            this.cubeName = cubeName;
            this.universe = universe;
        }

        /// <summary>
        /// Tries once to connect; true when connected.
        /// </summary>
        public bool Connect()
        {
            // An existing connection returns true without opening another socket, and a dropped
            // socket returns false.
            if (isConnected || dropped) { return isConnected; }
            TcpClient newClient = new TcpClient();
            try
            {
                // If the connection is not made within connectTimeout (2000 ms), the client is
                // closed and false returned; a refused connection surfaces as an exception from
                // Wait, caught below.
                if (!newClient.ConnectAsync(host, port).Wait(connectTimeout))
                {
                    newClient.Close();
                    return false;
                }
            }
            catch (Exception)
            {
                newClient.Close();
                return false;
            }

            NetworkStream stream = newClient.GetStream();
            lock (sendLock)
            {
                // Disconnect sets dropped under this same lock, so a Disconnect that ran during
                // the attempt makes this new connection close instead of going live.
                if (dropped)
                {
                    newClient.Close();
                    return false;
                }
                client = newClient;
                writer = new StreamWriter(stream, new UTF8Encoding(false));
                writer.NewLine = "\n";
                writer.AutoFlush = true;
                lock (responseLock)
                {
                    // The counts restart for each connection, so the first line sent on this
                    // stream is matched with the first answer read from it.
                    sentCount = 0;
                    receivedCount = 0;
                    waitingFor = 0;
                }
                isConnected = true;
            }

            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            // The thread is given this connection's client, so when it ends, Disconnected ignores
            // it if a newer connection has replaced it.
            Thread readThread = new Thread(() => ReadAnswers(newClient, reader));
            readThread.IsBackground = true;
            readThread.Start();

            statusChanged?.Invoke(true, this);
            return true;
        }

        /// <summary>
        /// Closes the connection for good (the cube was dropped from the cube list).
        /// </summary>
        public void Disconnect()
        {
            lock (sendLock)
            {
                dropped = true;
            }
            Disconnected(client);
        }

        private void ReadAnswers(TcpClient readClient, StreamReader reader)
        {
            try
            {
                string line;
                // Every answer line is counted, including answers to messages sent without
                // waiting, so the numbering stays aligned. Example: with waitingFor at 3, only the
                // third line is kept in waitedResponse. A read error ends the loop like the end of
                // the stream.
                while ((line = reader.ReadLine()) != null)
                {
                    lock (responseLock)
                    {
                        receivedCount++;
                        if (receivedCount == waitingFor)
                        {
                            waitedResponse = line;
                        }
                        Monitor.PulseAll(responseLock);
                    }
                }
            }
            catch (Exception)
            {
            }
            Disconnected(readClient);
        }

        private void Disconnected(TcpClient lostClient)
        {
            lock (responseLock)
            {
                // Only the current connection can be lost once.
                if (lostClient == null || lostClient != client || !isConnected) { return; }
                isConnected = false;
                // This wakes a sender waiting for an answer; its loop sees isConnected false and
                // returns null.
                Monitor.PulseAll(responseLock);
            }
            lostClient.Close();
            // Handlers run on whichever thread noticed the loss: the reader thread or a sender
            // whose write failed.
            statusChanged?.Invoke(false, this);
        }

        public void SendMessage(string message, bool needsResponse)
        {
            if (needsResponse)
            {
                SendMessageForResponse(message);
            }
            else
            {
                lock (sendLock)
                {
                    Write(message);
                }
            }
        }

        /// <summary>
        /// Sends the message and returns the cube's answer, or null when not connected or no
        /// answer came in time.
        /// </summary>
        public string SendMessageForResponse(string message)
        {
            lock (sendLock)
            {
                long number;
                lock (responseLock)
                {
                    // waitingFor is set before the write, so an answer that arrives quickly is
                    // still kept. Example: after two lines have been sent, this request waits for
                    // answer 3.
                    number = sentCount + 1;
                    waitingFor = number;
                    waitedResponse = null;
                }
                if (!Write(message)) { return null; }

                // The deadline is fixed once, and each Wait gets only the time left, so repeated
                // wake-ups keep the total wait within responseTimeout (5000 ms).
                DateTime until = DateTime.Now.AddMilliseconds(responseTimeout);
                lock (responseLock)
                {
                    while (isConnected && receivedCount < number)
                    {
                        int left = (int)(until - DateTime.Now).TotalMilliseconds;
                        if (left <= 0)
                        {
                            Console.WriteLine(cubeName + ": no answer to " + message);
                            return null;
                        }
                        Monitor.Wait(responseLock, left);
                    }
                    // When the loop ended because the connection was lost before the answer
                    // arrived, the count is still short and null is returned.
                    return receivedCount >= number ? waitedResponse : null;
                }
            }
        }

        private bool Write(string message)
        {
            // The client is captured first, so a failed write reports the connection it was using.
            TcpClient current = client;
            if (!isConnected || writer == null) { return false; }
            try
            {
                writer.WriteLine(message);
                lock (responseLock)
                {
                    // sentCount moves only after a successful write, keeping it equal to the lines
                    // the cube can answer.
                    sentCount++;
                }
                return true;
            }
            catch (Exception)
            {
                Disconnected(current);
                return false;
            }
        }
    }
}
