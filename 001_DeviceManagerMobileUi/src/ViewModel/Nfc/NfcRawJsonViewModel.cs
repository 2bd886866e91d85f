using DeviceManagerMobileUi.Ela;
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.ViewModel.Base;
using MvvmHelpers;
using Newtonsoft.Json;
using System;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.ViewModel.Nfc
{
    //Page Nfc Raw
    public class NfcRawJsonViewModel : ViewModelBase
    {
        //Json Raw
        string firstRecord;
        string secondRecord;
        bool secondRecordVisible;
        
        /// <summary>
        /// Constructeur
        /// </summary>
        public NfcRawJsonViewModel()
        {
            ShowRaw();

            // Subscribes to refresh on "UpdateRawData" from the App; NfcConfigPage unsubscribes
            // when it comes back on screen, that is when this page is closed.
            MessagingCenter.Subscribe<App, string>(Application.Current, "UpdateRawData", ShowRaw);
        }
        /// <summary>
        /// Show the raw json of the records
        /// </summary>
        void ShowRaw()
        {
            // If has now two json ( Two Records) change visibility
            if (TagsFactory.getInstance().Json.Count == 2)
            {
                // Exactly two records shows both; any other count shows only the first.
                SecondRecordVisible = true;
                FirstRecord = TagsFactory.getInstance().Json[0];
                SecondRecord = TagsFactory.getInstance().Json[1];
            }
            else
            {
                SecondRecordVisible = false;
                // Json must hold at least one entry, or indexing [0] throws.
                FirstRecord = TagsFactory.getInstance().Json[0];
            }
        }

        /// <summary>
        /// ShowRaw with variable needed when call by messageCenter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="emptyString"></param>
        void ShowRaw(App sender, string emptyString)
        {
            // If has now two json ( Two Records) change visibility
            if (TagsFactory.getInstance().Json.Count == 2)
            {
                SecondRecordVisible = true;
                FirstRecord = TagsFactory.getInstance().Json[0];
                SecondRecord = TagsFactory.getInstance().Json[1];
            }
            else
            {
                SecondRecordVisible = false;
                FirstRecord = TagsFactory.getInstance().Json[0];
            }
        }
        #region Methodes
        /// <summary>
        /// Encapsulation
        /// </summary>
        public string FirstRecord { get => firstRecord; 
            set 
            {
                SetProperty(ref firstRecord, value);

            } }

        public string SecondRecord { get => secondRecord; set 
            {
                SetProperty(ref secondRecord, value);
            }
        }

        public bool SecondRecordVisible { get => secondRecordVisible; set
            {
                SetProperty(ref secondRecordVisible, value);
            }
        }

        #endregion
    }
}
