// PLACEHOLDER (compile-only skeleton, to be replaced): forms the code opens
using System.Collections.Generic;
using System.Windows.Forms;
using ZalbeRel.DataModel;
using ZalbeRel.Network;
namespace ZalbeRel
{
    public class WelcomeForm : Form { }
    public class LoginForm : Form { public bool changingAccounts; }
    public class DistanceTestForm : Form { }
    public class MusicEntryForm : Form { public ShowDataClass show; }
    public class DrataVexForm : Form { public CubeManager cubeManager; public CubeDataClass cube; }
    public class ReportViewerForm : Form { public string reportTitle; public string reportDataSource; public string reportResource; public Microsoft.Reporting.WinForms.ReportParameter[] parameters; public List<object> reportRows; }
}
