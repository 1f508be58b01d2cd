/*
 * Adds a drawing area, font, alignment, effect, speed and show time to GridModel's choice
 * settings. Every setter stores its value and raises PropertyChanged with the property name
 * through GridModel, so one event carries changes from both classes. Alignment works like
 * GridModel's choices: its value setter looks up the index in AlignmentArr, and its value and text
 * getters both read the list entry at AlignmentIndex.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace PartialViewGuideDisplayScreen.Model
{
    /// <summary>
    /// Row settings for the view. Choice properties follow GridModel's index pattern.
    /// </summary>
    public class Led5E2GridModel : GridModel, INotifyPropertyChanged
    {
        #region >>> 定义INotifyPropertyChanged <<<
        /// <summary>
        /// The interface maps to this event, which hands its handlers on to GridModel's event, so
        /// they hear the setters of both classes.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged { add { base.PropertyChanged += value; } remove { base.PropertyChanged -= value; } }
        /// <summary>
        /// The event above has no field of its own, so raising it has to go through GridModel's
        /// method.
        /// </summary>
        private new void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
        }
        #endregion

        #region >>> 属性 <<<
        /// <summary>
        /// Area position and size start at 0 and take any int unchecked.
        /// </summary>
        private int areaX;
        public int AreaX
        {
            get { return areaX; }
            set { areaX = value; OnPropertyChanged("AreaX"); }
        }

        private int areaY;
        public int AreaY
        {
            get { return areaY; }
            set { areaY = value; OnPropertyChanged("AreaY"); }
        }

        private int areaWidth;
        public int AreaWidth
        {
            get { return areaWidth; }
            set { areaWidth = value; OnPropertyChanged("AreaWidth"); }
        }

        private int areaHeight;
        public int AreaHeight
        {
            get { return areaHeight; }
            set { areaHeight = value; OnPropertyChanged("AreaHeight"); }
        }

        private string fontName = "宋体";
        public string FontName
        {
            get { return fontName; }
            set { fontName = value; OnPropertyChanged("FontName"); }
        }

        private int fontSize = 12;
        public int FontSize
        {
            get { return fontSize; }
            set { fontSize = value; OnPropertyChanged("FontSize"); }
        }

        private int fontColor = 0xFF;
        public int FontColor
        {
            get { return fontColor; }
            set { fontColor = value; OnPropertyChanged("FontColor"); }
        }

        /// <summary>
        /// The order is the reverse of ParkPlaceConfigList: here "否" maps to 0 and "是" maps to 1.
        /// </summary>
        private ObservableCollection<string> alignmentList = new ObservableCollection<string>() { "否", "是" };
        public ObservableCollection<string> AlignmentList
        {
            get { return alignmentList; }
            set { alignmentList = value; OnPropertyChanged("AlignmentList"); }
        }

        private ObservableCollection<int> alignmentArr = new ObservableCollection<int>() { 0, 1 };
        public ObservableCollection<int> AlignmentArr
        {
            get { return alignmentArr; }
            set { alignmentArr = value; OnPropertyChanged("AlignmentArr"); }
        }

        private string alignmentText = string.Empty;
        public string AlignmentText
        {
            // The getter reads AlignmentList at AlignmentIndex, so index 1 gives "是"; setting the
            // text changes neither index nor value.
            get { return AlignmentList[AlignmentIndex]; }
            set { alignmentText = value; OnPropertyChanged("AlignmentText"); }
        }

        private int alignment;
        public int Alignment
        {
            // A value outside {0, 1} sets the index to -1, and this getter then throws.
            get { return AlignmentArr[AlignmentIndex]; }
            // For example, setting 1 finds index 1, raises AlignmentIndex and then Alignment, and
            // leaves AlignmentText reading "是"; no AlignmentText change is raised.
            set { alignment = value; AlignmentIndex = AlignmentArr.IndexOf(value); OnPropertyChanged("Alignment"); }
        }

        private int alignmentIndex;
        public int AlignmentIndex
        {
            get { return alignmentIndex; }
            // Setting the index directly raises only AlignmentIndex, though Alignment and
            // AlignmentText now read a different entry.
            set { alignmentIndex = value; OnPropertyChanged("AlignmentIndex"); }
        }

        //--特技效果 1~15
        private int stunt = 1;
        /// <summary>
        /// The setter stores any int; the 1~15 range is not checked here.
        /// </summary>
        public int Stunt
        {
            get { return stunt; }
            set { stunt = value; OnPropertyChanged("Stunt"); }
        }

        //--运行速度 1~99
        private int runSpeed = 10;
        /// <summary>
        /// As with Stunt, the 1~99 range is not checked by the setter.
        /// </summary>
        public int RunSpeed
        {
            get { return runSpeed; }
            set { runSpeed = value; OnPropertyChanged("RunSpeed"); }
        }

        private int showTime;
        public int ShowTime
        {
            get { return showTime; }
            set { showTime = value; OnPropertyChanged("ShowTime"); }
        }
        #endregion
    }
}
