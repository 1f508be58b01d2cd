namespace Screen
{
    /// <summary>
    /// Settings of one board, saved as JSON in pms_screen.LedParam.
    /// </summary>
    public class LedParams
    {
        public string Name { get; set; }

        public string ClassName { get; set; }

        public string COMIP { get; set; }

        /// <summary>
        /// Seconds between two full redraws of the board.
        /// </summary>
        public int FreeTimeInterval { get; set; } = 15;
    }

    /// <summary>
    /// One row of a board, saved as JSON in pms_screen_row.LedRowParam.
    /// </summary>
    public class LedRowParams
    {
        public enumShowType ShowType { get; set; }

        public enumSpecifiedCondition SpecifiedCardType { get; set; }

        public enumContentType ContentType { get; set; }

        /// <summary>
        /// The area's name.
        /// </summary>
        public string Extend { get; set; }

        /// <summary>
        /// 0 shows the area's total, 1 its own part.
        /// </summary>
        public int ParkPlaceConfig { get; set; }

        /// <summary>
        /// Format string: {0} takes the count.
        /// </summary>
        public string Text { get; set; }
    }
}
