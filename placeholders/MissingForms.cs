// PLACEHOLDER (compile-only skeleton, to be replaced): forms the code opens
using System.Collections.Generic;
using System.Windows.Forms;
using ZalbeRel.DataModel;
using ZalbeRel.Network;
namespace ZalbeRel
{
    public class DistanceTestForm : Form { }
    public class DrataVexForm : Form { public CubeManager cubeManager; public CubeDataClass cube; }
}
