namespace DeviceManagerMobileUi.Utils
{
    /// <summary>
    /// The folder where exported files are written and read, given by the platform head.
    /// </summary>
    public interface IFileSystem
    {
        string GetExternalStorage();
    }
}
