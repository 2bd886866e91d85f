/*
 * Base for view models that pulls the navigation, dialog, Bluetooth and preference services from
 * Locator.Instance in its constructor. So the locator must be built before any view model is
 * created.
 */
using DeviceManagerMobileUi.Service.Bluetooth;
using DeviceManagerMobileUi.Service.Dialog;
using DeviceManagerMobileUi.Service.Navigation;
using DeviceManagerMobileUi.Service.Preference;
using MvvmHelpers;
using System.Threading.Tasks;

namespace DeviceManagerMobileUi.ViewModel.Base
{
    public abstract class ViewModelBase : BaseViewModel
    {
        protected readonly INavigationService NavigationService;
        protected readonly IDialogService DialogService;
        protected readonly IBluetoothService BluetoothService;
        protected readonly IPreferenceService PreferenceServie;

        public ViewModelBase()
        {
            DialogService = Locator.Instance.Resolve<IDialogService>();
            NavigationService = Locator.Instance.Resolve<INavigationService>();
            BluetoothService = Locator.Instance.Resolve<IBluetoothService>();
            PreferenceServie = Locator.Instance.Resolve<IPreferenceService>();
        }

        /// <summary>
        /// Does nothing by default and returns a completed task; subclasses override it to use data
        /// passed on navigation.
        /// </summary>
        public virtual Task InitializeAsync(object navigationData)
        {
            return Task.FromResult(false);
        }
    }
}
