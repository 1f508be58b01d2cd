using System.ComponentModel;

namespace Led5E2
{
    ///<summary>
    ///  控制器类型
    /// </summary>
    public enum enumControlType
    {
        /// <summary>
        /// 5AT
        /// </summary>
        [Description("BX_5AT")]
        Controller_BX_5AT = 0x0051,

        /// <summary>
        /// 5A0
        /// </summary>
        [Description("BX_5A0")]
        Controller_BX_5A0 = 0x0151,

        /// <summary>
        /// 5A1
        /// </summary>
        [Description("BX_5A1")]
        Controller_BX_5A1 = 0x0251,

        /// <summary>
        /// 5A2
        /// </summary>
        [Description("BX_5A2")]
        Controller_BX_5A2 = 0x0351,

        /// <summary>
        /// 5A3
        /// </summary>
        [Description("BX_5A3")]
        Controller_BX_5A3 = 0x0451,

        /// <summary>
        /// 5A4
        /// </summary>
        [Description("BX_5A4")]
        Controller_BX_5A4 = 0x0551,

        /// <summary>
        /// 5A1 - wifi
        /// </summary>
        [Description("BX_5A1_WIFI")]
        Controller_BX_5A1_WIFI = 0x0651,

        /// <summary>
        /// 5A2 - wifi
        /// </summary>
        [Description("BX_5A2_WIFI")]
        Controller_BX_5A2_WIFI = 0x0751,

        /// <summary>
        /// 5A4 - wifi
        /// </summary>
        [Description("BX_5A4_WIFI")]
        Controller_BX_5A4_WIFI = 0x0851,

        /// <summary>
        /// 5A
        /// </summary>
        [Description("BX_5A")]
        Controller_BX_5A = 0x0951,

        /// <summary>
        /// 5A2 - RF
        /// </summary>
        [Description("BX_5A2_RF")]
        Controller_BX_5A2_RF = 0x1351,

        /// <summary>
        /// 5A4 - RF
        /// </summary>
        [Description("BX_5A4_RF")]
        Controller_BX_5A4_RF = 0x1551,

        /// <summary>
        /// 5AT - wifi
        /// </summary>
        [Description("BX_5AT_WIFI")]
        Controller_BX_5AT_WIFI = 0x1651,

        /// <summary>
        /// 5AL
        /// </summary>
        [Description("BX_5AL")]
        Controller_BX_5AL = 0x1851,

        /// <summary>
        /// AX_AT
        /// </summary>
        [Description("AX_AT")]
        Controller_AX_AT = 0x2051,

        /// <summary>
        /// AX_A0
        /// </summary>
        [Description("AX_A0")]
        Controller_AX_A0 = 0x2151,

        /// <summary>
        /// 5MT
        /// </summary>
        [Description("BX_5MT")]
        Controller_BX_5MT = 0x0552,

        /// <summary>
        /// 5M1
        /// </summary>
        [Description("BX_5M1")]
        Controller_BX_5M1 = 0x0052,

        /// <summary>
        /// 5M1X
        /// </summary>
        [Description("BX_5M1X")]
        Controller_BX_5M1X = 0x0152,

        /// <summary>
        /// 5M2
        /// </summary>
        [Description("BX_5M2")]
        Controller_BX_5M2 = 0x0252,

        /// <summary>
        /// 5M3
        /// </summary>
        [Description("BX_5M3")]
        Controller_BX_5M3 = 0x0352,

        /// <summary>
        /// 5M4
        /// </summary>
        [Description("BX_5M4")]
        Controller_BX_5M4 = 0x0452,

        /// <summary>
        /// 5E1
        /// </summary>
        [Description("BX_5E1")]
        Controller_BX_5E1 = 0x0154,

        /// <summary>
        /// 5E2
        /// </summary>
        [Description("BX_5E2")]
        Controller_BX_5E2 = 0x0254,

        /// <summary>
        /// 5E3
        /// </summary>
        [Description("BX_5E3")]
        Controller_BX_5E3 = 0x0354,

        /// <summary>
        /// 5UT
        /// </summary>
        [Description("BX_5UT")]
        Controller_BX_5UT = 0x0055,

        /// <summary>
        /// 5U0
        /// </summary>
        [Description("BX_5U0")]
        Controller_BX_5U0 = 0x0155,

        /// <summary>
        /// 5U1
        /// </summary>
        [Description("BX_5U1")]
        Controller_BX_5U1 = 0x0255,

        /// <summary>
        /// 5U2
        /// </summary>
        [Description("BX_5U2")]
        Controller_BX_5U2 = 0x0355,

