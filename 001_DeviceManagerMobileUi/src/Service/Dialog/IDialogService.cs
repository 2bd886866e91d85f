/*
 * Toasts, alerts and action sheets for the view models; DialogService implements them with
 * Acr.UserDialogs, where the sheet answers the chosen option.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DeviceManagerMobileUi.Service.Dialog
{
    public interface IDialogService
    {
        void ShowToast(string message, int duration);

        Task ShowAlertAsync(string message, string title, string buttonLabel);

        Task<string> SelectActionAsync(string message, string title, List<string> options);
    }
}
