/*
 * View model for one LED controller configuration. It extends CommonModel with connection, panel
 * size and signal settings that a settings view can bind to. ClassName chooses between two
 * controller class names, and ControlType is derived from it on every read. Each enumerated
 * setting (base colour, pixel mode, DA and OE polarity) uses a code list, a parallel text list and
 * an index. The index is the source of truth, and setting the code finds its index with IndexOf.
 * This class declares its own PropertyChanged event and OnPropertyChanged, which hide
 * CommonModel's, so a handler attached through a CommonModel-typed reference does not receive
 * these notifications.
 */
using Screen;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Led5E2;

namespace PartialViewGuideDisplayScreen.Model
{
    public class Led5E2CommonModel : CommonModel, INotifyPropertyChanged
    {
        public Led5E2CommonModel()
            :base()
        {
            // Goes through the inherited dependency-property wrapper, because that property's
            // registration has no default value.
            this.FreeTimeInterval = "15";
        }

        #region >>> 定义INotifyPropertyChanged <<<
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region >>> 属性 <<<
        private ObservableCollection<string> classNameList=new ObservableCollection<string>(){"Led5E2","LedBX6E1XP"};
        public ObservableCollection<string> ClassNameList
        {
            get { return classNameList; }
            set { classNameList = value; OnPropertyChanged("ClassNameList");}
        }

        private int classNameIndex;
        public int ClassNameIndex
        {
            get { return classNameIndex; }
            set { classNameIndex = value; OnPropertyChanged("ClassNameIndex"); }
        }

        private string className = "Led5E2";
        public string ClassName
        {
            // A valid index wins and also overwrites the cached className; otherwise the cached
            // value is returned. Example: index 1 gives "LedBX6E1XP". After ClassName = "Other",
            // the index is -1 and "Other" comes back.
            get { if (ClassNameIndex >= 0 && ClassNameList.Count > ClassNameIndex) { className = ClassNameList[ClassNameIndex]; } return className; }
            // ControlType is not notified here. It raises its own change when it is next read and
            // the derived value differs.
            set { className = value; ClassNameIndex = ClassNameList.IndexOf(value); OnPropertyChanged("ClassName"); }
        }

        private string controlType = "BX_5E2";
        public string ControlType
        {
            // Derived from ClassName on each read: "Led5E2" maps to "BX_5E2" and every other name
            // maps to "BX_6E1XP". When the result differs from the cached value, the cache is
            // updated and ControlType is raised from inside the getter, so bound views re-read it.
            get 
            { string tmpControlType = (this.ClassName == "Led5E2" ? "BX_5E2" : "BX_6E1XP");
                if (tmpControlType != controlType)
                {
                    controlType = tmpControlType;
                    OnPropertyChanged("ControlType");
                }
                return controlType; }
            // A value set here lasts only until the next read, which replaces it with the one
            // derived from ClassName unless the two match.
            set { controlType = value; OnPropertyChanged("ControlType"); }
        }

        private string transportType = "TCP";
        public string TransportType
        {
            get { return transportType; }
            set { transportType = value; OnPropertyChanged("TransportType"); }
        }
        
        private string cOMIP = "";
        public string COMIP
        {
            get { return cOMIP; }
            set { cOMIP = value; OnPropertyChanged("COMIP"); }
        }

        private int port = 5005;
        public int Port
        {
            get { return port; }
            set { port = value; OnPropertyChanged("Port"); }
        }

        private int screenNo = 1;
        public int ScreenNo
        {
            get { return screenNo; }
            set { screenNo = value; OnPropertyChanged("ScreenNo"); }
        }

        /// <summary>
        /// The default panel is 128 × 64. Width and Height accept any int, with no range check.
        /// </summary>
        private int width  =128;
        public int Width
        {
            get { return width; }
            set { width = value; OnPropertyChanged("Width"); }
        }

        private int height = 64;
        public int Height
        {
            get { return height; }
            set { height = value; OnPropertyChanged("Height"); }
        }

        /// <summary>
        /// The getter reads BaseColorArr at BaseColorIndex and never this field, so the default 1
        /// comes from index 0.
        /// </summary>
        private int baseColor = 1;
        public int BaseColor
        {
            get { return BaseColorArr[BaseColorIndex]; }
            // BaseColor = 4 makes IndexOf return 2, so BaseColorText reads "全彩". A code outside
            // {1, 2, 4} gives index -1, and the next read throws ArgumentOutOfRangeException.
            set { baseColor = value; BaseColorIndex = BaseColorArr.IndexOf(value); OnPropertyChanged("BaseColor"); }
        }

        /// <summary>
        /// This list and BaseColorList are both read at the same BaseColorIndex, so replacing
        /// either with a shorter list makes reads at a higher index throw.
        /// </summary>
        private ObservableCollection<int> baseColorArr = new ObservableCollection<int>() {1, 2, 4 };
        public ObservableCollection<int> BaseColorArr
        {
            get { return baseColorArr; }
            set { baseColorArr = value; OnPropertyChanged("BaseColorArr"); }
        }

