/*
 * Runs Android NFC reader mode for the fragment's host activity: it is switched on when the
 * fragment is created and on each resume, and switched off on each pause. Each time it is enabled,
 * a new NfcUtility is built with a weak reference back to this fragment. That object subscribes to
 * the app's tag-write messages and is registered as the reader callback.
 */
using System;

using Android.App;
using Android.Nfc;
using Android.OS;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;


using NfcUtility;
using Android.Provider;
using Xamarin.Essentials;
using Android.Nfc.Tech;

namespace DeviceManagerMobileUi.Droid.Nfc
{
    public class NfcController : Android.Support.V4.App.Fragment, AccountCallback
    {
        private NfcUtility nfcDetection;
        private WeakReference<AccountCallback> messageCallback;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            EnableReaderMode();
        }

        public override void OnPause()
        {
            base.OnPause();
            DisableReaderMode();
        }

        public void OnAccountRecieved(string account)
        {
        }

        /// <summary>
        /// Used by Android when it recreates the fragment (rotation, process restore).
        /// </summary>
        public NfcController()
        {
        }

        public NfcController(WeakReference<AccountCallback> messageCallback)
        {
            this.messageCallback = messageCallback;
        }

        public void EnableReaderMode()
        {
            // Each enable replaces nfcDetection. The fragment is handed over through a
            // WeakReference, so the callback object holds no strong reference to it.
            nfcDetection = new NfcUtility(new WeakReference<AccountCallback>(this));

            nfcDetection.EventTagWriteRequest();
            var activity = Activity;
            var nfc = NfcAdapter.GetDefaultAdapter(activity);

            // GetDefaultAdapter returns null on a device without NFC, and reader mode is then
            // skipped without any error.
            if (nfc != null)
            {
                nfc.EnableReaderMode(activity, nfcDetection, READER_FLAGS, null);
            }
        }

        private void DisableReaderMode()
        {
            var activity = Activity;
            var nfc = NfcAdapter.GetDefaultAdapter(activity);

            if (nfc != null)
            {
                nfc.DisableReaderMode(activity);
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            EnableReaderMode();
        }

        public void OnMessageRecieved(string account)
        {
        }

        /// <summary>
        /// Polls only NFC-A tags and skips the platform's NDEF check, so the callback receives the
        /// raw tag.
        /// </summary>
        public static NfcReaderFlags READER_FLAGS = NfcReaderFlags.NfcA | NfcReaderFlags.SkipNdefCheck;
    }
}
