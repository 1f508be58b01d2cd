/*
 * Enumerations for the board's settings. Each value carries a Description attribute with its
 * display label, and some values have explicit numbers that are passed to the SDK.
 */
using System;
using System.ComponentModel;

namespace LedBX6E1XP
{
    public enum enumDataOE
    {
        [Description("低有效")]
        Low,
        [Description("高有效")]
        High,
    }

    public enum enumDataDA
    {
        [Description("负极性")]
        Low,
        [Description("正极性")]
        High,
    }

    public enum enumControlType
    {
        [Description("BX_6E1XP")]
        Controller_BX_6E1XP = 1382,
    }

    public enum enumBaseColor
    {
        [Description("单基色")]
        Single = 1,
        [Description("双基色")]
        Double = 2,
        [Description("全彩")]
        All = 4,
    }

    public enum enumPixelMode
    {
        [Description("R+G")]
        R_G = 1,
        [Description("G+R")]
        G_R = 2,
    }

    /// <summary>
    /// The value 2 of SEND_MODE_NETWORK is what Open and Show pass to the SDK as the control type
    /// for a network board.
    /// </summary>
    public enum enumTransportType
    {
        [Description("串口")]
        SEND_MODE_SERIALPORT = 0,
        [Description("TCP")]
        SEND_MODE_NETWORK = 2
    }
}
