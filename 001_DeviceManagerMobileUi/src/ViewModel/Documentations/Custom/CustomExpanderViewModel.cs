/*
 * Supplies a bindable list of expander entries, each holding only a detail title that defaults to
 * an empty string. Replacing ContentList raises PropertyChanged, while adding or removing items is
 * reported by the ObservableCollection itself.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using DeviceManagerMobileUi.ViewModel.Base;
using DeviceManagerMobileUi.Utils;

namespace DeviceManagerMobileUi.ViewModel.Documentations.Custom
{
    public class ExpanderItem
    {
        public string DetailTitle { get; set; } = string.Empty;
    }

    public class CustomExpanderViewModel : INotifyPropertyChanged
    {
        private ObservableCollection<ExpanderItem> contentList = new ObservableCollection<ExpanderItem>();
        public ObservableCollection<ExpanderItem> ContentList
        {
            get { return contentList; }
            set
            {
                // This is a reference comparison, so assigning the same collection instance again
                // raises no event.
                if (value != contentList)
                {
                    contentList = value;
                    NotifyPropertyChanged();
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the ContentList setter reports
        /// "ContentList".
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
