/*
 * Writes the same advertising readings as semicolon-separated text into the inherited DataText,
 * building it in the constructor. Three header lines give the export day, time and tag name from
 * the shared DataHandler. They are followed by a blank line, a column header line and one line per
 * reading.
 */
using System;
using System.Collections.ObjectModel;
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.Model;

namespace DeviceManagerMobileUi.Ela.Export.Advertising
{
    public class ExportAdvTxt : ExportBase
    {
        readonly ObservableCollection<TableReport> currentData;

        /// <summary>
        /// The type of the first reading decides both the header and the columns of every row.
        /// </summary>
        TagType currentType = TagType.ID;

        public ExportAdvTxt(ObservableCollection<TableReport> data)
        {
            currentData = data;
            createTxtFile();
        }

        public void createTxtFile()
        {
            // The lines are appended to whatever DataText already holds.
            DataText += "Day : " + DateTime.Now.ToString("dd/MM/yyyy") + "\n";
            DataText += "Time : " + DateTime.Now.ToString("HH:mm:ss") + "\n";
            DataText += "Tag Name : " + DataHandler.getInstance().DataToExport.TagName + "\n";
            DataText += "\n";
            // With no reading the type stays ID, as in the JSON export.
            if (currentData.Count > 0)
            {
                currentType = currentData[0].Type;
            }
            DataText += "Day;Time;RSSI;";
            if (currentType.Equals(TagType.T))
            {
                DataText += "Temperature;Battery\n";
            }
            else if (currentType.Equals(TagType.RHT))
            {
                DataText += "Temperature;Humidity;Battery\n";
            }
            else if (currentType.Equals(TagType.MAG_MOV))
            {
                // MAG_MOV's Value2 is titled Value here, while the JSON export names it
                // calibrationState.
                DataText += "Counter;Value;Battery\n";
            }
            else if (currentType.Equals(TagType.ANG))
            {
                DataText += "X Axis;Y Axis;Z Axis;Battery\n";
            }
            else
            {
                // Any other type has no value column: its rows write the battery after the RSSI.
                DataText += "Battery\n";
            }

            // Each row is Date;Hour;Rssi; then the type's values, each followed by a semicolon,
            // then Batt and a newline. For example, a T reading with RSSI -70, Value1 21.5 and
            // Batt 90 gives its date and hour, then -70;21.5;90.
            foreach (TableReport item in currentData)
            {
                DataText += item.Date + ";" + item.Hour + ";" + item.Rssi + ";";
                if (currentType.Equals(TagType.T))
                {
                    DataText += item.Value1 + ";";
                }
                else if (currentType.Equals(TagType.RHT))
                {
                    DataText += item.Value1 + ";" + item.Value2 + ";";
                }
                else if (currentType.Equals(TagType.MAG_MOV))
                {
                    DataText += item.Value1 + ";" + item.Value2 + ";";
                }
                else if (currentType.Equals(TagType.ANG))
                {
                    DataText += item.Value1 + ";" + item.Value2 + ";" + item.Value3 + ";";
                }
                DataText += item.Batt + "\n";
            }
        }
    }
}
