// Stand-in for Xamarin.Essentials (the served assembly throws for every platform feature, so it is replaced whole): what the phone does for Email, Browser and
// Launcher (it prints one line saying what was asked), and Platform's Android hooks. Android types
// are taken as object so that this stand-in stays netstandard2.0.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>The Android head's call in OnCreate: nothing here needs the activity.</summary>
        public static void Init(object activity, object bundle)
        {
        }

        /// <summary>
        /// Android's answer to a permission request. The app asks Essentials for no permission
        /// (it uses Plugin.Permissions), so no request of Essentials is waiting for it.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, object grantResults)
        {
        }
    }

    /// <summary>Essentials' permission helpers: the app names the class but asks for none of them.</summary>
    public static class Permissions
    {
    }

    public class EmailAttachment
    {
        public EmailAttachment(string fullPath)
        {
            FullPath = Path.GetFullPath(fullPath);
        }

        public string FullPath { get; }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public List<EmailAttachment> Attachments { get; set; } = new List<EmailAttachment>();
    }

    public static class Email
    {
        /// <summary>Hands the message to the phone's mail app: it prints the message's parts.</summary>
        public static Task ComposeAsync(EmailMessage message)
        {
            string attachments = string.Join(";", (message.Attachments ?? new List<EmailAttachment>()).Select(a => a.FullPath));
            Console.WriteLine("[email] subject=" + message.Subject + " body-chars=" + (message.Body?.Length ?? 0) + " attachment=" + attachments);
            return Task.CompletedTask;
        }
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred
    }

    public static class Browser
    {
        /// <summary>Hands the address to the phone's browser: it prints it.</summary>
        public static Task<bool> OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            Console.WriteLine("[browser] " + uri);
            return Task.FromResult(true);
        }
    }

    public static class Launcher
    {
        /// <summary>Hands the address to the app that opens it (mail for mailto:): the phone prints it.</summary>
        public static Task OpenAsync(Uri uri)
        {
            Console.WriteLine("[launcher] " + uri.OriginalString);
            return Task.CompletedTask;
        }
    }
}
