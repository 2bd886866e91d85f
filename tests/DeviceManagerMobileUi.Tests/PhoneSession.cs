using System;
using System.IO;
using AndroidHost;
using DeviceManagerMobileUi.Droid;

namespace DeviceManagerMobileUi.Tests
{
    /// <summary>
    /// Starts the program as the phone does (MainActivity.OnCreate, OnResume) in a storage folder
    /// of its own; tag and device files are taken from Data/.
    /// </summary>
    public sealed class PhoneSession : IDisposable
    {
        public PhoneSession(string culture = null, string storage = null)
        {
            Storage = storage ?? Path.Combine(Path.GetTempPath(), "dmm-test-" + Guid.NewGuid().ToString("N"));
            Phone = new Phone(() => new MainActivity(), Storage, culture)
            {
                BaseDirectory = Path.Combine(AppContext.BaseDirectory, "Data")
            };
            Home = Phone.Start();
        }

        public Phone Phone { get; }

        public string Storage { get; }

        public string Home { get; }

        /// <summary>The app's folder of the external storage, where its exports are written.</summary>
        public string Files => Path.Combine(Storage, "Android", "data", "com.companyname.device_manager_mobile", "files");

        /// <summary>Plays the commands in turn and returns the last screen; a failed command throws.</summary>
        public string Run(params string[] commands)
        {
            string screen = null;
            foreach (var command in commands)
            {
                screen = Phone.Run(command);
                if (Phone.LastError != null)
                {
                    throw new InvalidOperationException(command + ": " + Phone.LastError + "\n" + screen);
                }
            }
            return screen;
        }

        /// <summary>What the phone prints to its console (e-mail, browser) while the commands run.</summary>
        public string Printed(params string[] commands)
        {
            var console = Console.Out;
            var printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                Run(commands);
            }
            finally
            {
                Console.SetOut(console);
            }
            return printed.ToString();
        }

        public void Dispose()
        {
            Phone.Stop();
        }
    }
}