        private ObservableCollection<string> baseColorList = new ObservableCollection<string>() {"单基色","双基色","全彩" };
        public ObservableCollection<string> BaseColorList
        {
            get { return baseColorList; }
            set { baseColorList = value; OnPropertyChanged("BaseColorList");}
        }

        private int baseColorIndex = 0;
        public int BaseColorIndex
        {
            get { return baseColorIndex; }
            set { baseColorIndex = value; OnPropertyChanged("BaseColorIndex"); }
        }

        private string baseColorText = "单基色";
        public string BaseColorText
        {
            // Ignores baseColorText; the setter only stores it and raises BaseColorText.
            get { return BaseColorList[BaseColorIndex]; }
            set { baseColorText = value; OnPropertyChanged("BaseColorText"); }
        }

        private int pixelMode = 1;
        public int PixelMode
        {
            get { return PixelModeArr[PixelModeIndex]; }
            // PixelMode = 2 gives index 1, so PixelModeText reads "G+R".
            set { pixelMode = value; PixelModeIndex = PixelModeArr.IndexOf(value); OnPropertyChanged("PixelMode"); }
        }

        private ObservableCollection<int> pixelModeArr = new ObservableCollection<int>() { 1, 2 };
        public ObservableCollection<int> PixelModeArr
        {
            get { return pixelModeArr; }
            set { pixelModeArr = value; OnPropertyChanged("PixelModeArr"); }
        }

        private ObservableCollection<string> pixelModeList = new ObservableCollection<string>() {"R+G","G+R" };
        public ObservableCollection<string> PixelModeList
        {
            get { return pixelModeList; }
            set { pixelModeList = value; OnPropertyChanged("PixelModeList");}
        }

        private int pixelModeIndex =0;
        public int PixelModeIndex
        {
            get { return pixelModeIndex; }
            // A bound selector can set the index directly. PixelMode and PixelModeText follow it,
            // but neither raises its own notification when only the index changes.
            set { pixelModeIndex = value; OnPropertyChanged("PixelModeIndex"); }
        }

        private string pixelModeText = "R+G";
        public string PixelModeText
        {
            get { return PixelModeList[PixelModeIndex]; }
            set { pixelModeText = value; OnPropertyChanged("PixelModeText"); }
        }

        private int dataDA = 0;
        public int DataDA
        {
            get { return DataDAArr[DataDAIndex]; }
            // DataDA = 1 gives index 1, so DataDAText reads "正极性". DataDA = 0 reads "负极性".
            set { dataDA = value; DataDAIndex = DataDAArr.IndexOf(value); OnPropertyChanged("DataDA"); }
        }

        private ObservableCollection<int> dataDAArr = new ObservableCollection<int>() { 0, 1 };
        public ObservableCollection<int> DataDAArr
        {
            get { return dataDAArr; }
            set { dataDAArr = value; OnPropertyChanged("DataDAArr"); }
        }

        private ObservableCollection<string> dataDAList = new ObservableCollection<string>() {"负极性","正极性" };
        public ObservableCollection<string> DataDAList
        {
            get { return dataDAList; }
            set { dataDAList = value; OnPropertyChanged("DataDAList");}
        }

        private int dataDAIndex = 0;
        public int DataDAIndex
        { 
            get { return dataDAIndex; }
            set { dataDAIndex = value; OnPropertyChanged("DataDAIndex"); }
        }

        private string dataDAText = "负极性";
        public string DataDAText
        {
            get { return DataDAList[DataDAIndex]; }
            set { dataDAText = value; OnPropertyChanged("DataDAText"); }
        }

        private int dataOE = 0;
        public int DataOE
        {
            get { return DataOEArr[DataOEIndex]; }
            // Same lookup as DataDA: DataOE = 1 gives index 1, so DataOEText reads "高有效".
            set { dataOE = value; DataOEIndex = DataOEArr.IndexOf(value); OnPropertyChanged("DataOE"); }
        }

        private ObservableCollection<int> dataOEArr = new ObservableCollection<int>() { 0, 1 };
        public ObservableCollection<int> DataOEArr
        {
            get { return dataOEArr; }
            set { dataOEArr = value; OnPropertyChanged("DataOEArr");}
        }

        private ObservableCollection<string> dataOEList = new ObservableCollection<string>() { "低有效", "高有效" };
        public ObservableCollection<string> DataOEList
        {
            get { return dataOEList; }
            set { dataOEList = value; OnPropertyChanged("DataOEList"); }
        }

        private int dataOEIndex = 0;
        public int DataOEIndex
        {
            get { return dataOEIndex; }
            set { dataOEIndex = value; OnPropertyChanged("DataOEIndex"); }
        }

        private string dataOEText = "低有效";
        public string DataOEText
        {
            get { return DataOEList[DataOEIndex]; }
            set { dataOEText = value; OnPropertyChanged("DataOEText"); }
        }
        #endregion
    }
}
