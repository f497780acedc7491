using System;

namespace ZalbeRel.Managers
{
    /// <summary>
    /// One column of an import file: its header name and first-row sample, and the property
    /// (Field) and value kind it is read into. A null Field leaves the column unread.
    /// </summary>
    public class CSVMappingClass
    {
        public string InputName;
        public object InputData;
        public string Field;
        public Type FieldType;
        public CSVDataType CSVDataType;
    }
}
