using System.ComponentModel;

namespace Led5E2
{
    /// <summary>
    /// Values start at 1, so default(enumPixelMode) is 0 and matches no member.
    /// </summary>
    public enum enumPixelMode
    {
        /// <summary>
        /// R+G
        /// </summary>
        [Description("R+G")]
        R_G = 1,
        /// <summary>
        /// G+R
        /// </summary>
        [Description("G+R")]
        G_R = 2,
    }
}
