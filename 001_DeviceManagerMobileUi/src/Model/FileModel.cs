/*
 * Holds one file name, which the empty constructor leaves null.
 */
namespace DeviceManagerMobileUi.Model
{
    public class FileModel
    {
        public string FileName { get; set; }
        public  FileModel()
        { 
        }
    }
}
