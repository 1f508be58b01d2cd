using System.ComponentModel;

namespace Led5E2
{
    /// <summary>
    ///  点阵数据数据极性 
    /// </summary>
    public enum enumDataDA
    {
        /// <summary>
        /// 负极性
        /// </summary>
        [Description("负极性")]
        Low = 0,
        /// <summary>
        /// 正极性
        /// </summary>
        [Description("正极性")]
        High = 1
    }
    /// <summary>
    /// 使能信号极性
    /// </summary>
    public enum enumDataOE
    {
        /// <summary>
        /// 低有效
        /// </summary>
        [Description("低有效")]
        Low = 0,
        /// <summary>
        /// 高有效
        /// </summary>
        [Description("高有效")]
        High = 1
    }
}
