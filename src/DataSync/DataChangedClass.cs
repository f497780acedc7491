/*
 * Carries the names of tables in a single settable list property.
 */
using ZalbeRel.DataModel;
using System.Collections.Generic;

namespace ZalbeRel.DataSync
{
    public class DataChangedClass
    {
        public List<string> tables { get; set; }
    }
}
