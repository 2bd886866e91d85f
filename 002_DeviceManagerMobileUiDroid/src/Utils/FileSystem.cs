using DeviceManagerMobileUi.Droid.Utils;
using DeviceManagerMobileUi.Utils;
using Xamarin.Forms;

[assembly: Dependency(typeof(FileSystem))]
namespace DeviceManagerMobileUi.Droid.Utils
{
    /// <summary>
    /// Exported files live in the app's folder of the external storage (its path ends in "files").
    /// </summary>
    public class FileSystem : IFileSystem
    {
        public string GetExternalStorage()
        {
            return Android.App.Application.Context.GetExternalFilesDir(null).AbsolutePath;
        }
    }
}
