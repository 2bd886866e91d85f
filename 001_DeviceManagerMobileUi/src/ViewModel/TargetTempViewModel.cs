/*
 * Keeps an editable list of up to three calibration pairs for the datalogger, each a target and a
 * measured temperature. Commands add, remove and renumber entries. Help opens HelpViewModel after
 * storing the tapped title in DataHandler. When "UpdateDatalogger" arrives, the list is serialized
 * as "[targets];[measured]" and checked against the Bluetooth datalogger rules. The result is
 * broadcast as "DataloggerUpdateUi", with "N/A" sent for an empty or invalid list.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using DeviceManagerMobileUi.ViewModel.Base;
using System.Collections.ObjectModel;
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Ela;
using ElaTagClassLibrary.ElaTags.Bluetooth.Rules;
using DeviceManagerMobileUi.MarkupExtension;

namespace DeviceManagerMobileUi.ViewModel
{
    public class TargetTempViewModel : ViewModelBase
    {
        private Command removeItem;

        /// <summary>
        /// Remove temp command ON CLICK
        /// </summary>
        public ICommand RemoveItem
        {
            get
            {
                // Built once and cached. The parameter is the label of the entry to remove.
                return removeItem ?? (removeItem = new Command<string>((param) =>
                {
                    OnRemoveItem(param);
                }));
            }
        }

        private Task OnHelpPage()
        {
            return NavigationService.NavigateToAsync<ViewModel.HelpViewModel>(true);
        }

        private Command helpTapped;

        /// <summary>
        /// Fire command for help target temp test
        /// </summary>
        public ICommand HelpTapped
        {
            get
            {
                return this.helpTapped ?? (this.helpTapped = new Command<string>(async (param) => await OnHelpTapped(param)));
            }
        }

        /// <summary>
        /// On help tapped
        /// </summary>
        /// <param name="helpTitle"></param>
        private async Task OnHelpTapped(string helpTitle)
        {
            // Stored before navigating, because HelpViewModel reads HelpTitle in its constructor.
            DataHandler.getInstance().HelpTitle = helpTitle;
            await OnHelpPage();
        }


        /// <summary>
        /// The items.
        /// </summary>
        private ObservableCollection<SensorsCalibration> items =
            new ObservableCollection<SensorsCalibration>();

        /// <summary>
        /// Initializes a new instance of the <see cref="TargetTempViewModel"/> class.
        /// </summary>
        public TargetTempViewModel()
        {
            // Serialization happens only when this message arrives, not when Items change.
            MessagingCenter.Subscribe<App, string>((App)Application.Current, "UpdateDatalogger", OnUpdateDatalog);

        }

        /// <summary>
        /// On update dataloger temperature data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="stringEmpty"></param>
        private void OnUpdateDatalog(App sender, string stringEmpty)
        {
            string sensorsCalibrationTargetString = string.Empty;
            string sensorsCalibrationMeasuredString = string.Empty;
            // With targets 20 and 30 and measured values 21 and 29, the loops and trims give
            // "[20/30];[21/29]". The trim removes the last "/", or with no items the "[" itself.
            sensorsCalibrationTargetString += "[";
            foreach (SensorsCalibration element in this.Items)
            {
                sensorsCalibrationTargetString += element.ValueTempTarget + "/";
            }
            sensorsCalibrationTargetString = sensorsCalibrationTargetString.Substring(0, sensorsCalibrationTargetString.Length - 1);
            sensorsCalibrationTargetString += "]";

            sensorsCalibrationMeasuredString += "[";
            foreach (SensorsCalibration element in this.Items)
            {
                sensorsCalibrationMeasuredString += element.ValueTempMeasured + "/";
            }
            sensorsCalibrationMeasuredString = sensorsCalibrationMeasuredString.Substring(0, sensorsCalibrationMeasuredString.Length - 1);
            sensorsCalibrationMeasuredString += "]";


            string sensorsCalibration = sensorsCalibrationTargetString + ";" + sensorsCalibrationMeasuredString;

            // An empty list gives "]" for each half, so "];]" with length 3 is the empty case.
            if (sensorsCalibration.Length == 3)
            {
                sensorsCalibration = "N/A";
            }
            else if (!TagBluetoothRules.matchDataloggerCalibrationValues(sensorsCalibration))
            {
                // A non-empty list that fails the datalogger rule check is also reported as N/A.
                sensorsCalibration = "N/A";
            }
            // Listeners get either the serialized pairs or N/A, never a partial string.
            MessagingCenter.Send<App, string>((App)Application.Current, "DataloggerUpdateUi", sensorsCalibration);
        }

        /// <summary>
        /// Add temp command on click
        /// </summary>
        public ICommand AddItem
        {
            // A new command object is built on each read.
            get { return new AsyncCommand(OnAddItem); }
        }

        /// <summary>
        /// Clear Items on Click
        /// </summary>
        public ICommand ClearAll
        {
            get { return new AsyncCommand(OnClearItems); }
        }

        /// <summary>
        /// Remove an item from collection
        /// </summary>
        /// <param name="itemLabel"></param>
        private void OnRemoveItem(string itemLabel)
        {
            SensorsCalibration itemToDelete = null;
            // The loop does not stop at a match, so with duplicate labels the last one is removed.
            // With no match, Remove gets null, which leaves the list unchanged.
            foreach (SensorsCalibration element in this.Items)
            {
                if (element.ValueTempNo.Equals(itemLabel))
                {
                    itemToDelete = element;
                }
            }
            this.Items.Remove(itemToDelete);

            // Renumbering from 1 keeps the labels contiguous. Removing entry 2 of 3 relabels the
            // old entry 3 as 2, so the next add, numbered Count + 1, does not repeat a label.
            int num = 1;
            foreach (SensorsCalibration element in this.Items)
            {
                element.ValueTempNo = TranslateExtension.GetLangRessource("TxtTempValueNo") + num;
                num++;
            }
        }

        /// <summary>
        /// Clear collection
        /// </summary>
        /// <returns></returns>
        private async Task OnClearItems()
        {
            IsBusy = true;
            this.Items.Clear();
            // Holds IsBusy true for 50 ms after the clear.
            await Task.Delay(50);
            IsBusy = false;
        }

        /// <summary>
        /// When add item
        /// </summary>
        /// <returns></returns>
        private async Task OnAddItem()
        {
            IsBusy = true;

            // The number is Count + 1, so with three entries it is 4 and the alert is shown
            // instead of adding.
            int nextNumber = nextItemNumber();
            //the validation of the module (3 values)
            if (nextNumber <= 3)
            {
                // The label is the localized prefix plus the number, so the second entry gets the
                // prefix followed by 2.
                this.Items.Add(new SensorsCalibration
                {
                    ValueTempNo = TranslateExtension.GetLangRessource("TxtTempValueNo") + nextNumber,
                    TxtTempTarget = TranslateExtension.GetLangRessource("TxtTempTarget"),
                    TxtValueMeasured = TranslateExtension.GetLangRessource("TxtTempMeasured")
                });
            }
            else
            {
                await DialogService.ShowAlertAsync(TranslateExtension.GetLangRessource("TxtWarningSensorNo"), TranslateExtension.GetLangRessource("TxtError"), "Ok");
            }

            IsBusy = false;
        }

        private int nextItemNumber()
        {
            // Relies on labels being renumbered after each removal, so that this number matches
            // the list position.
            return Items.Count + 1;
        }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>The items.</value>
        public ObservableCollection<SensorsCalibration> Items
        {
            get { return items; }
            set { SetProperty(ref items, value); }
        }

    }

}
