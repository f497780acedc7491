// PLACEHOLDER (compile-only skeleton, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;
using ZalbeRel.DataModel;
using ZalbeRel.Network;
using ZalbeRel.CueControls;
using ZalbeRel.Managers;
using ZalbeRel.Database;
namespace ZalbeRel.Network
{
    public class SocketsManager
    {
        public static readonly SocketsManager Manager = new SocketsManager();
        public delegate void SocketsStatusChanged(bool isConnected, SocketManager socket);
        public SocketsStatusChanged socketsStatusChanged;
        public void ConnectSockets() { throw new System.NotImplementedException(); }
        public List<SocketManager> GetConnectedSockets() { throw new System.NotImplementedException(); }
        public SocketManager GetDMXSocketForUniverse(int universe) { throw new System.NotImplementedException(); }
        public SocketManager GetFiringCube() { throw new System.NotImplementedException(); }
        public void PauseAttemptingToConnect(bool pause) { throw new System.NotImplementedException(); }
    }
}
