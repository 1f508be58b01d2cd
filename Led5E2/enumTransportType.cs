using System.ComponentModel;

namespace Led5E2
{
    /// <summary>
    /// Values skip 3 and 4, so members cannot come from a running index; display text is the
    /// Description, e.g. SEND_MODE_SERVER_2G shows "ONBON-GPRS".
    /// </summary>
    public enum enumTransportType
    {
        /// <summary>
        /// 串口
        /// </summary>
        [Description("串口")]
        SEND_MODE_SERIALPORT = 0,
        /// <summary>
        /// GPRS
        /// </summary>
        [Description("GPRS")]
        SEND_MODE_GPRS = 1,
        /// <summary>
        /// TCP
        /// </summary>
        [Description("TCP")]
        SEND_MODE_NETWORK = 2,
        /// <summary>
        /// 2G
        /// </summary>
        [Description("ONBON-GPRS")]
        SEND_MODE_SERVER_2G = 5,
        /// <summary>
        /// 3G
        /// </summary>
        [Description("ONBON-3G")]
        SEND_MODE_SERVER_3G = 6
    }
}
