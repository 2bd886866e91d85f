/*
 * Backs a burger-menu popup. The constructor copies the entries of the static Preferences.MenuList
 * and Preferences.ConfigList into bindable collections. The ChangePage command receives a tapped
 * entry's name, closes the popup and then navigates to the page tied to that entry. The target
 * page is chosen by comparing the name with entries at fixed positions of those same Preferences
 * lists, so reordering the lists changes which page each entry opens. ClosePopup only dismisses
 * the popup, and PageTypeIsAlreadyAtTopOfStack lets a caller check whether the topmost page
 * already has a given type.
 */
using DeviceManagerMobileUi.AppManager;
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.ViewModel.Base;
using DeviceManagerMobileUi.ViewModel.Bluetooth;
using DeviceManagerMobileUi.ViewModel.Documentations;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Menu = DeviceManagerMobileUi.Model.Menu;

namespace DeviceManagerMobileUi.ViewModel.Custom
{
    public class MenuBurgerViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing field for ChangePage, created on the first read and reused after that.
        /// </summary>
        Command changePage;

        public ICommand ClosePopup
        {
            get
            {
                // A new AsyncCommand is built on every read of this property, unlike ChangePage,
                // which caches its instance.
                return new AsyncCommand(RemovePopup);
            }
        }
        Task RemovePopup()
        {
            return NavigationService.RemovePopupAsync(true);
        }

        Task OpenNfcPage()
        {
            return NavigationService.NavigateToAsync<NfcConfigViewModel>(true);
        }
        Task OpenBluetoothPage()
        {
            return NavigationService.NavigateToAsync<BluetoothPageViewModel>(true);
        }
        Task OpenLocalFilePage()
        {
            return NavigationService.NavigateToAsync<FileListViewModel>(true);
        }
        Task OpenDocuPage()
        {
            return NavigationService.NavigateToAsync<DocumentationMainViewModel>(true);
        }
        Task OpenAboutPage()
        {
            return NavigationService.NavigateToAsync<AboutViewModel>(true);
        }
        public ICommand ChangePage
        {
            get
            {
                return changePage ??
                    (changePage = new Command<string>(async (param) => await OnChangePage(param)));
            }
        }

        async Task OnChangePage(string entryName)
        {
            // The popup is removed and awaited before any navigation, so the chosen page is pushed
            // only after the menu is gone.
            await RemovePopup();

            // Matches the tapped name against menu entries by position: MenuList 0 to 3 and
            // ConfigList 0 and 1; an unmatched name only closes the popup.
            if (entryName.Equals(Preferences.MenuList[0].NameRoom))
            {
                 await OpenNfcPage();
            }
           else if (entryName.Equals(Preferences.MenuList[1].NameRoom))
            {
                await OpenBluetoothPage();
            }
            else if (entryName.Equals(Preferences.MenuList[2].NameRoom))
            {
                await OpenLocalFilePage();
            }
            else if (entryName.Equals(Preferences.MenuList[3].NameRoom))
            {
                await OpenDocuPage();
            }
            else if (entryName.Equals(Preferences.ConfigList[0].NameRoom))
            {
                await NavigationService.NavigateToAsync<Preference.PreferenceViewModel>(true);
            }
            else if (entryName.Equals(Preferences.ConfigList[1].NameRoom))
            {
                await OpenAboutPage();
            }

        }

        /// <summary>
        /// Compares the exact runtime type of the last page in the stack, so a subclass of
        /// typeofPageAppearing does not match. The stack must hold at least one page, because Count
        /// - 1 is used as an index.
        /// </summary>
        public bool PageTypeIsAlreadyAtTopOfStack(ContentPage parentPage, Type typeofPageAppearing)
        {
            var navigationStack = parentPage.Navigation.NavigationStack;
            return navigationStack[navigationStack.Count - 1].GetType() == typeofPageAppearing;
        }
       
        ObservableCollection<Menu> menuList = new ObservableCollection<Menu>();

        ObservableCollection<Menu> configList = new ObservableCollection<Menu>();
        public MenuBurgerViewModel()
        {
            // The collections are filled only here, so they reflect the Preferences lists as they
            // were when this view model was built; later changes to those lists are not mirrored.
            InitLists();
        }

        void InitLists()
        {
            foreach (var item in Preferences.MenuList)
                MenuList.Add(item);

            foreach (var item in Preferences.ConfigList)
                ConfigList.Add(item);
        }

        public ObservableCollection<Menu> MenuList
        {
            get { return menuList; }
            set { SetProperty(ref menuList, value); }
        }

        public ObservableCollection<Menu> ConfigList
        {
            get { return configList; }
            set { SetProperty(ref configList, value); }
        }


    }
}
