/*
 * Holds the per-row settings for one text area as a data contract, listed in the order given by
 * Order. Show reads these settings, converted to Led5E2RowParams, to place the area, pick its font
 * and colour, and choose the effect, speed and dwell time it passes to the SDK. The defaults fit
 * the board's default 128 by 64 screen: each row is a 128 by 16 strip, so four rows stack to the
 * full height.
 */
using Screen;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace LedBX6E1XP
{
    [DataContract]
    public class LedBX6E1XPRowParams : LedRowParams
    {
        private int _AreaWidth = 128;

        private int _AreaHeight = 16;

        private string _FontName = "宋体";

        /// <summary>
        /// Show scales this by 96 / 72, so the default 12 becomes 16. A 128-wide area then takes up
        /// to 16 bytes of text before the effect is overridden.
        /// </summary>
        private int _FontSize = 12;

        /// <summary>
        /// The default is the driver's red constant, 0xFF.
        /// </summary>
        private int _FontColor = LedBX6E1XP.COLOR_RED;

        private int _AreaX;

        private int _AreaY;

        /// <summary>
        /// This value is passed to the SDK as the last argument of the area text call.
        /// </summary>
        private int _Alignment;

        /// <summary>
        /// Show passes this effect number on unchanged unless the text is too long for the area, in
        /// which case it sends 4 instead.
        /// </summary>
        private int _Stunt = 1;

        /// <summary>
        /// This value and ShowTime go to the SDK as given, with no range check here.
        /// </summary>
        private int _RunSpeed = 10;

        private int _ShowTime = 0;


        [Order(0)]
        [Description("X")]
        [DataMember]
        public int AreaX
        {
            get { return _AreaX; }
            set { _AreaX = value; }
        }

        [Order(1)]
        [Description("Y")]
        [DataMember]
        public int AreaY
        {
            get { return _AreaY; }
            set { _AreaY = value; }
        }

        [Order(2)]
        [Description("宽")]
        [DataMember]
        public int AreaWidth
        {
            get { return _AreaWidth; }
            set { _AreaWidth = value; }
        }

        [Order(3)]
        [Description("高")]
        [DataMember]
        public int AreaHeight
        {
            get { return _AreaHeight; }
            set { _AreaHeight = value; }
        }

        [Order(4)]
        [Description("字体")]
        [DataMember]
        public string FontName
        {
            get { return _FontName; }
            set { _FontName = value; }
        }

        [Order(5)]
        [Description("字体大小")]
        [DataMember]
        public int FontSize
        {
            get { return _FontSize; }
            set { _FontSize = value; }
        }

        [Order(6)]
        [Description("字体颜色")]
        [DataMember]
        public int FontColor
        {
            get { return _FontColor; }
            set { _FontColor = value; }
        }

        [Order(7)]
        [Description("是否居中")]
        [DataMember]
        public int Alignment
        {
            get { return _Alignment; }
            set { _Alignment = value; }
        }

        [Order(8)]
        [Description("特效")]
        [DataMember]
        public int Stunt
        {
            get
            {
                return _Stunt;
            }
            set
            {
                _Stunt = value;
            }
        }

        [Order(9)]
        [Description("速度")]
        [DataMember]
        public int RunSpeed
        {
            get
            {
                return this._RunSpeed;
            }
            set
            {
                this._RunSpeed = value;
            }
        }

        [Order(10)]
        [Description("停留")]
        [DataMember]
        public int ShowTime
        {
            get
            {
                return this._ShowTime;
            }
            set
            {
                this._ShowTime = value;
            }
        }
    }
}
