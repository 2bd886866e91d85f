/*
 * Drives the app through PhoneSession against scripted BLE devices loaded with "ble Ble/...",
 * connecting to a scanned tag and checking its diagnostics, battery, radio commands, datalogger
 * table and export. The last two tests call AdvFactory and DataloggerFactory directly instead of
 * going through the screens. Each scenario opens its own session and disposes it, which stops the
 * phone. The connected device logs each command it gets as "received X" on the console, so Printed
 * lets a test count the commands that were sent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DeviceManagerMobileUi.Controls;
using DeviceManagerMobileUi.Ela;
using Xunit;

namespace DeviceManagerMobileUi.Tests
{
    public class ConnectTests
    {
        /// <summary>
        /// Loads the device script, opens the scanner and waits 1 s for the tag to be listed, then
        /// taps the tag by name and Connect. It waits 2 s for the connection and its diagnostic
        /// chain and returns the last screen.
        /// </summary>
        private static string Connect(PhoneSession s, string file, string tag)
        {
            return s.Run("ble Ble/" + file, "tap Scanner", "wait 1000", "tap " + tag, "tap Connect", "wait 2000");
        }

        [Fact]
        public void ConnectShowsTheDiagnosticsAndSendsTheCommands()
        {
            using (var s = new PhoneSession())
            {
                // A scanner page opened and closed before leaves no handler behind: the chain goes once.
                s.Run("tap Scanner", "back");
                // Printed captures what the device logs during the connection, so the number of
                // "received DIAG_FIRMWARE" lines shows how many times the diagnostic chain ran.
                var chain = s.Printed("ble Ble/diag.json", "tap Scanner", "wait 1000", "tap P T 000201", "tap Connect", "wait 2000");
                // Assert.Single fails on no match and on two, so a handler still subscribed from
                // the earlier scanner page would show up here.
                Assert.Single(Regex.Matches(chain, "received DIAG_FIRMWARE"));
                var page = s.Run("screen");
                // The format list is sorted and each entry keeps a trailing comma, as the
                // availableFormats check further down also shows.
                foreach (var text in new[] { "[Connected]", "2.2.0", "STANDARD", "Hardware: 1.3.0", "Product: TAG T", "Format: T", "Formats: Id,RHT,T," })
                {
                    Assert.Contains(text, page);
                }
                // The battery answer in millivolts is shown in volts with a comma and three
                // decimals: 3012 mV gives "3,012 V".
                Assert.Contains("3,012 V", s.Run("tap AskBattery", "wait 300"));
                Assert.Contains("3,008 V", s.Run("tap RefreshBattery", "wait 300"));
                // Each tap sends one command; the device's log line starts with the tag's address.
                var radio = s.Printed("tap LED_ON", "tap BUZZ_ON", "tap LED_OFF", "tap BUZZ_OFF");
                foreach (var command in new[] { "LED_ON", "BUZZ_ON", "LED_OFF", "BUZZ_OFF" })
                {
                    Assert.Contains("D4:A1:00:02:01:01 received " + command, radio);
                }
                // Past the 10 s watchdog, which would otherwise drop the next test's tag.
                Assert.Contains("[Disconnected]", s.Run("wait 6500", "tap Connected"));
                // Once disconnected, the tag is listed again under Available chips.
                Assert.Contains("P T 000202", s.Run("tab Available chips"));
            }
        }

        [Fact]
        public void DataloggerShowsChartsAndExportsTheNewFormatRows()
        {
            using (var s = new PhoneSession())
            {
                Connect(s, "datalogger-new.json", "P T 000301");
                Assert.Contains("12/12/2024 | 10:45:00 | 4.70", s.Run("tap Datalogger", "wait 500"));
                Assert.Contains("08:00:00=4.25", s.Run("tab Datalogger chart"));
                s.Run("tab Export", "type EntryFileName log", "pick \"Export format\" csv", "tap Export > Export");
                var file = Path.Combine(s.Files, "log.csv");
                // CSV fields are separated by ';' and each row ends with a bare '\n'.
                Assert.Contains("12/12/2024;08:00:00;4.25\n", File.ReadAllText(file));
            }
            using (var s = new PhoneSession())
            {
                Connect(s, "datalogger-rht.json", "P T 000304");
                Assert.Contains("No datalogger on board", s.Run("tap Datalogger", "wait 300"));
            }
            using (var s = new PhoneSession())
            {
                // An old-format log with a line cut short: the line is skipped, the rest shown.
                Connect(s, "datalogger-old.json", "P T 000302");
                // The old format keeps the day index, an "08h15" time and a comma decimal.
                Assert.Contains("1 | 08h15 | 05,12", s.Run("tap Datalogger", "wait 500"));
            }
        }

        [Fact]
        public void AdvFactoryReadsEachDiagnosticAnswer()
        {
            var adv = new AdvFactory();
            adv.SetFwInfo("FW_INFO:VERSION: 2.1.0:EN12830\r\n");
            adv.SetHwInfo("HW_INFO:VERSION:1.3.0:TAG T\r\n");
            adv.SetHwOpt("HW_OPTIONS:LED-BUZZ:NONE :FOUND\r\n");
            adv.SetProData("PROD_INFO:SN-CMD:21345678:CMD-0042\r\n");
            adv.SetBattVoltage("Battery voltage in mV:3012\r\n");
            // Each field is taken from between the colons of the answer. " 2.1.0" comes back as
            // "2.1.0", but the LED field keeps "NONE " with its space.
            Assert.Equal(new[] { "2.1.0", "EN12830", "1.3.0", "TAG T", "NONE ", "FOUND", "21345678", "CMD-0042", "3,012 V" },
                new[] { adv.DiagFirm.version, adv.DiagFirm.opt, adv.DiagHw.version, adv.DiagHw.product, adv.DiagHw.led,
                    adv.DiagHw.buzzer, adv.DiagProd.sn, adv.DiagProd.cmd_number, adv.BattVoltage });

            adv.SetCurrentFormat("FORMAT_CURRENT: \"T\"\r\n");
            adv.SetCurrentFormatList("FORMAT_LIST\r\n-\"T\"\r\n-\"RHT\"\r\n");
            adv.SetCurrentFormat("FORMAT_CURRENT: \"RHT\"\r\n");
            adv.SetCurrentFormatList("FORMAT_LIST\r\n-\"T\"\r\n-\"MOV\"\r\n");
            // A later format answer replaces the earlier one, and a later list replaces the
            // earlier list rather than adding to it.
            Assert.Equal("RHT", adv.DiagFormat.currentFormat);
            // "RHT" from the first list is gone and "T," appears once; the entries are sorted and
            // each keeps a trailing comma.
            Assert.Equal(new[] { "MOV,", "T," }, adv.DiagFormat.availableFormats);
            // A current format that is not in quotes throws.
            Assert.ThrowsAny<Exception>(() => adv.SetCurrentFormat("FORMAT_CURRENT: T"));
        }

        [Fact]
        public void DataloggerTableFollowsTheFormatAndFillsTheExport()
        {
            // DataHandler is a shared singleton whose Format decides how generateTable reads the
            // value, so Row sets Format before every call.
            var handler = DataHandler.getInstance();
            string Row(string format, string key, string value)
            {
                handler.Format = format;
                // The key holds "day time" and the value holds the raw readings separated by
                // spaces; Row expects at most one row back.
                var row = DataloggerFactory.getInstance().generateTable(new Dictionary<string, string> { { key, value } }).SingleOrDefault();
                // Each call must leave only its own row in the export list, or SingleOrDefault
                // throws; when no row is made, that list is empty too.
                Assert.Same(row, handler.DataToExport.ListReportFull.SingleOrDefault());
                return row == null ? null : string.Join("|", row.Day, row.Time, row.Value1, row.Value2, row.Value3);
            }
            // With T, the four digits "0425" become "04,25", with two decimals and a comma.
            Assert.Equal("0|08h00|04,25||", Row("T", "0 08h00", "0425"));
            Assert.Equal("1|10h30|21,50|45|", Row("RHT", "1 10h30", "2150 45"));
            // MOV and DIGI IN split one number in two: 11 gives 5 and 1, and 6 gives 3 and 0, that
            // is half the number and its remainder by two.
            Assert.Equal("0|09h00|5|1|", Row("MOV", "0 09h00", "11"));
            Assert.Equal("0|09h00|3|0|", Row("DIGI IN", "0 09h00", "6"));
            Assert.Equal("2|11h00|1|-2|30", Row("ANG", "2 11h00", "1 -2 30"));
            // ANG needs three values; with two, no row is made.
            Assert.Null(Row("ANG", "2 11h00", "1 -2"));
            Assert.Null(Row("Id", "0 08h00", "0425"));
        }
    }
}
