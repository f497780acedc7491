/*
 * Sends a DMX sequence of segments to DMX cubes over sockets. SetupSegments stores the segments,
 * collects their distinct universes and looks up one socket per universe, and HaveNeededDMXCubes
 * checks that every universe got one. RunSequence uploads and starts the segments in the
 * background, and StopSequence tells the same sockets to stop. SetupSegments must run before the
 * other calls, since they use segments and sockets.
 */
using ZalbeRel.DataModel;
using ZalbeRel.Network;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZalbeRel.Managers
{
    public class SequenceManager
    {
        private List<SegmentDataClass> segments;
        private HashSet<int> universes = new HashSet<int>();
        private List<SocketManager> sockets = new List<SocketManager>();
        private bool playback;

        public void SetupSegments(List<SegmentDataClass> segments)
        {
            this.segments = segments;

            // Setup Universes
            universes.Clear();
            foreach(SegmentDataClass segment in segments)
            {
                if (!universes.Contains(segment.DMXUniverse))
                {
                    universes.Add(segment.DMXUniverse);
                }
            }

            // Setup Sockets
            sockets.Clear();
            if (universes.Count > 0)
            {
                foreach (int universe in universes)
                {
                    SocketManager socketForUniverse = SocketsManager.Manager.GetDMXSocketForUniverse(universe);
                    // Universes with no socket are left out here, which HaveNeededDMXCubes then
                    // reports as false.
                    if(socketForUniverse != null)
                    {
                        sockets.Add(socketForUniverse);
                    }
                }
            }
        }

        /// <summary>
        /// True only when there is at least one segment and each of its universes has a DMX socket
        /// with that universe; no segments gives false.
        /// </summary>
        public bool HaveNeededDMXCubes()
        {
            universes.Clear();
            foreach (SegmentDataClass segment in segments)
            {
                if (!universes.Contains(segment.DMXUniverse))
                {
                    universes.Add(segment.DMXUniverse);
                }
            }

            // Have Cubes that are needed
            if (universes.Count > 0)
            {
                foreach (int universe in universes)
                {
                    SocketManager socketForUniverse = sockets.FirstOrDefault(x => x.cubeType == CubeType.DMX && x.universe == universe);
                    if (socketForUniverse == null)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each DMX cube gets the segments of its universe as a script, as ScriptSyncManager
        /// uploads DMX cues, and starts it.
        /// </summary>
        void RunSegments()
        {
            foreach (SocketManager socket in sockets)
            {
                socket.SendMessage("SD-S", true);
                foreach (SegmentDataClass segment in segments.FindAll(x => x.DMXUniverse == socket.universe))
                {
                    // Each segment line is SI| then ignition time, duration, channel and value, so
                    // 1.5, 2, 3 and 255 give SI|1.5,2,3,255.
                    socket.SendMessage("SI|" + segment.IgnitionTime.ToString() + "," + segment.Duration.ToString() + "," + segment.DMXChannel + "," + segment.DMXValue, false);
                }
                socket.SendMessage("SD-E", true);
                socket.SendMessage("S-START", false);
            }
        }

        public void RunSequence()
        {
            playback = true;
            // Runs on the thread pool, so the call returns before the uploads finish.
            Task.Run(() => RunSegments());
        }

        public void StopSequence()
        {
            // Only a sequence started by RunSequence gets S-STOP, and each socket is sent it on
            // its own task.
            if (playback)
            {
                playback = false;
                foreach (SocketManager socket in sockets)
                {
                    Task.Run(() => socket.SendMessage("S-STOP", false));
                }
            }
        }

        public static readonly SequenceManager Manager = new SequenceManager();
    }
}
