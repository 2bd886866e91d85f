/*
 * Edits a list of at most three polynomial coefficients, each a decimal and exponent pair also
 * shown as a combined "decimal e exponent" string. Commands add, remove and clear rows. Messages
 * from the App instance drive the rest. Entry-change messages refresh the combined string of
 * matching rows. "UpdatePolyExp" joins every row into "[decimals];[exponents]" text, checks it
 * with TagBluetoothRules and broadcasts either that text or "N/A" on "UpdatePolyExpUi", which
 * TabsDataloggerViewModel stores in its polynomial row. Help taps record a title in the
 * DataHandler instance before opening the help page.
 */
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.MarkupExtension;
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Utils;
using DeviceManagerMobileUi.ViewModel.Base;
using ElaTagClassLibrary.ElaTags.Bluetooth;
using ElaTagClassLibrary.ElaTags.Bluetooth.Rules;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.ViewModel
{
    public class ExpoPolyViewModel : ViewModelBase
    {
        /// <summary>
        /// Both fields are filled on the first read of their property and reused afterwards,
        /// whereas AddItem and ClearAll build a new AsyncCommand on every read.
        /// </summary>
        Xamarin.Forms.Command removeItem;
        Xamarin.Forms.Command helpTapped;

        public ICommand RemoveItem
        {
            get
            {
                // The string parameter is a row label such as "Coefficient b", which OnRemoveItem
                // compares with each row's CoefficienNo.
                return removeItem ??
                    (removeItem = new Xamarin.Forms.Command<string>(async (string param) =>
                                     await this.OnRemoveItem(param)
                                   ));
            }
        }

        private Task OnHelpPage()
        {
            return NavigationService.NavigateToAsync<HelpViewModel>(true);
        }

        public ICommand HelpTapped
        {
            get
            {
                return helpTapped ??
                    (helpTapped = new Xamarin.Forms.Command<string>(async (string param) =>
                                             await OnHelpTapped(param)
                                   ));
            }
        }

        private async Task OnHelpTapped(string helpTitle)
        {
            // The title is stored in the shared DataHandler instance before navigation starts, so
            // it is already set when the help page is pushed.
            DataHandler.getInstance().HelpTitle = helpTitle;
            await OnHelpPage();
        }

        private ObservableCollection<PolyCoeff> items = new ObservableCollection<PolyCoeff>();
        /// <summary>
        /// List order decides which letter a new row takes: c first, then b, then a. Having three
        /// letters is what limits the list to three rows.
        /// </summary>
        private List<string> coeffLetters = new List<string> { "c", "b", "a" };

        public ExpoPolyViewModel()
        {
            // All three subscriptions expect the App instance as sender. For the two EntryChanged
            // messages the string is the entered text. For UpdatePolyExp the string is ignored.
            MessagingCenter.Subscribe<App, string>((App)Application.Current, "UpdatePolyExp", OnUpdatePolyExp);
            MessagingCenter.Subscribe<App, string>((App)Application.Current, "EntryChangedDec", OnVerifyDataDecimal);
            MessagingCenter.Subscribe<App, string>((App)Application.Current, "EntryChangedExpo", OnVerifyDataExponent);          
        }

        public ICommand AddItem => new AsyncCommand(OnAddItem);

        public ICommand ClearAll => new AsyncCommand(OnClearItems);

        private void OnVerifyDataDecimal(App sender, string value)
        {
            foreach (PolyCoeff item in items)
            {               
                // Rows are matched by the string form of their value, so every row whose decimal
                // prints the same as the entry is refreshed. For example, entry "2" on a row with
                // exponent 3 gives FinalValue "2e3".
                if (item.DecimalValue.ToString().Equals(value))
                {
                    item.FinalValue = value + "e" + item.ExponentValue.ToString();
                }
            }
        }

        private void OnVerifyDataExponent(App sender, string value)
        {
            foreach (PolyCoeff item in items)
            {
                // This mirrors OnVerifyDataDecimal: a row whose exponent text equals the entry
                // keeps its own decimal. For example, decimal 2 and entry "5" give "2e5".
                if (item.ExponentValue.ToString().Equals(value))
                {
                    item.FinalValue = item.DecimalValue.ToString() + "e" + value;
                }
            }
        }

        private void OnUpdatePolyExp(App sender, string stringEmpty)
        {
            string decimalValue = string.Empty;
            string exponentValue = string.Empty;

            // With rows 1e1 and 2e3 this builds "[1/2" and the Substring drops the trailing slash
            // before "]" closes it. With no rows the Substring removes the "[" itself, leaving
            // just "]".
            decimalValue += "[";
            foreach (PolyCoeff item in items)
            {
                decimalValue += item.DecimalValue.ToString() + "/";
            }
            decimalValue = decimalValue.Substring(0, decimalValue.Length - 1);
            decimalValue += "]";

            exponentValue += "[";
            foreach (PolyCoeff item in items)
            {
                exponentValue += item.ExponentValue.ToString() + "/";
            }
            exponentValue = exponentValue.Substring(0, exponentValue.Length - 1);
            exponentValue += "]";

            string rawData = decimalValue + ";" + exponentValue;
            // A length of 3 only comes from the empty list, where both halves collapse to "]" and
            // rawData is "];]". Two rows give something like "[1/2];[1/3]", which must then pass
            // the polynomial rule or also become "N/A".
            if (rawData.Length == 3)
            {
                rawData = "N/A";
            } else if(!TagBluetoothRules.matchDataloggerPolynomialValues(rawData))
            {
                rawData = "N/A";
            }
            
            // TabsDataloggerViewModel subscribes to this message and copies the string into its
            // polynomial row's PropertieExpoPoly.
            MessagingCenter.Send((App)Application.Current, "UpdatePolyExpUi", rawData);
        }

        private async Task OnRemoveItem(string coeffLabel)
        {
            PolyCoeff polyRemove = null;
            foreach (PolyCoeff piCoeff in items)
            {
                // The loop does not stop at a match, so with duplicate labels the last match is
                // removed. If nothing matches, polyRemove stays null and Remove finds nothing, so
                // the list is unchanged.
                if (piCoeff.CoefficienNo.Equals(coeffLabel))
                {
                    polyRemove = piCoeff;
                }
            }
            items.Remove(polyRemove);
            
            await Task.Delay(50);
        }

        private async Task OnClearItems()
        {
            IsBusy = true;
            items.Clear();
            await Task.Delay(50);
            IsBusy = false;
        }

        private async Task OnAddItem()
        {
            IsBusy = true;
            List<string> usedLetters = new List<string>();
            foreach (var coeff in items)
            {
                // The letter is taken from the label's last character, so "Coefficient b" marks
                // "b" as used.
                usedLetters.Add(coeff.CoefficienNo.Substring(coeff.CoefficienNo.Length - 1));
            }

            string freeLetter = string.Empty;

            foreach (string coeff in coeffLetters)
            {
                if (!usedLetters.Contains(coeff))
                {
                    freeLetter = coeff;
                    break;
                }
            }

            // An empty freeLetter means all three letters are taken, so the user is warned instead of a
            // fourth item being added.
            if (!freeLetter.Equals(string.Empty))
            {
                // Defaults are kept consistent, with FinalValue "1e1" matching DecimalValue 1 and
                // ExponentValue 1.
                items.Add(new PolyCoeff
                {
                    CoefficienNo = "Coefficient " + freeLetter,
                    DecimalValue = 1,
                    ExponentValue = 1,
                    FinalValue = "1e1"
                });
            }
            else
            {
                await DialogService.ShowAlertAsync(TranslateExtension.GetLangRessource("TxtWarningSensorNo"), TranslateExtension.GetLangRessource("TxtError"), "Ok");
            }
            IsBusy = false;
        }

        public ObservableCollection<PolyCoeff> Items
        {
            get => items;
            set => SetProperty(ref items, value);
        }
    }
}
