using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.Model;
using DeviceManagerMobileUi.Ui.Nfc.LoRa;
using DeviceManagerMobileUi.ViewModel.Base;
using ElaTagClassLibrary.ElaTags.Lora.Configuration;
using MvvmHelpers;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.ViewModel
{
    /// <summary>
    /// This view is used for Lora PP3E config for setting the SENSORS present behind the PP3E
    /// </summary>
    public class SensorConfigViewModel : ViewModelBase
    {
        private string propertieName = string.Empty;
        /// <summary>
        /// The items.
        /// </summary>
        private ObservableCollection<Sensor> items =
            new ObservableCollection<Sensor>();


        /// <summary>
        /// Initializes a new instance of the <see cref="SensorConfigViewModel"/> class.
        /// </summary>
        public SensorConfigViewModel()
        {
            PropertieName = MarkupExtension.TranslateExtension.GetLangRessource("TxtSensorOk");
            // Expects a TagLora.LoRaProperties. A null one makes the reads below throw.
            computeSensorAvailable(UiFactoryLoRa.getInstance().Properties);
            // Never unsubscribed here, so each instance keeps reacting to "LoraUpdateSensor".
            MessagingCenter.Subscribe<App, string>((App)Xamarin.Forms.Application.Current, "LoraUpdateSensor", OnUpdateProp);
        }

        /// <summary>
        /// Joins checked sensor types with commas in list order, for example "A,B". If none are
        /// checked it sends an empty string.
        /// </summary>
        private void OnUpdateProp(App sender, string stringEmpty)
        {
            string enableSensors = string.Empty;

            foreach (Sensor element in this.Items)
            {
                if (element.ValueCheck)
                {
                    enableSensors += element.SensorType + ',';
                }
            }

            if (enableSensors.Length > 0)
            {
                enableSensors = enableSensors.Substring(0, enableSensors.Length - 1);
            }

            // Writes the selection back into the shared LoRa properties before notifying the
            // config page, so a later write uses it.
            UiFactoryLoRa.getInstance().Properties.Sensors = UiFactoryLoRa.getInstance().computeLoraValue(UiFactoryLoRa.getInstance().Properties.Sensors.items, enableSensors);


            MessagingCenter.Send<App, string>((App)Xamarin.Forms.Application.Current, "LoraUpdateUi", enableSensors);
        }

        /// <summary>
        /// For the Lora updates in sensors values
        /// </summary>
        /// <param name="prop"></param>
        private void computeSensorAvailable(ElaTagClassLibrary.ElaTags.Lora.Configuration.TagLora.LoRaProperties prop)
        {
            //relevant for send to module
            System.Collections.Generic.List<object> sensors = prop.Sensors.items;

            //relevant for send to module
            ElaTagClassLibrary.ElaTags.Lora.Configuration.TagLora.SensorsProperties propSensor = prop.Sensors;

            // The seven configured sensor slots are taken in slot order, so checked sensors keep
            // their configured order.
            System.Collections.Generic.List<object> propSensorAsList = new System.Collections.Generic.List<object>();
            propSensorAsList.Add(propSensor.Sensor1.value);
            propSensorAsList.Add(propSensor.Sensor2.value);
            propSensorAsList.Add(propSensor.Sensor3.value);
            propSensorAsList.Add(propSensor.Sensor4.value);
            propSensorAsList.Add(propSensor.Sensor5.value);
            propSensorAsList.Add(propSensor.Sensor6.value);
            propSensorAsList.Add(propSensor.Sensor7.value);

            System.Collections.Generic.List<string> alSensors = new System.Collections.Generic.List<string>();
            System.Collections.ObjectModel.ObservableCollection<Sensor> items = new System.Collections.ObjectModel.ObservableCollection<Sensor>();
            //check first for the existing sensor CONFIG order
            foreach (object enableSensor in propSensorAsList)
            {
                // Each filled slot becomes a checked entry. The first empty slot appends every
                // known sensor not already listed and held by no slot, unchecked. Later empty
                // slots add nothing new, and alSensors prevents duplicates.
                if (enableSensor != null)
                {
                    items.Add(new Sensor { SensorType = enableSensor.ToString(), ValueCheck = true });
                    alSensors.Add(enableSensor.ToString());
                }
                else
                {
                    foreach (object allSensor in sensors)
                    {
                        if (!alSensors.Contains(allSensor.ToString()) && !propSensorAsList.Contains(allSensor))
                        {
                            items.Add(new Sensor { SensorType = allSensor.ToString(), ValueCheck = false });
                            alSensors.Add(allSensor.ToString());
                        }

                    }

                }

            }
            // The whole collection is replaced at once, so the binding gets a single change
            // notification.
            Items = items;

        }

        /// <summary>
        /// the property name in sensor view name
        /// </summary>
        public string PropertieName
        {
            get { return this.propertieName; }
            set
            {
                SetProperty(ref this.propertieName, value);

            }
        }

        private Command helpTapped;

        private Task OnHelpPage()
        {
            return NavigationService.NavigateToAsync<ViewModel.HelpViewModel>(true);
        }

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
            DataHandler.getInstance().HelpTitle = helpTitle;
            await OnHelpPage();
        }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>The items.</value>
        public ObservableCollection<Sensor> Items
        {
            get { return items; }
            set { SetProperty(ref items, value); }
        }
    }
}
