/*
 * Plain, non-persisted record of a cube's name, type, and its current and new version strings.
 */
using System;

namespace ZalbeRel.DataModel
{
    public class CubeDataClass
    {
        public string Name { get; set; }
        public CubeType Type { get; set; }
        public string CurrentVersion { get; set; }
        public string NewVersion { get; set; }
    }
}
