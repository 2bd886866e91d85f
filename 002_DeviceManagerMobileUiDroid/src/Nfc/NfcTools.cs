/*
 * Provides one shared, lazily created instance whose check decides, by plain substring tests,
 * whether a JSON text carries a given set of configuration keys.
 */
using Android.App;
using Android.Content;
using Android.Nfc;
using Android.Nfc.Tech;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Java.Security;
using System;
using System.Linq;
using static Android.Nfc.NdefRecord;

namespace DeviceManagerMobileUi.Droid.Nfc
{
    class NfcTools
    {
        #region Singleton
        private static NfcTools instance = null;

        protected const string TARGET_KEY_NAME = "Name";
        protected const string TARGET_KEY_ENABLE = "EN";
        protected const string TARGET_KEY_MACADDR = "MacAddr";
        protected const string TARGET_KEY_ACCEN = "AccEN";
        protected const string TARGET_KEY_ACCTHRESH = "AccThresh";
        protected const string TARGET_KEY_STORAGELS = "StorageLS";

        public static NfcTools getInstance()
        {
            if (instance == null)
            {
                instance = new NfcTools();
            }
            return instance;
        }

        #endregion

        #region public methods
        /// <summary>
        /// Returns true only when all four of MacAddr, AccEN, AccThresh and StorageLS occur
        /// anywhere in the text, whether as keys or inside values. A text lacking AccThresh gives
        /// false, and a null json throws.
        /// </summary>
        public bool isQuuppa(string json)
        {
            if (json.Contains(TARGET_KEY_MACADDR)
                && json.Contains(TARGET_KEY_ACCEN)
                && json.Contains(TARGET_KEY_ACCTHRESH)
                && json.Contains(TARGET_KEY_STORAGELS))
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
