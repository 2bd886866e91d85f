/*
 * Shows the help text for one configuration parameter. The page that opened help stores a title in
 * DataHandler's HelpTitle, and that title becomes HeaderTitle. computeText then looks the title up
 * in the tag library's translation list. An entry matches when either of its first two values
 * equals the title. The entry's key, with any "_description" or "_constraints" suffix removed,
 * names the parameter whose localized description and constraints fill Description and Constraint.
 */
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.ViewModel.Base;
using ElaSoftwareCommon.Model.Localization;
using ElaTagClassLibrary;
using ElaTagClassLibrary.ElaTags;
using ElaTagClassLibrary.ElaTags.Bluetooth;
using MvvmHelpers;
using Plugin.Permissions.Abstractions;

namespace DeviceManagerMobileUi.ViewModel
{
    public class HelpViewModel : ViewModelBase
    {
        string headerTitle;
        string description;
        string constraint;

        public HelpViewModel()
        {
            // Must be set before computeText runs, because computeText compares each translation
            // against HeaderTitle.
            this.HeaderTitle = DataHandler.getInstance().HelpTitle;

            computeText();
        }

        private void computeText()
        {
            // Every entry is scanned with no early exit, so the last matching entry sets the
            // texts. With no match, both texts stay null. Each entry needs at least two values, or
            // the indexing below throws.
            foreach (LocalizedItem localizedItem in ElaTagLibLocalization.getInstance().TranslationDictionnary.translations)
            {
                //Check the correct parameter
                if (localizedItem.values[0].Equals(this.HeaderTitle) || localizedItem.values[1].Equals(this.HeaderTitle))
                {
                    string TagParameter = string.Empty;
                    //check for help text
                    if (localizedItem.key.Contains("description"))
                    //the localization item is the description
                    {
                        // Split keeps the text before the first "_description", so
                        // "interval_description" gives "interval".
                        TagParameter = localizedItem.key.Split(new string[] { "_description" }, System.StringSplitOptions.None)[0];
                    }
                    else if (localizedItem.key.Contains("constraints"))
                    //the localization item is the constraint
                    {
                        TagParameter = localizedItem.key.Split(new string[] { "_constraints" }, System.StringSplitOptions.None)[0];
                    }
                    else
                    //other item
                    {
                        TagParameter = localizedItem.key;
                    }

                    // Both lookups use the same stripped key, so a match on a description entry
                    // also loads the constraints.
                    this.Description = TagBleConstants.getLocalizedParameterDescription(TagParameter);
                    this.Constraint = TagBleConstants.getLocalizedParameterConstraints(TagParameter);
                }
            }
        }

        /// <summary>
        /// the header title from the main view
        /// </summary>
        public string HeaderTitle
        {
            get { return this.headerTitle; }
            set
            {
                SetProperty(ref this.headerTitle, value);
            }
        }
        /// <summary>
        /// the parameter text description given from the main view parameter
        /// </summary>

        public string Description
        {
            get { return this.description; }
            set
            {
                SetProperty(ref this.description, value);
            }
        }
        /// <summary>
        /// the parameter text constraints given from the main view parameter
        /// </summary>
        public string Constraint
        {
            get { return this.constraint; }
            set
            {
                SetProperty(ref this.constraint, value);
            }
        }


    }
}
