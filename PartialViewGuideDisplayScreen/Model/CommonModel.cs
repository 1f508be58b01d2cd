/*
 * Base screen model that keeps Name and FreeTimeInterval as WPF dependency properties, so they can
 * be binding targets. Each CLR setter also copies the value into a private string field. A
 * ClassName dependency property is registered too, but it has no CLR wrapper in this class. The
 * class implements INotifyPropertyChanged, yet its setters report changes through SetValue rather
 * than through the PropertyChanged event.
 */
using System.ComponentModel;
using Screen;
using System.Windows;

namespace PartialViewGuideDisplayScreen.Model
{  
    public class CommonModel : DependencyObject, INotifyPropertyChanged
    {
        #region >>> 定义INotifyPropertyChanged <<<
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region >>> 属性 <<<
        public static readonly DependencyProperty NameProperty = DependencyProperty.Register("Name", typeof(string),typeof(CommonModel));
        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            // A binding or style writes through SetValue directly and skips this wrapper, so in
            // that case the name field keeps its old value.
            set { SetValue(NameProperty, value); name = value; }
        }

        public static readonly DependencyProperty ClassNameProperty = DependencyProperty.Register("ClassName", typeof(string), typeof(CommonModel));

        public static readonly DependencyProperty FreeTimeIntervalProperty = DependencyProperty.Register("FreeTimeInterval", typeof(string), typeof(CommonModel));
        public string FreeTimeInterval
        {
            get { return (string)GetValue(FreeTimeIntervalProperty); }
            set { SetValue(FreeTimeIntervalProperty, value); freeTimeInterval = value; }
        }

        private string name = "";
        /// <summary>
        /// The dependency property is registered without a default, so FreeTimeInterval reads null
        /// until it is set; Led5E2CommonModel sets it to "15" in its constructor.
        /// </summary>
        private string freeTimeInterval = "15";
        #endregion
    }
}
