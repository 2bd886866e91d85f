using DeviceManagerMobileUi.Droid.Utils;
using DeviceManagerMobileUi.Utils;
using Xamarin.Forms;

[assembly: Dependency(typeof(FileSystem))]
namespace DeviceManagerMobileUi.Droid.Utils
{
    /// <summary>
    /// Exported files live in the phone's external storage folder.
    /// </summary>
    public class FileSystem : IFileSystem
    {
        public string GetExternalStorage()
        {
            return Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;
        }
    }
}
