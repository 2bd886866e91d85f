/*
 * Opens pages by view-model type, on the navigation stack or as popups, and closes every open
 * popup at once.
 */
using System.Threading.Tasks;
using DeviceManagerMobileUi.ViewModel.Base;

namespace DeviceManagerMobileUi.Service.Navigation
{
    public interface INavigationService
    {
        Task NavigateToAsync<TViewModel>(bool animate) where TViewModel : ViewModelBase;

        Task NavigateToPopupAsync<TViewModel>(bool animate = true) where TViewModel : ViewModelBase;

        Task RemovePopupAsync(bool animate = true);
    }
}
