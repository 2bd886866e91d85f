// Stand-in for Mono.Android (the Android host is not available here): the Android, Java and support-library
// members that 002_DeviceManagerMobileUiDroid calls, with the activity and fragment lifecycle as Android runs it.
// The phone (stubs/AndroidHost) drives the lifecycle through the Perform* methods and runs everything on Looper.MainLooper.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace Java.Lang
{
    /// <summary>
    /// Imitates Android, Java and support-library types with plain .NET objects. An activity's
    /// Perform* calls set its State and run its own callback. They then move the attached fragments
    /// to that state through the FragmentManager, or move the fragments first when pausing,
    /// stopping or destroying. Permission checks and requests share the static Granted set. Looper
    /// runs posted work in order on one background thread.
    /// </summary>
    public class Object : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This does nothing in this stub, whereas in Xamarin.Android disposing a Java.Lang.Object
        /// releases its reference to the Java peer object.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public sealed class Class : Object
    {
        public Type Type { get; }

        private Class(Type type)
        {
            Type = type;
        }

        public static Class FromType(Type type)
        {
            return new Class(type);
        }

        /// <summary>
        /// Gives the .NET type's full name, unlike Java's Class.getName, which gives the name of
        /// the Java class.
        /// </summary>
        public string Name => Type.FullName;
    }
}

namespace Java.IO
{
    public class IOException : System.Exception
    {
        public IOException()
        {
        }

        public IOException(string message) : base(message)
        {
        }
    }

    public class OutputStream : Java.Lang.Object
    {
    }

    public class ByteArrayOutputStream : OutputStream
    {
        private readonly List<byte> buffer = new List<byte>();

        public void Write(byte[] bytes)
        {
            buffer.AddRange(bytes);
        }

        public void Write(int oneByte)
        {
            buffer.Add((byte)oneByte);
        }

        public int Size()
        {
            return buffer.Count;
        }

        public byte[] ToByteArray()
        {
            return buffer.ToArray();
        }
    }

    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public override string ToString()
        {
            return Path;
        }
    }
}

namespace Java.Util
{
    // Namespace anchor: 002 imports Java.Util without using a member of it.
    public static class JavaUtilNamespace
    {
    }
}

