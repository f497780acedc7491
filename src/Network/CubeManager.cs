using System;
using ZalbeRel.DataModel;

namespace ZalbeRel.Network
{
    /// <summary>
    /// Reads a cube's name, type and firmware version from the cube itself. The query
    /// "S-VERSION" is answered with "VERSION|name|type|version".
    /// </summary>
    public class CubeManager
    {
        public const string versionQuery = "S-VERSION";

        // The socket the cube data was last read from.
        public SocketManager socket;

        public CubeDataClass GetCubeDataFromSocket(SocketManager socket)
        {
            this.socket = socket;

            // Until the cube answers, the name and type are those of the setting.
            CubeDataClass cube = new CubeDataClass();
            cube.Name = socket.cubeName;
            cube.Type = socket.cubeType;

            string answer = socket.SendMessageForResponse(versionQuery);
            if (answer != null)
            {
                string[] parts = answer.Split('|');
                if (parts.Length >= 4 && parts[0] == "VERSION")
                {
                    cube.Name = parts[1];
                    CubeType type;
                    if (Enum.TryParse(parts[2], out type))
                    {
                        cube.Type = type;
                    }
                    cube.CurrentVersion = parts[3];
                }
            }
            return cube;
        }
    }
}
