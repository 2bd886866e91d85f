/*
 * Turns a datalogger's timestamped readings into table rows, and formats calibration and
 * start-date replies for display. generateTable reads the shared DataHandler's Format to choose
 * how each value string is split and builds the rows. It then copies them into DataHandler's
 * DataToExport.ListReportFull as well as returning them. The other methods are independent string
 * formatters. parseCalibEn, getCalibAction and parseToBool use localized labels from
 * TranslateExtension, and parseToBool maps getCalibAction's label back to a state text.
 */
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DeviceManagerMobileUi.Ela
{
    public class DataloggerFactory
    {
        private static DataloggerFactory instance;

        public static DataloggerFactory getInstance()
        {
            if (instance == null)
            {
                instance = new DataloggerFactory();
            }
            return instance;
        }

        public ObservableCollection<TableReport> generateTable(Dictionary<string, string> Data)
        {
            ObservableCollection<TableReport> table = new ObservableCollection<TableReport>();

            // Every key is expected in the form "day time" and is split at its spaces. A format
            // not listed below leaves the table empty, and the export list is still cleared.
            if (DataHandler.getInstance().Format.Equals("MOV") || DataHandler.getInstance().Format.Equals("MAG") || DataHandler.getInstance().Format.Equals("DIGI IN"))
            {
                foreach (KeyValuePair<string, string> entry in Data)
                {
                    // For these formats the value is an integer: its lowest bit is the state and
                    // its remaining bits are the counter, as getCounter and getCurrentState show.
                    // A value that is not a number throws out of the method.
                    table.Add(new TableReport()
                    {
                        Day = entry.Key.Split(' ')[0],
                        Time = entry.Key.Split(' ')[1],
                        Value1 = getCounter((entry.Value)),
                        Value2 = getCurrentState(entry.Value),
                    });
                }
            }

            else if (DataHandler.getInstance().Format.Equals("T"))
            {
                foreach (KeyValuePair<string, string> entry in Data)
                {

                    // Inserts a comma after the first two characters of the value, so "2351"
                    // becomes "23,51".
                    table.Add(new TableReport()
                    {
                        Day = entry.Key.Split(' ')[0],
                        Time = entry.Key.Split(' ')[1],

                        Value1 = entry.Value.Substring(0, 2) + ("," + entry.Value.Substring(2, 2))
                    });
                }
            }

            else if (DataHandler.getInstance().Format.Equals("RHT"))
            {
                foreach (KeyValuePair<string, string> entry in Data)
                {
                    // The value has two space-separated parts. The first is formatted as for T and
                    // the second is copied as it is, so "2351 45" gives "23,51" and "45".
                    table.Add(new TableReport()
                    {
                        Day = entry.Key.Split(' ')[0],
                        Time = entry.Key.Split(' ')[1],
                        Value1 = entry.Value.Split(' ')[0].Substring(0, 2) + ("," + entry.Value.Split(' ')[0].Substring(2, 2)),
                        Value2 = entry.Value.Split(' ')[1]
                    });
                }
            }
            else if (DataHandler.getInstance().Format.Equals("ANG"))
            {
                foreach (KeyValuePair<string, string> entry in Data)
                {
                    // A row with fewer than three space-separated parts, or a key with no space,
                    // is skipped, and the rest of the table is still built.
                    try
                    {
                        table.Add(new TableReport()
                        {
                            Day = entry.Key.Split(' ')[0],
                            Time = entry.Key.Split(' ')[1],
                            Value1 = entry.Value.Split(' ')[0],
                            Value2 = entry.Value.Split(' ')[1],
                            Value3 = entry.Value.Split(' ')[2],
                        });
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            // The export list is replaced rather than appended to, so it holds only the table from
            // the last call.
            DataHandler.getInstance().DataToExport.ListReportFull.Clear();
            foreach (TableReport row in table)
            {
                DataHandler.getInstance().DataToExport.ListReportFull.Add(row);
            }

            return table;
        }

        /// <summary>
        /// Drops the lowest bit by trimming the last binary digit: "11" is 1011, which leaves 101
        /// and returns "5". A one-digit binary value is returned unchanged, so "1" gives "1".
        /// </summary>
        private string getCounter(string value)
        {
            var binaryValue = Convert.ToString(Int32.Parse(value), 2);

            string valeurSansDerniersBits;
            if (binaryValue.Length > 1)
            {
                valeurSansDerniersBits = Convert.ToInt32(binaryValue.Substring(0, binaryValue.Length - 1), 2).ToString();
            }
            else
            {
                valeurSansDerniersBits = Convert.ToInt32(binaryValue, 2).ToString();
            }

            return valeurSansDerniersBits;
        }

        /// <summary>
        /// Returns the lowest binary digit as "0" or "1": "11" is 1011, which gives "1". The inputs
        /// "0" and "1" return themselves.
        /// </summary>
        private string getCurrentState(string value)
        {
            var binaryValue = Convert.ToString(Int32.Parse(value), 2);
            string stateBit;
            if (binaryValue.Length > 1)
            {
                stateBit = binaryValue.Substring(binaryValue.Length - 1);
            }
            else
            {
                stateBit = Convert.ToInt32(binaryValue, 2).ToString();
            }

            return stateBit;
        }

        public string parseCoeff(string data)
        {
            string Ca = string.Empty;
            string Cb = string.Empty;
            string Cc = string.Empty;
            // Drops the first 14 characters, then splits on '='. The piece after one that contains
            // a, b or c becomes that coefficient, and the letters are checked in that order. The b
            // and c values lose their last two characters. The result has the form Cax² + Cbx +
            // Cc.
            data = data.Substring(14);
            string[] result = data.Split('=');
            for (int i = 0; i <= result.Length - 1; i++)
            {
                if (result[i].Contains("a"))
                {
                    Ca = result[i + 1];
                }
                else if (result[i].Contains("b"))
                {
                    Cb = result[i + 1].Substring(0, result[i + 1].Length - 2);
                }
                else if (result[i].Contains("c"))
                {
                    Cc = result[i + 1].Substring(0, result[i + 1].Length - 2);
                }
            }
            return Ca + "x² + " + Cb + "x + " + Cc;
        }

        public string parseCalibEn(string data)
        {
            string calibState;
            // Any '1' anywhere in the reply counts as active.
            if (data.Contains("1"))
            {
                calibState = MarkupExtension.TranslateExtension.GetLangRessource("TxtCalibActive");
            }
            else
            {
                calibState = MarkupExtension.TranslateExtension.GetLangRessource("TxtCalibInactive");
            }
            return calibState;
        }

        public string getCalibAction(string data)
        {
            string actionLabel;

            // Returns the label for the opposite state, so an active reply offers the inactive
            // action.
            if (data.Contains("1"))
            {
                actionLabel = MarkupExtension.TranslateExtension.GetLangRessource("SetCalibStateInactive");
            }
            else
            {
                actionLabel = MarkupExtension.TranslateExtension.GetLangRessource("SetCalibStateActive");
            }
            return actionLabel;
        }

        public string parseDateStart(string data)
        {
            string dateStart;
            // A reply containing "LOG" means no start date. Otherwise everything from character 17
            // on is returned as the date.
            if (data.Contains("LOG") == true)
            {
                dateStart = MarkupExtension.TranslateExtension.GetLangRessource("TxtDateStartNotLaunched");
            }
            else
            {
                dateStart = data.Substring(17);
            }

            return dateStart;
        }
        public string parseToBool(string state)
        {
            // Only the exact SetCalibStateInactive label yields " 0". Every other text, including
            // an empty one, yields " 1". Both results keep the leading space.
            if (state.Equals(MarkupExtension.TranslateExtension.GetLangRessource("SetCalibStateInactive")))
            {
                return " 0";
            }
            else
            {
                return " 1";
            }
        }
    }
}
