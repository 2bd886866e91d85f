/*
 * Checks the BLE scanner against scripted advertising: the device list with its RSSI, the filter,
 * stopping and restarting the scan, a device's table and rows refreshed by later packets, the
 * decoding of each sensor type, the exports and the local file list. Lists and tables print their
 * rows as "  - " lines under a header line, and Rows pulls them out. Exports are written under
 * PhoneSession.Files as "Export_" plus the tag name and "_ddMMyyyy", so the tests build the
 * expected names from today's date.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DeviceManagerMobileUi.Tests
{
    public class ScanTests
    {

        /// <summary>The rows printed under the line that starts with header (a list or a table).</summary>
        private static string[] Rows(string screen, string header)
        {
            // Drops every line before the first one starting with header, then the header itself,
            // and keeps the "  - " lines that follow with the four-character prefix cut off. If
            // there is no such header, the result is empty.
            return screen.Split('\n').SkipWhile(l => !l.StartsWith(header)).Skip(1)
                .TakeWhile(l => l.StartsWith("  - ")).Select(l => l.Substring(4)).ToArray();
        }


        [Fact]
        public void ScannerListsDevicesWithRssiFiltersStopsAndStarts()
        {
            using (var s = new PhoneSession("en-US"))
            {
                var list = s.Run("ble Ble/scan.json", "tap Scanner", "wait 1300");
                foreach (var name in new[] { "P T 000101", "P RHT 000102", "P MAG 000103", "P MOV 000104", "P ANG 000105", "P ID 000106" })
                {
                    // Each device row shows its name and a two-digit negative RSSI.
                    Assert.Matches(name + @" \| -\d\d \|", list);
                }
                // Lowercase "mov" still matches "P MOV 000104", and it must be the only row left.
                Assert.Equal(new[] { "P MOV 000104 | -77 | [image]" }, Rows(s.Run("type EntryFilter mov", "wait 1300"), "List: #listTag"));

                // An empty filter shows every device again, and Radio state stops the scan, with
                // the screen then showing "Finish".
                var stopped = s.Run("type EntryFilter", "tap Radio state");
                Assert.Contains("Finish", stopped);
                // While stopped, the list is the same 1.5 s later.
                Assert.Equal(Rows(stopped, "List: #listTag"), Rows(s.Run("wait 1500"), "List: #listTag"));

                // Restarting shows "Loading" and lists all six devices again.
                var started = s.Run("tap Radio state", "wait 1300");
                Assert.Contains("Loading", started);
                Assert.Equal(6, Rows(started, "List: #listTag").Length);
            }
        }

        [Fact]
        public void TappedDeviceShowsItsRowsAndGridFollowingTheNextPackets()
        {
            using (var s = new PhoneSession("en-US"))
            {
                var first = s.Run("ble Ble/scan.json", "tap Scanner", "wait 1000", "tap P RHT 000102", "wait 1000");
                Assert.Contains("Table: Day | Time | RSSI | Temperature (°C) | Humidity (%) | Battery state", first);
                var later = s.Run("wait 2000");
                var table = Rows(later, "Table:");
                // Later packets must add rows to the table.
                Assert.True(table.Length > Rows(first, "Table:").Length);
                // The last row must have a two-digit year date, a 24-hour time, RSSI -63 or -66,
                // 22.00 or 22.10 °C, 55 or 56 % humidity and an 80 % battery.
                Assert.Matches(@"^\d\d/\d\d/\d{4} \| \d\d:\d\d:\d\d \| -6[36] \| 22\.[01]0°C \| 5[56]% \| 80%$", table.Last());
                // The rows above the grid show the last packet.
                var last = table.Last().Split(" | ");
                // The temperature and humidity rows above the grid must repeat the last table
                // row's cells.
                Assert.Equal(new[] { "{f2c9} | " + last[3], "{f043} | " + last[4], "{f243} | 80%" }, Rows(later, "List: #listAdv"));
            }
        }

        [Fact]
        public void EachSensorTypeIsDecodedIntoItsRowsAndColumns()
        {
            // Each entry gives a device name, the end of its table header, the end of every data
            // row, and the rows above the grid; the second RHT device shows no humidity row there.
            var expected = new[]
            {
                ("D ID 0201", "RSSI | Battery state", "-40 | 5%", new[] { "{f243} | 5%" }),
                ("D T 0202", "RSSI | Temperature (°C) | Battery state", "-41 | -5.50°C | 100%", new[] { "{f2c9} | -5.50°C", "{f243} | 100%" }),
                ("D RHT 0203", "Humidity (%) | Battery state", "-42 | 3.00°C | 75% | 50%", new[] { "{f2c9} | 3.00°C", "{f043} | 75%", "{f243} | 50%" }),
                ("D MAG 0204", "Counter state | Backup state | Battery state", "-43 | 0 | 300 | 40%", new[] { "{f204} | Magnet : 0", "{f2f2} | Counter : 300", "{f243} | 40%" }),
                ("D MOV 0205", "Counter state | Backup state | Battery state", "-44 | 1 | 1 | 20%", new[] { "{f205} | Movement : 1", "{f2f2} | Counter : 1", "{f243} | 20%" }),
                ("D ANG 0206", "Z axis values | Battery state", "-45 | -1° | 10° | -99.6° | 10%", new[] { "{f568} | X : -1°", "{f568} | Y : 10°", "{f568} | Z : -99.6°", "{f243} | 10%" }),
                ("D RHT 0207", "Humidity (%) | Battery state", "-46 | 3.00°C | 75% | 50%", new[] { "{f2c9} | 3.00°C", "{f243} | 50%" })
            };
            using (var s = new PhoneSession("en-US"))
            {
                s.Run("ble Ble/decode.json", "tap Scanner", "wait 600");
                foreach (var (name, columns, row, list) in expected)
                {
                    // Goes back to the list before tapping the next device.
                    var screen = s.Run("tab Available chips", "tap " + name, "wait 700");
                    // The '|' and bracket characters in the header text are escaped so the regex
                    // matches them as plain text.
                    Assert.Matches(@"Table: Day \| Time \| .*" + columns.Replace("|", @"\|").Replace("(", @"\(").Replace(")", @"\)") + " #", screen);
                    var table = Rows(screen, "Table:");
                    Assert.True(table.Length >= 2, name);
                    Assert.All(table, r => Assert.EndsWith(row, r));
                    // Rows are timed on the 24-hour clock.
                    var time = DateTime.ParseExact(table.Last().Substring(0, 21), "dd/MM/yyyy | HH:mm:ss", CultureInfo.InvariantCulture);
                    // The last row must be stamped within the past minute.
                    Assert.InRange((DateTime.Now - time).TotalMinutes, 0, 1);
                    Assert.Equal(list, Rows(screen, "List: #listAdv"));
                }
            }
        }

        [Fact]
        public void ExportWritesTheRowsAsCsvJsonAndTxtAndHandsTheFileToEmail()
        {
            using (var s = new PhoneSession("en-US"))
            {
                // The scan is stopped so that the rows stay as exported.
                s.Run("ble Ble/scan.json", "tap Scanner", "wait 800", "tap P ANG 000105", "wait 1500", "tab Available chips", "tap Radio state");
                // Each row of the Scanned tag info table is split into its cells.
                var table = Rows(s.Run("tab Scanned tag info:"), "Table:").Select(r => r.Split(" | ")).ToList();
                Assert.True(table.Count > 0);
                var stem = Path.Combine(s.Files, "Export_P ANG 000105" + DateTime.Now.ToString("_ddMMyyyy"));

                s.Run("tap Export", "answer csv", "answer Local storage");
                // Blank lines are dropped; after the header, every csv line must equal a table row
                // joined with ';'.
                var csv = File.ReadAllLines(stem + ".csv").Where(l => l.Length > 0).ToList();
                Assert.Equal("Day;Time;RSSI;X Axis;Y Axis;Z Axis;Battery", csv[0]);
                Assert.Equal(table.Select(r => string.Join(";", r)), csv.Skip(1));

                s.Run("tap Export", "answer json", "answer Local storage");
                // Each property of the "values" object is one row, read back through the keys in
                // column order.
                var values = JObject.Parse(File.ReadAllText(stem + ".json"))["values"].Children<JProperty>().Select(p => p.Value).ToList();
                Assert.Equal(table.Select(r => string.Join(";", r)),
                    values.Select(v => string.Join(";", new[] { "day", "time", "rssi", "axisX", "axisY", "axisZ", "battery" }.Select(k => (string)v[k]))));

                // The e-mail choice prints the attachment path of the written file.
                var mail = s.Printed("tap Export", "answer txt", "answer E-mail");
                var txt = File.ReadAllLines(stem + ".txt").Where(l => l.Length > 0).ToList();
                // Among the non-blank lines, the third holds the tag name and the rows start at
                // the fifth.
                Assert.Equal("Tag Name : P ANG 000105", txt[2]);
                Assert.Equal(table.Select(r => string.Join(";", r)), txt.Skip(4));
                Assert.Contains("attachment=" + stem + ".txt", mail);

                // A tag chosen while the scan is stopped has no reading yet: the header only, with
                // the battery after the RSSI.
                s.Run("tab Available chips", "tap P ID 000106", "tap Export", "answer csv", "answer Local storage", "tap Export", "answer txt", "answer Local storage");
                var id = Path.Combine(s.Files, "Export_P ID 000106" + DateTime.Now.ToString("_ddMMyyyy"));
                Assert.Equal("Day;Time;RSSI;Battery", File.ReadAllText(id + ".csv").Trim());
                Assert.EndsWith("\nDay;Time;RSSI;Battery", File.ReadAllText(id + ".txt").Trim());
            }
        }

        [Fact]
        public void LocalFilesListsTheExportsOpensOneAndHandsItToEmail()
        {
            using (var s = new PhoneSession("en-US"))
            {
                // Exports csv and json of P T 000101, then back leaves the device page.
                s.Run("ble Ble/scan.json", "tap Scanner", "wait 800", "tap P T 000101", "wait 1000",
                      "tap Export", "answer csv", "answer Local storage", "tap Export", "answer json", "answer Local storage", "back");
                var name = "Export_P T 000101" + DateTime.Now.ToString("_ddMMyyyy");
                var list = s.Run("tap Local data");
                Assert.Contains(name + ".csv", list);
                Assert.Contains(name + ".json", list);

                var view = s.Run("tap " + name + ".csv");
                Assert.Contains("Day;Time;RSSI;Temperature;Battery", view);
                // The shown text has its '\r' removed before it is compared with the file.
                Assert.Contains(File.ReadAllText(Path.Combine(s.Files, name + ".csv")).Trim(), view.Replace("\r", ""));
                // The export icon hands the open file to e-mail as an attachment.
                Assert.Contains("attachment=" + Path.Combine(s.Files, name + ".csv"), s.Printed("tap export.png"));
            }
        }
    }
}
