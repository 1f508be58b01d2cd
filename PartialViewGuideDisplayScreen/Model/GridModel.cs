/*
 * Bindable settings for one grid entry. Each setting is built from a display-text list and a
 * parallel code list, joined by a selected index. The index is the source of truth: the code and
 * text getters read the lists at that index, and the code setter finds the index by looking its
 * value up in the code list. Text setters only store a private field and raise a notification, and
 * their getters ignore that field. Setting a code raises notifications for the code and the index
 * but not for the text, so views bound to the text show the new value only when they re-read it.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
  
namespace PartialViewGuideDisplayScreen.Model
{
    public class GridModel : INotifyPropertyChanged
    {
        #region >>> 定义INotifyPropertyChanged <<<
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region >>> 属性 <<<
        private ObservableCollection<string> parkPlaceConfigList = new ObservableCollection<string>() { "是", "否" };
        public ObservableCollection<string> ParkPlaceConfigList
        {
            get { return parkPlaceConfigList; }
            set { parkPlaceConfigList = value; OnPropertyChanged("ParkPlaceConfigList"); }
        }

        private ObservableCollection<int> parkPlaceConfigArr = new ObservableCollection<int>() { 0, 1 };
        public ObservableCollection<int> ParkPlaceConfigArr
        {
            get { return parkPlaceConfigArr; }
            set { parkPlaceConfigArr = value; OnPropertyChanged("ParkPlaceConfigArr"); }
        }

        private string parkPlaceConfigText = string.Empty;
        public string ParkPlaceConfigText
        {
            // Example: ParkPlaceConfigIndex 1 reads "否". An index outside 0..Count-1 throws
            // ArgumentOutOfRangeException.
            get { return ParkPlaceConfigList[ParkPlaceConfigIndex]; }
            set { parkPlaceConfigText = value; OnPropertyChanged("ParkPlaceConfigText"); }
        }

        private int parkPlaceConfig;
        public int ParkPlaceConfig
        {
            get { return ParkPlaceConfigArr[ParkPlaceConfigIndex]; }
            // IndexOf maps the code to a position, so ParkPlaceConfig = 1 gives index 1. A code
            // that is not in ParkPlaceConfigArr gives -1, and the next read of ParkPlaceConfig or
            // ParkPlaceConfigText then throws.
            set { parkPlaceConfig = value; ParkPlaceConfigIndex = ParkPlaceConfigArr.IndexOf(value); OnPropertyChanged("ParkPlaceConfig"); }
        }

        private int parkPlaceConfigIndex;
        public int ParkPlaceConfigIndex
        {
            get { return parkPlaceConfigIndex; }
            set { parkPlaceConfigIndex = value; OnPropertyChanged("ParkPlaceConfigIndex"); }
        }

        private ObservableCollection<string> contentTypeList = new ObservableCollection<string>() { "剩余车位", "自定义" };
        public ObservableCollection<string> ContentTypeList
        {
            get { return contentTypeList; }
            set { contentTypeList = value; OnPropertyChanged("ContentTypeList"); }
        }

        /// <summary>
        /// Codes are paired by position with ContentTypeList: 2 goes with "剩余车位" and 100 with
        /// "自定义".
        /// </summary>
        private ObservableCollection<int> contentTypeArr = new ObservableCollection<int>() { 2, 100 };
        public ObservableCollection<int> ContentTypeArr
        {
            get { return contentTypeArr; }
            set { contentTypeArr = value; OnPropertyChanged("ContentTypeArr"); }
        }

        private string contentTypeText = string.Empty;
        public string ContentTypeText
        {
            get { return ContentTypeList[ContentTypeIndex]; }
            set { contentTypeText = value; OnPropertyChanged("ContentTypeText"); }
        }

        private int contentType;
        public int ContentType
        {
            get { return ContentTypeArr[ContentTypeIndex]; }
            // ContentType = 100 gives index 1, so ContentTypeText reads "自定义". ContentType = 2
            // gives index 0.
            set { contentType = value; ContentTypeIndex = ContentTypeArr.IndexOf(value); OnPropertyChanged("ContentType"); }
        }

        private int contentTypeIndex;
        public int ContentTypeIndex
        {
            get { return contentTypeIndex; }
            set { contentTypeIndex = value; OnPropertyChanged("ContentTypeIndex"); }
        }

        /// <summary>
        /// The default is the bare composite-format placeholder "{0}".
        /// </summary>
        private string text = "{0}";
        public string Text
        {
            get { return text; }
            set { text = value; OnPropertyChanged("Text"); }
        }
        
        //--扩展属性
        private ObservableCollection<string> extendList = new ObservableCollection<string>();   
        public ObservableCollection<string> ExtendList
        {
            get { return extendList; }
            set { extendList = value; OnPropertyChanged("ExtendList"); }
        }

        private string extendText = string.Empty;
        public string ExtendText
        {
            // With a non-empty ExtendList the selected item is returned. With an empty list the
            // last stored text is returned, so free text works until items are added.
            get { if (extendList.Count > 0) { return ExtendList[ExtendIndex]; } return extendText; }
            // Stores the text and looks it up. A value not in ExtendList sets ExtendIndex to -1.
            // That only matters once the list has items, because the getter then indexes with -1
            // and throws.
            set { extendText = value; ExtendIndex = ExtendList.IndexOf(value); OnPropertyChanged("ExtendText"); }
        }

        //--扩展属性
        private int extendIndex;
        public int ExtendIndex
        {
            get { return extendIndex; }
            set { extendIndex = value; OnPropertyChanged("ExtendIndex"); }
        }
        #endregion
    }
}
