using System;
using ZalbeRel.DataModel;
using ZalbeRel.Network;

namespace ZalbeRel.Managers
{
    /// <summary>
    /// Status of a step cue while step firing (stored in CueDataClass.Status).
    /// </summary>
    public static class FiringStatusEnum
    {
        public const int notFired = 0;
        public const int fired = 1;
        public const int cleanUp = 2;
    }

    /// <summary>
    /// Singleton that sends fire codes of the selected module to the firing cube.
    /// </summary>
    public class FiringManager
    {
        public static readonly FiringManager Manager = new FiringManager();

        // The module whose codes Fire, AllFire and RapidFire send.
        public HardwareDataClass module;

        /// <summary>
        /// Sends a fire code to the firing cube; nothing happens when no cube is connected.
        /// </summary>
        public void Send(string code)
        {
            SocketManager cube = SocketsManager.Manager.GetFiringCube();
            if (cube != null && cube.isConnected)
            {
                cube.SendMessage(code, false);
            }
        }

        public void Fire(int area, int cue)
        {
            Send(module.IRCode(area, cue).ToString());
        }

        public void AllFire(int area)
        {
            Send(module.AllFireCode(area).ToString());
        }

        public void RapidFire(int area)
        {
            // Same rapid code as a Rapid cue on this module (CueDataClass.Code).
            if (module.moduleType() == ModuleType.bilusocnDC24A)
            {
                Send(module.RapidFireCode(area, DC24ARapid.oneTo24, 3).ToString());
            }
            else
            {
                Send(module.RapidFireCode(area).ToString());
            }
        }
    }
}
