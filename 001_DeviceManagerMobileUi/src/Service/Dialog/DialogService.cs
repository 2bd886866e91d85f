using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;

namespace DeviceManagerMobileUi.Service.Dialog
{
    /// <summary>
    /// Alerts, action sheets and toasts through Acr.UserDialogs. An action sheet shows the title
    /// over the message and answers the chosen option.
    /// </summary>
    public class DialogService : IDialogService
    {
        public void ShowToast(string message, int duration)
        {
            UserDialogs.Instance.Toast(new ToastConfig(message) { Duration = TimeSpan.FromMilliseconds(duration) });
        }

        public Task ShowAlertAsync(string message, string title, string buttonLabel)
        {
            return UserDialogs.Instance.AlertAsync(message, title, buttonLabel);
        }

        public Task<string> SelectActionAsync(string message, string title, List<string> options)
        {
            return UserDialogs.Instance.ActionSheetAsync(title + "\n" + message, null, null, null, options.ToArray());
        }
    }
}
