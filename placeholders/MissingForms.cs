// PLACEHOLDER (compile-only skeleton, to be replaced): forms the code opens
using System.Collections.Generic;
using System.Windows.Forms;
using ZalbeRel.DataModel;
using ZalbeRel.Network;
namespace ZalbeRel
{
    public class ShowsForm : Form { }
    public class FieldSettingsForm : Form { }
    public class DocumentViewerForm : Form { public string documentPath; }
    public class AboutForm : Form { }
    public class CSVImportForm : Form { public string currentShowID; public string importFilePath; public bool importingCues; public string[] excludeFields; public string[] requiredFields; }
    public class StashItemEntryForm : Form { public string stashItemRecID; public bool duplicateRecord; }
    public partial class CueEntryForm { public bool stepEntry; public bool addingStep; public string stepID; public int stepOrder; }
}
