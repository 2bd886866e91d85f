// Stand-in for Xamarin.Forms.Platform.Android (not available here): Forms.Init/SetFlags setting up a headless
// Forms platform on the phone's main looper (Device.PlatformServices, Device.Info, ISystemResourcesProvider,
// a ticker for animations, timers), and FormsAppCompatActivity, which loads the Application and sends it
// start/sleep/resume as the activity's lifecycle goes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        private static string[] flags = new string[0];

        public static bool IsInitialized { get; private set; }

        public static void SetFlags(params string[] flags)
        {
            Forms.flags = flags;
        }

        /// <summary>
        /// Both arguments are ignored in this stub, unlike Xamarin.Forms, which uses the activity
        /// as its Android context.
        /// </summary>
        public static void Init(object activity, object bundle)
        {
            Device.PlatformServices = new PhonePlatformServices();
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlags(flags);
            DependencyService.Register<ISystemResourcesProvider, PhoneSystemResources>();
            IsInitialized = true;
        }
    }

    internal sealed class PhoneDeviceInfo : DeviceInfo
    {
        // A 1080x2160 phone at 3x.
        public override Size PixelScreenSize => new Size(1080, 2160);

        public override Size ScaledScreenSize => new Size(360, 720);

        public override double ScalingFactor => 3;
    }

    public sealed class PhoneSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var dictionary = new ResourceDictionary();
            void Add(string key, double size)
            {
                var style = new Style(typeof(Label));
                style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = size });
                dictionary[key] = style;
            }
            Add(Device.Styles.TitleStyleKey, 22);
            Add(Device.Styles.SubtitleStyleKey, 16);
            Add(Device.Styles.BodyStyleKey, 14);
            Add(Device.Styles.CaptionStyleKey, 12);
            Add(Device.Styles.ListItemTextStyleKey, 16);
            Add(Device.Styles.ListItemDetailTextStyleKey, 14);
            return dictionary;
        }
    }

    internal sealed class PhonePlatformServices : IPlatformServices
    {
        private static readonly global::Android.OS.Looper looper = global::Android.OS.Looper.MainLooper;

        public bool IsInvokeRequired => !looper.IsCurrentThread;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// Always Light in this stub, unlike Xamarin.Forms on Android, which follows the system's
        /// night mode setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action)
        {
            looper.Post(action);
        }

        public Ticker CreateTicker()
        {
            return new LooperTicker();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return GetMD5Hash(input);
        }

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
            }
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            // Always throws in this stub, unlike Xamarin.Forms, which downloads the stream from
            // the URI over HTTP.
            throw new NotSupportedException();
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            // Always throws in this stub, unlike Xamarin.Forms, which returns the application's
            // isolated storage.
            throw new NotSupportedException();
        }

        public void OpenUriAction(Uri uri)
        {
            // Only writes the URI to the console in this stub, unlike Xamarin.Forms, which starts
            // an Android activity to open it.
            Console.WriteLine("[browser] " + uri);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => looper.Post(() =>
            {
                if (!callback())
                {
                    timer.Dispose();
                }
            }), null, interval, interval);
        }

        public void QuitApplication()
        {
            Console.WriteLine("[quit]");
        }

        // Leaf views measured as the text they show at 8 dip per character, 20 dip per line; the rest 40x40.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            string text = null;
            switch (view)
            {
                case Label label: text = label.Text ?? label.FormattedText?.ToString(); break;
                case Button button: text = button.Text; break;
                case Entry entry: text = string.IsNullOrEmpty(entry.Text) ? entry.Placeholder : entry.Text; break;
                case Editor editor: text = editor.Text; break;
            }
            if (text == null)
            {
                return new SizeRequest(new Size(Math.Min(40, widthConstraint), Math.Min(40, heightConstraint)));
            }
            var width = Math.Max(8, text.Length * 8.0);
            var lines = double.IsInfinity(widthConstraint) || width <= widthConstraint ? 1 : Math.Ceiling(width / widthConstraint);
            return new SizeRequest(new Size(Math.Min(width, widthConstraint), lines * 20));
        }

        private sealed class LooperTicker : Ticker
        {
            private Timer timer;

            protected override void EnableTimer()
            {
                timer = new Timer(_ => looper.PostFrame(() => SendSignals()), null, 16, 16);
            }

            protected override void DisableTimer()
            {
                timer?.Dispose();
                timer = null;
            }
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// The Forms activity: LoadApplication keeps the Application; its start is sent on the first OnStart,
    /// sleep on OnPause and resume on the OnResume after it, as Xamarin.Forms does on Android.
    /// The phone shows the pages (stubs/AndroidHost).
    /// </summary>
    public class FormsAppCompatActivity : global::Android.Support.V7.App.AppCompatActivity
    {
        private bool started;
        private bool sleeping;

        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        public Application Application { get; private set; }

        protected void LoadApplication(Application application)
        {
            if (!Forms.IsInitialized)
            {
                throw new InvalidOperationException("Call Forms.Init() before LoadApplication.");
            }
            Application = application;
            Application.SetCurrentApplication(application);
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (!started && Application != null)
            {
                started = true;
                Application.SendStart();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (sleeping && Application != null)
            {
                sleeping = false;
                Application.SendResume();
            }
        }

        protected override void OnPause()
        {
            if (Application != null && !sleeping)
            {
                sleeping = true;
                Application.SendSleep();
            }
            base.OnPause();
        }
    }
}
