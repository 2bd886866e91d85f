/*
 * Android launcher activity that hosts the shared Xamarin.Forms app and bridges NFC tag reads into
 * it. OnCreate starts the UI plugins, asks for any missing runtime permissions and loads App. On
 * first creation it also adds an NfcController fragment that holds a weak reference back to this
 * activity as its callback. Tags from the launching intent or from OnNewIntent pass through
 * handleIntent, which forwards matching ones to App over MessagingCenter. Foreground dispatch is
 * switched on in OnResume and off in OnPause while an adapter exists, and the adapter is released
 * in OnDestroy.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Nfc;
using Android;
using Android.Runtime;
using Android.Support.V4.App;
using Rg.Plugins.Popup;
using Plugin.CurrentActivity;
using Plugin.InAppBilling;
using Plugin.Permissions;
using Android.Support.V4.Content;
using Acr.UserDialogs;
using Xamarin.Essentials;
using Xamarin.Forms;
using Android.Views;
using Xamarin.Forms.DataGrid;

namespace DeviceManagerMobileUi.Droid
{
    // Listing ScreenSize and Orientation in ConfigurationChanges keeps rotation from recreating
    // the activity, so OnCreate and its fragment setup do not run again on rotation.
    [Activity(Label = "Device Manager Mobile", Icon = "@mipmap/icon", Theme = "@style/MainTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    [IntentFilter(new[] { NfcAdapter.ActionTechDiscovered },
                  Categories = new[] { Intent.CategoryDefault },
                  DataPathPrefix = "/android/com.companyname.device_manager_mobile/callback",
                  DataScheme = "com.companyname.device_manager_mobile"
                  )]
#pragma warning disable CS0618 // Type or member is obsolete
    [MetaData(NfcAdapter.ActionTechDiscovered, Resource = "@xml/techlist")]
#pragma warning restore CS0618 // Type or member is obsolete
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity, NfcUtility.AccountCallback
    {
        // Used as the tag under which the NFC fragment is added in OnCreate.
        private static readonly string TAG = nameof(MainActivity);
        // MIME type compared in handleIntent and added as the data type of the foreground-dispatch
        // filter; it is public static and mutable, so changing it affects both.
        public static string TARGET_JSON_TYPE = "r/json";

        // Filled by updateNonGrantedPermissions; it is empty when every listed permission is
        // already granted.
        private string[] PermissionsArray;
        // Null on devices without NFC, so every use below checks for null first; it is set back to
        // null in OnDestroy.
        private NfcAdapter nfcAdapter;
        // Reader-mode flags that poll NFC-A tags and skip the platform's NDEF check.
        public NfcReaderFlags READER_FLAGS = NfcReaderFlags.NfcA | NfcReaderFlags.SkipNdefCheck;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            
            // These layout resources must be set before base.OnCreate, because
            // FormsAppCompatActivity reads them while the activity is created.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);

            global::Rg.Plugins.Popup.Popup.Init(this, savedInstanceState);
            DataGridComponent.Init();



            // Sets the current activity early so that plugins initialised below can reach it.
            CrossCurrentActivity.Current.Activity = this;
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
#pragma warning disable CS0618 // Type or member is obsolete
            // Forms flags must be set before Forms.Init to take effect.
            Forms.SetFlags("Expander_Experimental");
#pragma warning restore CS0618 // Type or member is obsolete
            Forms.Init(this, savedInstanceState);
            UserDialogs.Init(this);
            CrossCurrentActivity.Current.Init(this, savedInstanceState);

            nfcAdapter = NfcAdapter.GetDefaultAdapter(ApplicationContext);
            // Processes the intent that launched the activity, so a tag that started the app is
            // handled the same way as later tags.
            handleIntent(Intent);

            updateNonGrantedPermissions();

            try
            {
                if (PermissionsArray != null && PermissionsArray.Length > 0)
                {
                    // Runtime permission requests exist only from API 23 onward; on older versions
                    // the manifest permissions are granted at install. Results arrive in
                    // OnRequestPermissionsResult with request code 0.
                    if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.M)
                    {
                        ActivityCompat.RequestPermissions(this, PermissionsArray, 0);
                    }
                }
            }
            catch (Exception)
            {

            }

            LoadApplication(new App());
          
            // Keeps the screen on while this activity's window is visible.
            this.Window.SetFlags(WindowManagerFlags.KeepScreenOn, WindowManagerFlags.KeepScreenOn);
            // savedInstanceState is null only on a fresh start; on recreation the FragmentManager
            // restores the fragment itself, so adding it again would leave two fragments under the
            // same tag.
            if (savedInstanceState == null)
            {
                var transaction = SupportFragmentManager.BeginTransaction();
                // The weak reference lets the fragment call back without keeping the activity
                // alive.
                var fragment = new DeviceManagerMobileUi.Droid.Nfc.NfcController(new WeakReference<NfcUtility.AccountCallback>(this));
                transaction.Add(fragment, TAG);
                transaction.Commit();
            }
        }


        protected override void OnActivityResult(int requestCode, Result resultCode, global::Android.Content.Intent data)
        {

            base.OnActivityResult(requestCode, resultCode, data);
            // Passes results on to the billing plugin so its purchase flows can complete.
            InAppBillingImplementation.HandleActivityResult(requestCode, resultCode, data);
        }
        /*
         *  NFC stuff
         */
        /**
         * Forwards the tag of a matching NDEF intent to the shared app
         */
        public  void handleIntent(Intent intent)
        {
            // Only NDEF-discovered intents carrying TARGET_JSON_TYPE forward a tag. For example,
            // NDEF_DISCOVERED with type "r/json" sends the tag, while NDEF_DISCOVERED with
            // "text/plain" returns without sending.
            string action = intent.Action;
            if (NfcAdapter.ActionNdefDiscovered.Equals(action))
            {

                String type = intent.Type;
                if (TARGET_JSON_TYPE.Equals(type))
                {

                    Android.Nfc.Tag tag = intent.GetParcelableExtra(NfcAdapter.ExtraTag) as Android.Nfc.Tag;

                    // Subscribers registered for "NewIntent" with sender type App receive the tag;
                    // Application.Current is cast to App to match that sender type.
                    MessagingCenter.Send<App, Android.Nfc.Tag>((App)Xamarin.Forms.Application.Current, "NewIntent", tag);
                }
                else
                {

                    return;
                }

            }
            else
            {
                 intent.GetParcelableExtra(NfcAdapter.ExtraTag);
            }



        }



       

        /**
         * @param activity The corresponding {@link Activity} requesting the foreground dispatch.
         * @param adapter  The {@link NfcAdapter} used for the foreground dispatch.
         */
        public static void setupForegroundDispatch(global::Android.App.Activity activity, NfcAdapter adapter)
        {
            Intent intent = new Intent(activity.ApplicationContext, activity.Class);
            // With SingleTop, a tag scanned while this activity is on top is delivered to
            // OnNewIntent instead of starting a new instance.
            intent.SetFlags(ActivityFlags.SingleTop);

            var pendingIntent = PendingIntent.GetActivity(activity.ApplicationContext, 0, intent, 0);
            IntentFilter[] filters = new IntentFilter[1];
            string[][] techList = new string[][] { new string[] { "android.nfc.tech.NdefFormatable" },
                                                         new string[] { "android.nfc.tech.NfcA" },
                                                         new string[] { "android.nfc.tech.Ndef" },
                new string[] { "android.nfc.tech.MifareUltralight" }};

            filters[0] = new IntentFilter();
            filters[0].AddAction(NfcAdapter.ActionTechDiscovered);
            filters[0].AddAction(NfcAdapter.ActionTagDiscovered);
            filters[0].AddAction(NfcAdapter.ActionNdefDiscovered);
            filters[0].AddAction(Intent.CategoryDefault);

            try
            {
                filters[0].AddDataType(TARGET_JSON_TYPE);
            }
            catch (IntentFilter.MalformedMimeTypeException)
            {
            }
            // With null filters and tech lists, Android routes every discovered tag to this
            // activity as a tag-discovered intent while it is in the foreground.
            adapter.EnableForegroundDispatch(activity, pendingIntent, null, null);
        }

        public void OnMessageRecieved(string message)
        {
            // called when NFC read tag is recieved by the NfcController
            RunOnUiThread(() => {
            });
        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Both plugins track their own pending permission requests, so each must receive the
            // result for its awaited request to finish.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            Plugin.Permissions.PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
        // Collects the six listed permissions that are not yet granted, in the order checked. For
        // example, if only Bluetooth and Nfc are already granted, PermissionsArray ends up with
        // BluetoothAdmin, the two location permissions and WriteExternalStorage.
        private void updateNonGrantedPermissions()
        {
            try
            {
                List<string> permsToGet = new List<string>();

                if (ContextCompat.CheckSelfPermission(ApplicationContext, Android.Manifest.Permission.Bluetooth) != Permission.Granted)
                {
                    permsToGet.Add(Android.Manifest.Permission.Bluetooth);
                }
                if (ContextCompat.CheckSelfPermission(ApplicationContext, Android.Manifest.Permission.Nfc) != Permission.Granted)
                {
                    permsToGet.Add(Android.Manifest.Permission.Nfc);
                }
                if (ContextCompat.CheckSelfPermission(ApplicationContext, Android.Manifest.Permission.BluetoothAdmin) != Permission.Granted)
                {
                    permsToGet.Add(Android.Manifest.Permission.BluetoothAdmin);
                }
                if (ContextCompat.CheckSelfPermission(ApplicationContext, Android.Manifest.Permission.AccessCoarseLocation) != Permission.Granted)
                {
                    permsToGet.Add(Android.Manifest.Permission.AccessCoarseLocation);
                }
                if (ContextCompat.CheckSelfPermission(ApplicationContext, Android.Manifest.Permission.AccessFineLocation) != Permission.Granted)
                {
                    permsToGet.Add(Android.Manifest.Permission.AccessFineLocation);
                }
                if (ContextCompat.CheckSelfPermission(ApplicationContext, Android.Manifest.Permission.WriteExternalStorage) != Permission.Granted)
                {
                    permsToGet.Add(Android.Manifest.Permission.WriteExternalStorage);
                }
                // Copies the list into PermissionsArray, keeping the same order.
                PermissionsArray = new string[permsToGet.Count];
                for (int i = 0; i < permsToGet.Count; i++)
                {
                    PermissionsArray.SetValue(permsToGet[i], i);
                }
            }
            catch (Exception f)
            {

            }
        }
        protected override void OnNewIntent(Intent intent)
        {
            // Repeated tag scans arrive here because of the SingleTop flag set in
            // setupForegroundDispatch.
            handleIntent(intent);

            base.OnNewIntent(intent);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Foreground dispatch is enabled again on every resume, because OnPause turns it off.
            if (nfcAdapter != null)
            {
                // Invoked whenever the activity comes into the
                // foreground to enable "foreground dispatch" ... 'gives priority' to handle with our activity
                setupForegroundDispatch(this, nfcAdapter);
            }
        }
        protected override void OnPause()
        {
            if (nfcAdapter != null)
            {
                // Android requires foreground dispatch to be disabled before the activity finishes
                // pausing, so this runs before base.OnPause.
                nfcAdapter.DisableForegroundDispatch(this);
            }

            base.OnPause();
        }
        protected override void OnDestroy()
        {
            if (nfcAdapter != null)
            {
                // After disposing, the field is set to null so that the null checks in OnResume
                // and OnPause skip any later use.
                nfcAdapter.Dispose();
                nfcAdapter = null;
            }
            base.OnDestroy();
        }
        // The created, started and resumed handlers each point CrossCurrentActivity at the given
        // activity; the remaining lifecycle handlers do nothing.
        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityDestroyed(Activity activity)
        {
        }

        public void OnActivityPaused(Activity activity)
        {
        }

        public void OnActivityResumed(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }

        public void OnActivityStarted(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityStopped(Activity activity)
        {
        }
    }
}
