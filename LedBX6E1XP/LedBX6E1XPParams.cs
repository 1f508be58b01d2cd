/*
 * Holds this board's connection and screen-size settings as a data contract, with defaults for a
 * network board at a fixed address and port. Order sets the order in which the settings are
 * listed, and Description gives each setting its label. Warning 1591 for missing XML comments is
 * switched off for this file.
 */
#pragma warning disable 1591

using Screen;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace LedBX6E1XP
{
    [DataContract]
    public class LedBX6E1XPParams : LedParams
    {
        private enumControlType _ControlType = enumControlType.Controller_BX_6E1XP;
        /// <summary>
        /// Network is the default, and it is the only transport for which Open and Show pass a port
        /// string, port and control type.
        /// </summary>
        private enumTransportType _TransportType = enumTransportType.SEND_MODE_NETWORK;
        private string _COMIP = "192.168.0.1";
        private int _Port = 5005;
        /// <summary>
        /// Show compares each row's area origin with these width and height values and skips any
        /// row that starts beyond them.
        /// </summary>
        private int _Width = 128;
        private int _Height = 64;

        [Order(100)]
        [Description("型号")]
        [DataMember]
        public enumControlType ControlType
        {
            get { return _ControlType; }
            set { _ControlType = value; }
        }

        [Order(101)]
        [Description("通讯模式")]
        [DataMember]
        public enumTransportType TransportType
        {
            get { return _TransportType; }
            set { _TransportType = value; }
        }

        [Order(102)]
        [Description("IP")]
        [DataMember]
        public string COMIP
        {
            get { return _COMIP; }
            set { _COMIP = value; }
        }

        [Order(103)]
        [Description("网络端口")]
        [DataMember]
        public int Port
        {
            get { return _Port; }
            set { _Port = value; }
        }

        [Order(105)]
        [Description("屏宽")]
        [DataMember]
        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        [Order(106)]
        [Description("屏高")]
        [DataMember]
        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }
    }
}
