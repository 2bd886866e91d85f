// The phone's entry point (stand-in for the Android device). As Android starts the launcher activity named in
// the manifest, it creates DeviceManagerMobileUi.Droid.MainActivity by name. Usage:
//   dotnet run --project stubs/AndroidHost -- [--lang fr-FR] [--storage dir] [script.txt]
using System;

namespace AndroidHost
{
    public static class Program
    {
        public const string LauncherActivity = "DeviceManagerMobileUi.Droid.MainActivity, DeviceManagerMobileUi.Droid";

        public static int Main(string[] args)
        {
            var type = Type.GetType(LauncherActivity, throwOnError: true);
            return Phone.RunConsole(args, () => (Android.App.Activity)Activator.CreateInstance(type));
        }
    }
}
