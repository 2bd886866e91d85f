/*
 * Lists the app's stored files by display name and opens the viewer for the one tapped. The
 * constructor fills Items on the main thread from FileTools.GetAllFileInPath. The tap command
 * stores the chosen name in DataHandler.FileName before navigating, because ViewFileViewModel
 * reads that name when it is constructed.
 */
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Utils;
using MvvmHelpers;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.ViewModel.Bluetooth
{
    public class FileListViewModel : Base.ViewModelBase
    {
        Command openView;
        private Task OpenViewFile()
        {
            return NavigationService.NavigateToAsync<ViewFileViewModel>(true);
        }
        public FileListViewModel()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (String file in FileTools.GetAllFileInPath())
                {
                    string fileName = String.Empty;
                    if (Device.RuntimePlatform.Equals("Android"))
                    {
                        // On Android the name is everything after the first "files" in the path,
                        // minus its first character, so "/x/files/log.txt" gives "log.txt". The
                        // count of 2 keeps any later "files" inside the name. A path without the
                        // marker throws.
                        fileName = file.Split(new[] { "files" }, 2, StringSplitOptions.None)[1].Substring(1);
                    }
                    else
                    {
                        // On other platforms the name is the text between the first and any second
                        // "DeviceManagerMobile", again minus its first character.
                        fileName = file.Split(new[] { "DeviceManagerMobile" }, StringSplitOptions.None)[1].Substring(1);
                    }
                    Items.Add(new FileModel { FileName = fileName });
                    // After the loop, DataHandler.FileName holds the last listed name.
                    DataHandler.getInstance().FileName = fileName;
                }

            });
        }
        ObservableCollection<FileModel> items = new ObservableCollection<FileModel>();
        public ObservableCollection<FileModel> Items
        {
            get { return items; }
            set { SetProperty(ref items, value); }
        }
        public ICommand OpenView
        {
            get
            {
                // Created once on first access and reused after that.
                return openView ?? (openView = new Command<string>(async (param) => await OnViewFileTapped(param)));
            }
        }
        async Task OnViewFileTapped(string fileName)
        {
            DataHandler.getInstance().FileName = fileName;
            await OpenViewFile();
        }
    }
}
