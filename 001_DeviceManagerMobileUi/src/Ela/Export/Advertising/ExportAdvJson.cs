/*
 * Turns a list of advertising readings into a JSON document and stores its text in DataText, which
 * is inherited from ExportBase. The constructor keeps the collection and builds the document right
 * away, so the text is ready as soon as the object exists. The top level holds the export date,
 * the export time, the tag name taken from the shared DataHandler, and a values object built by
 * buildTable.
 */
using System;
using System.Collections.ObjectModel;
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.Model;
using Newtonsoft.Json.Linq;

namespace DeviceManagerMobileUi.Ela.Export.Advertising
{
    public class ExportAdvJson : ExportBase
    {
        readonly ObservableCollection<TableReport> currentData;

        /// <summary>
        /// Starts as ID and is replaced by the first reading's type; it picks the column set for
        /// every row.
        /// </summary>
        TagType currentType = TagType.ID;

        public ExportAdvJson(ObservableCollection<TableReport> data)
        {
            // This must be assigned before createJsonFile runs, because createJsonFile reads it
            // through buildTable.
            currentData = data;
            createJsonFile();
        }

        public void createJsonFile()
        {
            JObject obj = new JObject();

            obj["exportDate"] = DateTime.Now.ToString("dd/MM/yyyy");
            obj["exportTime"] = DateTime.Now.ToString("HH:mm:ss");
            obj["tagName"] = DataHandler.getInstance().DataToExport.TagName; ;
            obj["values"] = buildTable();

            DataText = obj.ToString(); ;
        }

        /// <summary>
        /// Numbers rows from zero as string keys, so two T readings give {"0": {day, time, rssi,
        /// temperature, battery}, "1": {...}}. Every row uses the columns of the first row's type,
        /// even if later rows have another type. With an empty collection the type stays ID and the
        /// values object is empty.
        /// </summary>
        JObject buildTable()
        {
            JObject obj = new JObject();

            if (currentData != null && currentData.Count > 0)
            {
                currentType = currentData[0].Type;
            }

            int index = 0;
            if (currentType.Equals(TagType.T))
            {
                foreach (TableReport item in currentData)
                {
                    JObject line = new JObject();
                    line["day"] = item.Date;
                    line["time"] = item.Hour;
                    line["rssi"] = item.Rssi;
                    line["temperature"] = item.Value1;
                    line["battery"] = item.Batt;

                    obj[index.ToString()] = line;
                    index++;
                }
            }
            else if (currentType.Equals(TagType.RHT))
            {
                foreach (TableReport item in currentData)
                {
                    JObject line = new JObject();
                    line["day"] = item.Date;
                    line["time"] = item.Hour;
                    line["rssi"] = item.Rssi;
                    line["temperature"] = item.Value1;
                    line["humidity"] = item.Value2;
                    line["battery"] = item.Batt;

                    obj[index.ToString()] = line;
                    index++;
                }
            }
            else if (currentType.Equals(TagType.MAG_MOV))
            {
                // For MAG_MOV, Value1 is written as counter and Value2 as calibrationState.
                foreach (TableReport item in currentData)
                {
                    JObject line = new JObject();
                    line["day"] = item.Date;
                    line["time"] = item.Hour;
                    line["rssi"] = item.Rssi;
                    line["counter"] = item.Value1;
                    line["calibrationState"] = item.Value2;
                    line["battery"] = item.Batt;

                    obj[index.ToString()] = line;
                    index++;
                }
            }
            else if (currentType.Equals(TagType.ANG))
            {
                // For ANG, the three values map to axisX, axisY and axisZ in order.
                foreach (TableReport item in currentData)
                {
                    JObject line = new JObject();
                    line["day"] = item.Date;
                    line["time"] = item.Hour;
                    line["rssi"] = item.Rssi;
                    line["axisX"] = item.Value1;
                    line["axisY"] = item.Value2;
                    line["axisZ"] = item.Value3;
                    line["battery"] = item.Batt;

                    obj[index.ToString()] = line;
                    index++;
                }
            }
            else
            {
                // Types without their own branch, ID among them, get only the common day, time,
                // rssi and battery fields.
                foreach (TableReport item in currentData)
                {
                    JObject line = new JObject();
                    line["day"] = item.Date;
                    line["time"] = item.Hour;
                    line["rssi"] = item.Rssi;
                    line["battery"] = item.Batt;

                    obj[index.ToString()] = line;
                    index++;
                }
            }
            return obj;
        }
    }
}
