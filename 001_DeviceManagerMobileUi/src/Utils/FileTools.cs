/*
 * File helpers that resolve every name against the external storage folder returned by the
 * platform IFileSystem dependency service, so callers pass bare file names rather than paths.
 */
using DeviceManagerMobileUi.Controls;
using System;
using System.IO;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Utils
{
    public static class FileTools
    {
        /// <summary>
        /// Deleting any existing file first means the append-mode writer always produces a new file
        /// holding content plus a line terminator.
        /// </summary>
        public static void WriteFile(String fileName, String content)
        {
            var storageFolder = DependencyService.Get<IFileSystem>().GetExternalStorage();
            var filePath = Path.Combine(storageFolder, fileName);

            if (IsFileExist(fileName))
            {
                DeleteFile(fileName);
            }

            using (var streamWriter = new StreamWriter(filePath, true))
            {
                streamWriter.WriteLine(content);
            }
        }

        public static String GetFilePath(String fileName)
        {
            return Path.Combine(DependencyService.Get<IFileSystem>().GetExternalStorage(), fileName);
        }

        /// <summary>
        /// Returns full paths of the files directly in the storage folder; subfolders are not
        /// searched.
        /// </summary>
        public static String[] GetAllFileInPath()
        {
            return Directory.GetFiles(DependencyService.Get<IFileSystem>().GetExternalStorage());
        }

        public static Boolean IsFileExist(String fileName)
        {
            return File.Exists(Path.Combine(DependencyService.Get<IFileSystem>().GetExternalStorage(), fileName));
        }

        public static void DeleteFile(String fileName)
        {
            File.Delete(Path.Combine(DependencyService.Get<IFileSystem>().GetExternalStorage(), fileName));
        }

        /// <summary>
        /// Throws if the file does not exist, so check IsFileExist first.
        /// </summary>
        public static String ReadFile(String fileName)
        {
            return File.ReadAllText(Path.Combine(DependencyService.Get<IFileSystem>().GetExternalStorage(), fileName));
        }
    }
}