namespace Java.Security
{
    // Namespace anchor: 002 imports Java.Security without using a member of it.
    public static class JavaSecurityNamespace
    {
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string Bluetooth = "android.permission.BLUETOOTH";
            public const string BluetoothAdmin = "android.permission.BLUETOOTH_ADMIN";
            public const string Nfc = "android.permission.NFC";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}

namespace Android.Widget
{
    // Namespace anchor: 002 imports Android.Widget without using a member of it.
    public static class AndroidWidgetNamespace
    {
    }
}

namespace Android.Provider
{
    // Namespace anchor: 002 imports Android.Provider without using a member of it.
    public static class AndroidProviderNamespace
    {
    }
}

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        None = 0,
        KeepScreenOn = 0x80,
        Fullscreen = 0x400
    }

    public sealed class Window : Java.Lang.Object
    {
        public WindowManagerFlags Flags { get; private set; }

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask)
        {
            Flags = (Flags & ~mask) | (flags & mask);
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Granted = 0,
        Denied = -1
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }
}

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
    }

    public enum BuildVersionCodes
    {
        M = 23,
        N = 24,
        O = 26,
        P = 28,
        Q = 29
    }

    public static class Build
    {
        public static class VERSION
        {
            // The phone is an Android 10 device.
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.Q;
        }
    }

    public static class Environment
    {
        // The phone sets this to a folder on this machine (AndroidHost --storage).
        public static Java.IO.File ExternalStorageDirectory { get; set; } =
            new Java.IO.File(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "phone-storage"));
    }

    /// <summary>
    /// The phone's main thread: one thread running posted actions in order, with a SynchronizationContext
    /// so that awaits in UI code come back to it. Exceptions escaping an action are reported (Android would
    /// crash the app) through <see cref="Crashed"/> and written to stderr.
    /// </summary>
    public sealed class Looper
    {
        private static readonly Lazy<Looper> main = new Lazy<Looper>(() => new Looper());
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly Thread thread;
        private int busy;
        private long lastActivity = Stopwatch.GetTimestamp();

        public static Looper MainLooper => main.Value;

        public static event Action<Exception> Crashed;

        private Looper()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public bool IsCurrentThread => Thread.CurrentThread == thread;

        public void Post(Action action)
        {
            Interlocked.Exchange(ref lastActivity, Stopwatch.GetTimestamp());
            queue.Add(action);
        }

        /// <summary>Posts a frame of an animation: it runs in turn but does not keep the phone from being idle.</summary>
        internal void PostFrame(Action action)
        {
            queue.Add(new Frame(action).Run);
        }

        /// <summary>Runs the function on the main thread and waits for its result.</summary>
        public T Invoke<T>(Func<T> function)
        {
            if (IsCurrentThread)
            {
                return function();
            }
            var done = new TaskCompletionSource<T>();
            Post(() =>
            {
                try
                {
                    done.SetResult(function());
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        public void Invoke(Action action)
        {
            Invoke<object>(() =>
            {
                action();
                return null;
            });
        }

        /// <summary>
        /// Waits until the main thread has had nothing to do for quietMs (or maxMs have passed).
        /// </summary>
        public void WaitIdle(int quietMs = 60, int maxMs = 5000)
        {
            var start = Stopwatch.GetTimestamp();
            while (true)
            {
                var now = Stopwatch.GetTimestamp();
                var quiet = (now - Interlocked.Read(ref lastActivity)) * 1000 / Stopwatch.Frequency;
                if (queue.Count == 0 && Volatile.Read(ref busy) == 0 && quiet >= quietMs)
                {
                    return;
                }
                if ((now - start) * 1000 / Stopwatch.Frequency >= maxMs)
                {
                    return;
                }
                Thread.Sleep(5);
            }
        }

        private void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new LooperContext(this));
            foreach (var action in queue.GetConsumingEnumerable())
            {
                Volatile.Write(ref busy, 1);
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("[crash] " + e);
                    Crashed?.Invoke(e);
                }
                finally
                {
                    if (!(action.Target is Frame))
                    {
                        Interlocked.Exchange(ref lastActivity, Stopwatch.GetTimestamp());
                    }
                    Volatile.Write(ref busy, 0);
                }
            }
        }

        private sealed class Frame
        {
            private readonly Action action;

            public Frame(Action action)
            {
                this.action = action;
            }

            public void Run()
            {
                action();
            }
        }

        private sealed class LooperContext : SynchronizationContext
        {
            private readonly Looper looper;

            public LooperContext(Looper looper)
            {
                this.looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                looper.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                looper.Invoke(() => d(state));
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }
}

namespace Android.Content
{
    using Android.Content.PM;

    public class Context : Java.Lang.Object
    {
        internal static readonly Context AppContext = new Context();

        // The app's own folder in the external storage, as Android names it.
        public Java.IO.File GetExternalFilesDir(string type)
        {
            // The type argument is ignored here, so every call gives the same files folder;
            // Android gives a subfolder named after a non-null type.
            var dir = System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "Android", "data", "com.companyname.device_manager_mobile", "files");
            System.IO.Directory.CreateDirectory(dir);
            return new Java.IO.File(dir);
        }

        // Permissions the user has granted (the phone's user allows every request).
        internal static readonly HashSet<string> Granted = new HashSet<string>();
    }

    [Flags]
    public enum ActivityFlags
    {
        SingleTop = 0x20000000
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string CategoryDefault = "android.intent.category.DEFAULT";

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(Context context, Java.Lang.Class type)
        {
            Component = type;
        }

        public string Action { get; set; }

        public string Type { get; set; }

        public Java.Lang.Class Component { get; }

        public ActivityFlags Flags { get; private set; }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        /// <summary>Nothing here puts extras in an intent: there are none to get.</summary>
        public Java.Lang.Object GetParcelableExtra(string name)
        {
            return null;
        }
    }

    public class IntentFilter : Java.Lang.Object
    {
        public sealed class MalformedMimeTypeException : Exception
        {
            public MalformedMimeTypeException(string message) : base(message)
            {
            }
        }

        public List<string> Actions { get; } = new List<string>();

        public List<string> DataTypes { get; } = new List<string>();

        public void AddAction(string action)
        {
            Actions.Add(action);
        }

        public void AddDataType(string type)
        {
            var slash = type.IndexOf('/');
            if (slash <= 0 || slash == type.Length - 1)
            {
                throw new MalformedMimeTypeException(type);
            }
            DataTypes.Add(type);
        }
    }
}

namespace Android.App
{
    using Android.Content;
    using Android.Content.PM;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;

    public class Application : Context
    {
        public static Context Context => Android.Content.Context.AppContext;
    }

    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1
    }

    [Flags]
    public enum PendingIntentFlags
    {
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Intent intent)
        {
            Intent = intent;
        }

        public Intent Intent { get; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            // requestCode and flags are ignored and each call wraps the intent in a new object,
            // unlike Android, which matches an existing pending intent by its intent and request
            // code and applies the flags.
            return new PendingIntent(intent);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataPathPrefix { get; set; }
        public string DataScheme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public string Resource { get; set; }
        public string Value { get; set; }
    }

    public enum ActivityState
    {
        Initial,
        Created,
        Started,
        Resumed,
        Paused,
        Stopped,
        Destroyed
    }

    /// <summary>
    /// An activity. The phone calls the Perform* methods in Android's order (create, start, resume; pause, stop,
    /// destroy) on the main looper; each runs the matching virtual and moves the attached fragments along.
    /// </summary>
    public class Activity : Context
    {
        public Context ApplicationContext => Context.AppContext;

        public Intent Intent { get; set; } = new Intent(Intent.ActionMain);

        public Window Window { get; } = new Window();

        public Java.Lang.Class Class => Java.Lang.Class.FromType(GetType());

        public ActivityState State { get; private set; }

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
            {
                action();
            }
            else
            {
                Looper.MainLooper.Post(action);
            }
        }

        /// <summary>
        /// Does nothing in this stub, so the activity keeps its state; on Android, Finish ends the
        /// activity, which is then paused, stopped and destroyed.
        /// </summary>
        public void Finish()
        {
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        // Moves attached fragments (FragmentActivity) to the activity's state.
        internal virtual void DispatchState()
        {
        }

        // ---- host side: the phone calls these as Android does ----

        public void PerformCreate(Bundle savedInstanceState)
        {
            State = ActivityState.Created;
            OnCreate(savedInstanceState);
            DispatchState();
        }

        public void PerformStart()
        {
            State = ActivityState.Started;
            OnStart();
            DispatchState();
        }

        public void PerformResume()
        {
            State = ActivityState.Resumed;
            OnResume();
            DispatchState();
        }

        public void PerformPause()
        {
            State = ActivityState.Paused;
            DispatchState();
            OnPause();
        }

        public void PerformStop()
        {
            State = ActivityState.Stopped;
            DispatchState();
            OnStop();
        }

        public void PerformDestroy()
        {
            State = ActivityState.Destroyed;
            DispatchState();
            OnDestroy();
        }
    }
}

