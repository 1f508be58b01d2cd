using System;
using System.Collections.Concurrent;

namespace Screen
{
    /// <summary>
    /// A queued display command for one board.
    /// </summary>
    public class LedCMD
    {
        public enumLedCMD ELedCMD { get; set; }

        /// <summary>
        /// The board (an AbsLed).
        /// </summary>
        public object Target { get; set; }

        /// <summary>
        /// When the command was made.
        /// </summary>
        public DateTime PenddingTime { get; set; } = DateTime.Now;

        public DateTime ExecuteTime { get; set; }

        /// <summary>
        /// On: the board is redrawn again every FreeTimeInterval seconds.
        /// </summary>
        public bool AutoRefresh { get; set; } = true;
    }

    public class FreeplaceInfo : LedCMD
    {
        /// <summary>
        /// Area name to { total, own part }.
        /// </summary>
        public static ConcurrentDictionary<string, int[]> CachedFreeplace = new ConcurrentDictionary<string, int[]>();

        public string AreaName { get; set; }

        public int Freeplace { get; set; }

        public int SubFreeplace { get; set; }
    }

    public class FreeTimeInfo : LedCMD
    {
    }
}