        /// <summary>
        /// 5U3
        /// </summary>
        [Description("BX_5U3")]
        Controller_BX_5U3 = 0x0455,

        /// <summary>
        /// 5U4
        /// </summary>
        [Description("BX_5U4")]
        Controller_BX_5U4 = 0x0555,

        /// <summary>
        /// 5U5
        /// </summary>
        [Description("BX_5U5")]
        Controller_BX_5U5 = 0x0655,

        /// <summary>
        /// 5U
        /// </summary>
        [Description("BX_5U")]
        Controller_BX_5U = 0x0755,

        /// <summary>
        /// 5UL
        /// </summary>
        [Description("BX_5UL")]
        Controller_BX_5UL = 0x0855,

        /// <summary>
        /// AX_UL
        /// </summary>
        [Description("AX_UL")]
        Controller_AX_UL = 0x2055,

        /// <summary>
        /// AX_UT
        /// </summary>
        [Description("AX_UT")]
        Controller_AX_UT = 0x2155,

        /// <summary>
        /// AX_U0
        /// </summary>
        [Description("AX_U0")]
        Controller_AX_U0 = 0x2255,

        /// <summary>
        /// AX_U1
        /// </summary>
        [Description("AX_U1")]
        Controller_AX_U1 = 0x2355,

        /// <summary>
        /// AX_U2
        /// </summary>
        [Description("AX_U2")]
        Controller_AX_U2 = 0x2455,

        /// <summary>
        /// 5Q0
        /// </summary>
        [Description("BX_5Q0")]
        Controller_BX_5Q0 = 0x0056,

        /// <summary>
        /// 5Q1
        /// </summary>
        [Description("BX_5Q1")]
        Controller_BX_5Q1 = 0x0156,

        /// <summary>
        /// 5Q2
        /// </summary>
        [Description("BX_5Q2")]
        Controller_BX_5Q2 = 0x0256,

        /// <summary>
        /// 5Q0P
        /// </summary>
        [Description("BX_5Q0P")]
        Controller_BX_5Q0P = 0x1056,

        /// <summary>
        /// 5Q1P
        /// </summary>
        [Description("BX_5Q1P")]
        Controller_BX_5Q1P = 0x1156,

        /// <summary>
        /// 5Q2P
        /// </summary>
        [Description("BX_5Q2P")]
        Controller_BX_5Q2P = 0x1256,

        /// <summary>
        /// 5QL
        /// </summary>
        [Description("BX_5QL")]
        Controller_BX_5QL = 0x1356,

        /// <summary>
        /// 5QS1
        /// </summary>
        [Description("BX_5QS1")]
        Controller_BX_5QS1 = 0x0157,

        /// <summary>
        /// 5QS2
        /// </summary>
        [Description("BX_5QS2")]
        Controller_BX_5QS2 = 0x0257,

        /// <summary>
        /// 5QS
        /// </summary>
        [Description("BX_5QS")]
        Controller_BX_5QS = 0x0357,

        /// <summary>
        /// 5QS1P
        /// </summary>
        [Description("BX_5QS1P")]
        Controller_BX_5QS1P = 0x1157,

        /// <summary>
        /// 5QS2P
        /// </summary>
        [Description("BX_5QS2P")]
        Controller_BX_5QS2P = 0x1257,

        /// <summary>
        /// 5QSP
        /// </summary>
        [Description("BX_5QSP")]
        Controller_BX_5QSP = 0x1357,

        /// <summary>
        /// 6E1
        /// </summary>
        [Description("BX_6E1")]
        Controller_BX_6E1 = 0x0174,

        /// <summary>
        /// 6E2
        /// </summary>
        [Description("BX_6E2")]
        Controller_BX_6E2 = 0x0274,

        /// <summary>
        /// 6E3
        /// </summary>
        [Description("BX_6E3")]
        Controller_BX_6E3 = 0x0374,

        /// <summary>
        /// 6Q1
        /// </summary>
        [Description("BX_6Q1")]
        Controller_BX_6Q1 = 0x0166,

        /// <summary>
        /// 6Q2
        /// </summary>
        [Description("BX_6Q2")]
        Controller_BX_6Q2 = 0x0266,

        /// <summary>
        /// 6Q2L
        /// </summary>
        [Description("BX_6Q2L")]
        Controller_BX_6Q2L = 0x0466,

        /// <summary>
        /// 6Q3
        /// </summary>
        [Description("BX_6Q3")]
        Controller_BX_6Q3 = 0x0366,

        /// <summary>
        /// 6Q3L
        /// </summary>
        [Description("BX_6Q3L")]
        Controller_BX_6Q3L = 0x0566
    }
}
