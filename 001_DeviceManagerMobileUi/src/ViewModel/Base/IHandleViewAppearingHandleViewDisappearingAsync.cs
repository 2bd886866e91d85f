/*
 * Declares separate async hooks for when a Xamarin.Forms view appears and when it disappears, each
 * receiving that view.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.ViewModel.Base
{
    public interface IHandleViewAppearing
    {
        Task OnViewAppearingAsync(VisualElement view);
    }

    public interface IHandleViewDisappearing
    {
        Task OnViewDisappearingAsync(VisualElement view);
    }
}
