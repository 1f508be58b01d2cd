/*
 * Base class for LED board drivers: it holds a board's settings, its row settings and what was
 * last shown, and declares the open, show, close and setup steps each driver implements. Its
 * static helper turns full-width characters into half-width ones.
 */
using System.Collections.Generic;
using System.Text;

namespace Screen
{
    /// <summary>
    /// Base of every LED driver.
    /// </summary>
    public abstract class AbsLed
    {
        public LedParams Params { get; set; }

        public List<LedRowParams> RowParams { get; set; } = new List<LedRowParams>();

        /// <summary>
        /// The last full redraw.
        /// </summary>
        public LedCMD LastLedCMD { get; set; }

        public List<string> LastSendRows { get; set; } = new List<string>();

        public enumShowType LastShowType { get; set; }

        public enumSpecifiedCondition LastSpecifiedCondition { get; set; }

        public abstract void Initialize();

        public abstract void Uninitialize();

        public abstract void Open();

        public abstract void Show(List<string> rows, enumShowType showType, enumSpecifiedCondition condition);

        public abstract void Close();

        /// <summary>
        /// 全角转半角: U+3000 becomes a space, U+FF01 to U+FF5E move down by 0xFEE0.
        /// </summary>
        public static string ToDBC(string input)
        {
            // A null input gives an empty builder, so null returns an empty string.
            StringBuilder sb = new StringBuilder(input);
            for (int i = 0; i < sb.Length; i++)
            {
                if (sb[i] == '\u3000')
                {
                    sb[i] = ' ';
                }
                else if (sb[i] >= '\uFF01' && sb[i] <= '\uFF5E')
                {
                    // Full-width characters sit exactly 0xFEE0 above their ASCII forms, so
                    // full-width 'A' (U+FF21) becomes 'A' (U+0041).
                    sb[i] = (char)(sb[i] - 0xFEE0);
                }
            }
            return sb.ToString();
        }
    }
}
