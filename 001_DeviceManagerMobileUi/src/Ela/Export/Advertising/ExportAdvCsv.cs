/*
 * Builds a semicolon-separated export of advertising readings in the inherited DataText, all at
 * construction time. The tag type of the first reading picks one layout. That layout fixes both
 * the header row and the value columns of every row. Each row also carries the reading's Date,
 * Hour, Rssi and Batt.
 */
using System;
using System.Collections.ObjectModel;
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.Model;

namespace DeviceManagerMobileUi.Ela.Export.Advertising
{
    public class ExportAdvCsv : ExportBase
    {
        /// <summary>
        /// The caller's collection, read straight away by the constructor.
        /// </summary>
        private readonly ObservableCollection<TableReport> currentData;
        /// <summary>
        /// Both the header choice and the row loop read this one field, so the two always agree.
        /// </summary>
        private TagType currentType = TagType.ID;

        public ExportAdvCsv(ObservableCollection<TableReport> data)
        {
            currentData = data;
            createCsvFile();
        }

        /// <summary>
        /// Appends to DataText rather than replacing it, so a second call adds another header and
        /// another copy of every row. Example for an RHT list: the header is
        /// Day;Time;RSSI;Temperature;Humidity;Battery, and each row is
        /// Date;Hour;Rssi;Value1;Value2;Batt.
        /// </summary>
        public void createCsvFile()
        {
            DataText += "Day;Time;RSSI;";
            // With no reading the type stays ID, and only the header is written.
            if (currentData.Count > 0)
            {
                // Only the first reading's type is read, so later readings of another type are
                // still written in this layout.
                currentType = currentData[0].Type;
            }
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

            // Rows get one value column for T, two for RHT and MAG_MOV, and three for ANG,
            // matching the header chosen above.
            foreach (var report in currentData)
            {
                DataText += report.Date + ';' +
                            report.Hour + ';' +
                            report.Rssi + ';';
                if (currentType.Equals(TagType.T))
                {
                    DataText += report.Value1 + ';';
                }
                else if (currentType.Equals(TagType.RHT))
                {
                    DataText += report.Value1 + ';' +
                                report.Value2 + ';';
                }
                else if (currentType.Equals(TagType.MAG_MOV))
                {
                    DataText += report.Value1 + ';' +
                                report.Value2 + ';';
                }
                else if (currentType.Equals(TagType.ANG))
                {
                    DataText += report.Value1 + ';' +
                                report.Value2 + ';' +
                                report.Value3 + ';';
                }

                DataText += report.Batt + "\n";
            }
        }
    }
}
