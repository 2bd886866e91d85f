/*
 * Describes one editable setting row for binding: its name and value, keyboard, switch, date,
 * height, header, and a pick list with its selected item. Only PropertieCalibSensor,
 * PropertieExpoPoly, PropertieSensors, ItemSelected and ItemSource raise PropertyChanged. The
 * other properties are plain, so a view sees changes to them only when it reads them again.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace DeviceManagerMobileUi.Model
{
    public class Parameter : BindableObject
    {
        private string propertieSensors;
        private string propertieCalibSensor;

        private object itemSelected;
        private List<object> itemSource;

        private string propertieExpoPoly;
        public string DateFormat { get; set; }
        public string PropertieName { get; set; }
        public string PropertieValue { get; set; }
        public Keyboard KeyboardType { get; set; }
        public bool SwitchValue { get; set; }
        public DateTime ActualDate { get; set; }
        public int Height { get; set; }
        public string Header { get; set; }
        public string PropertieValueRead { get; set; }

        public string PropertieCalibSensor
        {
            get => propertieCalibSensor;
            set
            {
                propertieCalibSensor = value;
                OnPropertyChanged("PropertieCalibSensor");
            }
        }

        public string PropertieExpoPoly
        {
            get => propertieExpoPoly;
            set
            {
                propertieExpoPoly = value;
                OnPropertyChanged("PropertieExpoPoly");
            }
        }

        public string PropertieSensors
        {
            get => propertieSensors;
            set
            {
                propertieSensors = value;
                OnPropertyChanged("PropertieSensors");
            }
        }

        public object ItemSelected
        {
            get => itemSelected;
            set
            {
                itemSelected = value;
                OnPropertyChanged("ItemSelected");
            }
        }

        /// <summary>
        /// Assigning a new list notifies bindings. Adding to or removing from the current list does
        /// not, because List raises no change events.
        /// </summary>
        public List<object> ItemSource
        {
            get => itemSource;
            set
            {
                itemSource = value;
                OnPropertyChanged("ItemSource");
            }
        }
    }
}
