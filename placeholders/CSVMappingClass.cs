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
    public class CSVMappingClass
    {
        public string InputName;
        public object InputData;
        public string Field;
        public Type FieldType;
        public CSVDataType CSVDataType;
    }
}
