/*
 * Holds one LED screen's display name and raises PropertyChanged when it is set, so a bound view
 * refreshes.
 */
using System.ComponentModel;

namespace PartialViewGuideDisplayScreen.Model
{
    public class Device : INotifyPropertyChanged
    {
        private string ledName;

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// 屏幕名称
        /// </summary>
        public string LedName
        {
            get { return ledName; }
            // Raises the event on every assignment, even when the new name equals the old one.
            set { ledName = value; OnPropertyChanged("LedName"); }
        }
    }
}
