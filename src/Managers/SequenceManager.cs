using ZalbeRel.DataModel;
using ZalbeRel.Network;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalbeRel.Managers
{
    public class SequenceManager
    {
        private List<SegmentDataClass> segments;
        private HashSet<int> universes = new HashSet<int>();
        private List<SocketManager> sockets = new List<SocketManager>();
        private bool playback;

        /// <summary>
        /// Collects the distinct DMX universes and keeps only the sockets the socket registry
        /// currently has for them. Universes with no socket are silently skipped.
        /// </summary>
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
                    if(socketForUniverse != null)
                    {
                        sockets.Add(socketForUniverse);
                    }
                }
            }
        }

        /// <summary>
        /// True only when every universe used by the segments has a DMX socket among those captured
        /// by SetupSegments, so it must be called after that method. An empty segment list gives
        /// false.
        /// </summary>
        public bool HaveNeededDMXCubes()
        {
            // Universes are recomputed from the stored segments, in case that list changed since
            // setup.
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

        void RunSegments()
        {

        }

        public void RunSequence()
        {
            
        }

        public static readonly SequenceManager Manager = new SequenceManager();
    }
}
