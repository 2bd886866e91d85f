/*
 * Shows the text of the file chosen in the file list and sends it by email. The constructor reads
 * the file named in DataHandler.FileName, which FileListViewModel sets before navigating here.
 * onExportFile attaches the same file to a message opened in the platform mail composer.
 */
using DeviceManagerMobileUi.Utils;
using MvvmHelpers;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using DeviceManagerMobileUi.Controls;

namespace DeviceManagerMobileUi.ViewModel.Bluetooth
{
    public class ViewFileViewModel : Base.ViewModelBase
    {
        string text;

        public ICommand ExportFile => new AsyncCommand(onExportFile);

        public ViewFileViewModel()
        {
            Text = FileTools.ReadFile(DataHandler.getInstance().FileName);
        }
        private async Task onExportFile()
        {
            IsBusy = true;
            try
            {
                var message = new EmailMessage
                {
                    Subject = "Export - " + DateTime.Now.ToString("dd/MM/yyyy") + " - " + DateTime.Now.ToString("HH:mm:ss"),
                    Body = DataHandler.getInstance().FileName
                };
                var path = FileTools.GetFilePath(DataHandler.getInstance().FileName);
                // The attachment uses the full path from FileTools, while the body only names the
                // file.
                message.Attachments.Add(new EmailAttachment((path)));

                // Xamarin.Essentials throws FeatureNotSupportedException when no mail composer is
                // available, and that exception still leaves this method after the finally block
                // runs.
                await Email.ComposeAsync(message);
            }
            finally
            {
                // Busy ends on the UI thread, also when the mail cannot be composed.
                IsBusy = false;
            }
        }
        public string Text
        {
            get { return text; }
            set { SetProperty(ref text, value); }
        }
    }
}
