/*
 * Drives a fire script across the connected devices: UploadScriptToDevices sends the current
 * show's cues, and the start, pause, stop and bump methods broadcast control messages. The flags
 * scriptUploaded, scriptRunning and scriptPaused track state. Upload is skipped while
 * scriptUploaded is set, and only StopScript clears it, so a changed show is resent only after a
 * stop. Cube devices get fire codes from CueDataClass.Code, and other devices get the DMX cues for
 * their universe, each batch framed by SD-S and SD-E messages.
 */
using ZalbeRel.DataModel;
using ZalbeRel.Database;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalbeRel.Network;

namespace ZalbeRel.DataSync
{
    public class ScriptSyncManager
    {
        public readonly static ScriptSyncManager Manager = new ScriptSyncManager();

        /// <summary>
        /// Read fresh on every access, so each loop works with the sockets connected at that
        /// moment.
        /// </summary>
        public List<SocketManager> connectedSockets
        {
            get
            {
                return SocketsManager.Manager.GetConnectedSockets();
            }
        }

        public bool scriptUploaded = false;
        public bool scriptRunning = false;
        public bool scriptPaused = false;

        public void UploadScriptToDevices()
        {
            if (scriptUploaded) { return; }

            List<CueDataClass> allScriptCues = DatabaseManager.Instance.AllCues(DataSyncManager.Instance.currentShow, false);

            List<CueDataClass> cubeCues = allScriptCues.FindAll(x => x.CueType == (int)CueType.Cube);
            List<CueDataClass> dmxCues = allScriptCues.FindAll(x => x.CueType == (int)CueType.DMX);

            // Called with false before the upload, and StopScript calls it with true.
            SocketsManager.Manager.PauseAttemptingToConnect(false);

            foreach (SocketManager socket in connectedSockets)
            {
                if (socket.cubeType == CubeType.BravovoShow || socket.cubeType == CubeType.BravovoPro)
                {
                    if (cubeCues.Count > 0)
                    {

                        socket.SendMessage("SD-S", true);

                        // Both sets are created per device, so each cube device receives the full
                        // deduplicated script.
                        HashSet<int> firedAreas = new HashSet<int>();
                        HashSet<string> uploadedCues = new HashSet<string>();

                        foreach (CueDataClass cue in cubeCues)
                        {
                            // An All or Rapid cue fires its whole area, so later cues for that area on
                            // this device are skipped. A By Cue cue fires only its own cue.
                            if (!(firedAreas.Contains(cue.Area)))
                            {
                                if (cue.FiringType != FiringType.Cue)
                                {
                                    firedAreas.Add(cue.Area);
                                }

                                // Example: ignition 12.5 with code 26291 gives "SI|12.5,26291";
                                // the time text follows the current culture's float formatting.
                                string cueString = "SI|" + cue.IgnitionTime.ToString() + "," + cue.Code();

                                // An identical line, with the same time and code, is sent once per
                                // device, so two cues at the same time that yield one code
                                // collapse into a single line.
                                if (!(uploadedCues.Contains(cueString)))
                                {
                                    uploadedCues.Add(cueString);
                                    socket.SendMessage(cueString, false);
                                    // Each line is followed by a 300 ms sleep on the calling
                                    // thread, so 100 lines block for about 30 seconds per device.
                                    System.Threading.Thread.Sleep(300);
                                }
                            }

                        }

                        socket.SendMessage("SD-E", true);
                        socket.scriptUploaded = true;
                    }
                }
                else
                {
                    if (dmxCues.Count > 0)
                    {
                        // Only DMX cues whose universe matches the socket's universe go to that
                        // device. A device with none gets no SD-S/SD-E pair, and its
                        // scriptUploaded flag is left as it was.
                        List<CueDataClass> deviceCues = dmxCues.FindAll(x => x.DMXUniverse == socket.universe);

                        if (deviceCues.Count > 0)
                        {
                            socket.SendMessage("SD-S", true);

                            foreach (CueDataClass cue in deviceCues)
                            {
                                // Example: time 4, duration 2, channel 7, value 255 gives
                                // "SI|4,2,7,255".
                                string cueString = "SI|" + cue.IgnitionTime.ToString() + "," + cue.Duration.ToString() + "," + cue.DMXChannel + "," + cue.DMXValue;
                                socket.SendMessage(cueString, false);
                                System.Threading.Thread.Sleep(300);
                            }

                            socket.SendMessage("SD-E", true);
                            socket.scriptUploaded = true;
                        }
                    }
                }
            }

            // Set even when no device received anything, so later calls do nothing until
            // StopScript clears it.
            scriptUploaded = true;
        }

        private void SendMessageToAllSockets(string message, bool needsResponse = true)
        {
            foreach (SocketManager socket in connectedSockets)
            {
                // Each send runs on its own task, so the loop doesn't wait for replies and sends
                // can overlap. The console line is written right away.
                Task.Run(() => socket.SendMessage(message, needsResponse));
                Console.WriteLine(message);
            }
        }

        public void StartScript()
        {
            // The flags change as soon as the broadcast is queued, not after the devices confirm.
            Task.Run(() => SendMessageToAllSockets("S-START", false));
            scriptRunning = true;
            scriptPaused = false;
        }

        public void StopScript()
        {
            Task.Run(() => SendMessageToAllSockets("S-STOP", false));
            scriptUploaded = false;
            scriptRunning = false;
            scriptPaused = false;

            SocketsManager.Manager.PauseAttemptingToConnect(true);
        }

        public void PauseScript()
        {
            // Only the pause broadcast asks for a response from each device.
            Task.Run(() => SendMessageToAllSockets("S-PAUSE", true));
            scriptRunning = false;
            scriptPaused = true;
        }

        public void BumpScript(float seconds)
        {
            // Bumps are ignored unless the script is both uploaded and running, so a paused script
            // can't be bumped.
            if (!scriptUploaded || !scriptRunning) { return; }
            // Example: 2.5 is sent as "S-BUMP|002.50", and -1 as "S-BUMP|-001.00".
            Task.Run(() => SendMessageToAllSockets("S-BUMP" + "|" + seconds.ToString("000.00"), false));
        }
    }
}
