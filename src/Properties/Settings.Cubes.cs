using System.Collections.Specialized;
using System.Configuration;

namespace ZalbeRel.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// The cubes SocketsManager connects to, one "host:port|CubeType|name|universe" per entry
        /// (universe is used by DMX cubes).
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <string>127.0.0.1:47001|BravovoShow|Bravovo Cube|0</string>\r\n  <string>127.0.0.1:47002|DMX|DMX Cube|1</string>\r\n</ArrayOfString>")]
        public StringCollection CubeAddresses
        {
            get { return (StringCollection)this["CubeAddresses"]; }
            set { this["CubeAddresses"] = value; }
        }
    }
}
