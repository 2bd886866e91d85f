/*
 * Backs an About screen: two commands pass a support mail link and a website to the platform's
 * mail and browser handlers, and the constructor fills a flat bindable list of compatible
 * firmware, with each group's header followed by its versions.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using DeviceManagerMobileUi.AppManager;
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.ViewModel.Base;
using MvvmHelpers;
using Xamarin.Essentials;

namespace DeviceManagerMobileUi.ViewModel
{
    public class AboutViewModel : ViewModelBase
    {
        private ObservableCollection<FirmParam> items;

        /// <summary>
        /// The getter builds a new command object on every read.
        /// </summary>
        public ICommand OpenBasicMail => new AsyncCommand(OnOpenBasicMail);
        public ICommand OpenBasicWebsite => new AsyncCommand(OnOpenBasicWebsite);

        async Task OnOpenBasicMail()
        {
            await Launcher.OpenAsync(new Uri("mailto:support@vendor.example"));
        }
        async Task OnOpenBasicWebsite()
        {
            await Browser.OpenAsync("https://www.customer.example/Accueil_fr.html", BrowserLaunchMode.SystemPreferred);
        }

        public AboutViewModel()
        {
            createFirmList();
        }

        private void createFirmList()
        {
            // Assigning through the Items setter goes via SetProperty, which raises the change
            // notification for bound views.
            Items = new ObservableCollection<FirmParam>();
            foreach (var group in AppConfiguration.getFirmCompatible())
            {
                // Headers set only Header and versions only FirmVersion, so a group with two
                // versions adds three items: the header, then both versions.
                Items.Add(new FirmParam() { Header = group.Key });
                foreach (var firm in group.Value)
                    Items.Add(new FirmParam() { FirmVersion = firm });
            }
        }

        public ObservableCollection<FirmParam> Items
        {
            get => items;
            set => SetProperty(ref items, value);
        }
    }
}
