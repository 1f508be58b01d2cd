/*
 * Holds the state a WPF view binds to: two dependency properties, one for grid rows of
 * Led5E2GridModel and one for Device entries, both ObservableCollection so bound controls follow
 * added and removed items.
 */
using PartialViewGuideDisplayScreen.Model;
using PartialViewInterface.Utils;
using System.Collections.ObjectModel;
using System.Windows;

namespace PartialViewGuideDisplayScreen.ViewModels
{
    public class GuideDisplayScreenViewModel : DependencyObject
    {
        
        public bool canExecute = true;
        /// <summary>
        /// Registered without metadata, so both properties read null until set.
        /// </summary>
        public static readonly DependencyProperty LedGridDataListProperty = DependencyProperty.Register("LedGridDataList", typeof(ObservableCollection<Led5E2GridModel>), typeof(GuideDisplayScreenViewModel));

        public static readonly DependencyProperty LedListProperty = DependencyProperty.Register("LedList", typeof(ObservableCollection<Device>), typeof(GuideDisplayScreenViewModel));

        public GuideDisplayScreenViewModel()
        {

        }

        public ObservableCollection<Led5E2GridModel> LedGridDataList
        {
            get { return (ObservableCollection<Led5E2GridModel>)GetValue(LedGridDataListProperty); }
            set { SetValue(LedGridDataListProperty, value); }
        }

        public ObservableCollection<Device> LedList
        {
            get { return (ObservableCollection<Device>)GetValue(LedListProperty); }
            set { SetValue(LedListProperty, value); }
        }



    }
}