namespace Android.Support.V4.Content
{
    using Android.Content;
    using Android.Content.PM;

    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission)
        {
            lock (Context.Granted)
            {
                // Only permissions passed to ActivityCompat.RequestPermissions count as granted
                // here, unlike Android, which grants normal permissions such as BLUETOOTH,
                // BLUETOOTH_ADMIN and NFC at install time, so they check as granted without a
                // request.
                return Context.Granted.Contains(permission) ? Permission.Granted : Permission.Denied;
            }
        }
    }
}

namespace Android.Support.V4.App
{
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.OS;

    public static class ActivityCompat
    {
        /// <summary>
        /// The permission dialog: the phone's user allows every permission; the result arrives later on the
        /// main thread in OnRequestPermissionsResult, as on Android.
        /// </summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            lock (Context.Granted)
            {
                foreach (var p in permissions)
                {
                    Context.Granted.Add(p);
                }
            }
            // A new array holds zeros, and zero is Permission.Granted, so every requested
            // permission is reported as granted.
            var results = new Permission[permissions.Length];
            Looper.MainLooper.Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, results));
        }
    }

    public class Fragment : Java.Lang.Object
    {
        internal ActivityState State = ActivityState.Initial;

        public FragmentActivity Activity { get; internal set; }

        public string Tag { get; internal set; }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual void OnStart()
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnStop()
        {
        }

        public virtual void OnDestroy()
        {
        }

        // Runs the callbacks between the fragment's state and the target state, in Android's order.
        internal void MoveTo(ActivityState target)
        {
            if (State == ActivityState.Initial && target != ActivityState.Destroyed)
            {
                State = ActivityState.Created;
                OnCreate(null);
            }
            if (target == ActivityState.Started || target == ActivityState.Resumed)
            {
                if (State != ActivityState.Started && State != ActivityState.Resumed && State != ActivityState.Paused)
                {
                    State = ActivityState.Started;
                    OnStart();
                }
                if (target == ActivityState.Resumed && State != ActivityState.Resumed)
                {
                    State = ActivityState.Resumed;
                    OnResume();
                }
            }
            else if (target == ActivityState.Paused || target == ActivityState.Stopped || target == ActivityState.Destroyed)
            {
                if (State == ActivityState.Resumed)
                {
                    State = ActivityState.Paused;
                    OnPause();
                }
                if (target != ActivityState.Paused && (State == ActivityState.Paused || State == ActivityState.Started))
                {
                    State = ActivityState.Stopped;
                    OnStop();
                }
                if (target == ActivityState.Destroyed && State != ActivityState.Destroyed)
                {
                    State = ActivityState.Destroyed;
                    OnDestroy();
                }
            }
        }
    }

    public class FragmentActivity : Activity
    {
        private FragmentManager fragmentManager;

        public FragmentManager SupportFragmentManager => fragmentManager ?? (fragmentManager = new FragmentManager(this));

        internal override void DispatchState()
        {
            fragmentManager?.MoveAll(State);
        }
    }

    public sealed class FragmentManager : Java.Lang.Object
    {
        private readonly FragmentActivity activity;
        private readonly List<Fragment> fragments = new List<Fragment>();

        internal FragmentManager(FragmentActivity activity)
        {
            this.activity = activity;
        }

        public FragmentTransaction BeginTransaction()
        {
            return new FragmentTransaction(this);
        }

        internal void Attach(Fragment fragment, string tag)
        {
            fragment.Activity = activity;
            fragment.Tag = tag;
            fragments.Add(fragment);
            if (activity.State != ActivityState.Initial)
            {
                fragment.MoveTo(activity.State);
            }
        }

        internal void MoveAll(ActivityState state)
        {
            foreach (var f in fragments.ToArray())
            {
                f.MoveTo(state);
            }
        }
    }

    public sealed class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager manager;
        private readonly List<(Fragment Fragment, string Tag)> added = new List<(Fragment, string)>();

        internal FragmentTransaction(FragmentManager manager)
        {
            this.manager = manager;
        }

        public FragmentTransaction Add(Fragment fragment, string tag)
        {
            added.Add((fragment, tag));
            return this;
        }

        public int Commit()
        {
            // Attaches the fragments at once on the calling thread and returns the number added,
            // unlike Android, which runs a commit later on the main thread and returns a
            // back-stack id, or -1 when the transaction was not added to the back stack.
            foreach (var (fragment, tag) in added)
            {
                manager.Attach(fragment, tag);
            }
            return added.Count;
        }
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
    }
}
