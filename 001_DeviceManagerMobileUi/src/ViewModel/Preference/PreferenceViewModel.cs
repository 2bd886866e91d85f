/*
 * Backs the preferences page, which edits a stored BLE password and lets the user toggle tag names
 * in PreferenceService.PreferencesList.SavedList. The constructor reads the password through
 * PreferenceServie and builds ListFav from a snapshot of SavedList. The StarTapped command then
 * adds a tapped name that is absent or removes one that is present. Each change replaces SavedList
 * with a new List rather than changing the current one, and ListFav is not rebuilt afterwards.
 */
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Service.Preference;
using DeviceManagerMobileUi.ViewModel.Base;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.ViewModel.Preference
{
    // Page Preference
    public class PreferenceViewModel : ViewModelBase
    {
        // Text
        string textPwdPreference;

        /// ------------------------------/// 
        /// Manage Star Tag Fav ////
        /// -------------------------//

        Command starTapped;
        // Star
        public ICommand StarTapped
        {
            get
            {
                // Created on the first read and cached, so bindings share one command instance.
                return starTapped ??
                    (starTapped = new Command<string>(async (param) => await OnStarTapped(param)));
            }
        }

        async Task OnStarTapped(string tagName)
        {

            // This toggles the name. For example, with SavedList [A, B], tapping A leaves [B], and
            // tapping A again gives [B, A], because the name is appended at the end.
            if (ContainInList(tagName))
            {
                RemoveToList(tagName);
            }
            else
            {
                AddToList(tagName);
            }

        }

        /// <summary>
        /// Add a text to observable collection saved for bluetooth
        /// </summary>
        /// <param name="text"></param>
        private void AddToList(string text)
        {
            // Copies the current entries, appends text at the end and assigns the copy back.
            // Duplicates are not checked here; the Contains test in OnStarTapped keeps a name from
            // being added twice.
            PreferenceService.PreferencesList.SavedList = new List<string>(PreferenceService.PreferencesList.SavedList)
            {
                text
            };
        }

        /// <summary>
        /// Remove text from Observable collection bluetooth
        /// </summary>
        /// <param name="text"></param>
        private void RemoveToList(string text)
        {
            List<string> listBtTemp = new List<string>(PreferenceService.PreferencesList.SavedList);

            // List.Remove drops only the first equal entry and does nothing if the text is absent.
            listBtTemp.Remove(text);

            PreferenceService.PreferencesList.SavedList = listBtTemp;
        }
        /// <summary>
        ///  Bool condition if observale collection containes value or not
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private bool ContainInList(string text)
        {
            return PreferenceService.PreferencesList.SavedList.Contains(text);
        }

        /// <summary>
        /// For list fav Tags
        /// </summary>
        ObservableCollection<TagBluetooth> listFav = new ObservableCollection<TagBluetooth>();  /// TagBluetooth is a model

        // Constructeur
        public PreferenceViewModel()
        {
            // Because the setter also saves the value, this assignment writes the loaded value
            // straight back under "PWD_BLE".
            TextPwdPreference = PreferenceServie.GetPreference("PWD_BLE", "");
           
            // The loop iterates over a copy, so it reads a fixed snapshot of the saved names. Each
            // name becomes a gold-coloured entry.
            foreach (string savedName in new List<string>(PreferenceService.PreferencesList.SavedList))
            {
                ListFav.Add(new TagBluetooth()
                {
                    TagName = savedName,
                    TagColor = Color.Gold
                });
            }
        }

        #region Methodes
        #region  Encapsulation
        public string TextPwdPreference
        {
            get
            {
                return textPwdPreference;
            }
            set
            {
                SetProperty(ref textPwdPreference, value);
                // Every assignment, including each edit bound from the page, is saved at once
                // under the same key that the constructor reads.
                PreferenceServie.SetPreference("PWD_BLE", value);
            }
        }

        public ObservableCollection<TagBluetooth> ListFav
        {
            get
            {
                return listFav;
            }
            set
            {
                SetProperty(ref listFav, value);
            }
        }


        #endregion
        #endregion
    }
}
