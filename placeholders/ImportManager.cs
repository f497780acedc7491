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
namespace ZalbeRel.Managers
{
    public class ImportManager
    {
        public static void ImportStash(string filePath) { throw new System.NotImplementedException(); }
        public static void ExportStash(string filePath) { throw new System.NotImplementedException(); }
    }
}
