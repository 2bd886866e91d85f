/*
 * Exercises the NFC configuration page through PhoneSession. "nfc file" presents a tag whose
 * records come from a JSON file, and "nfc-save path" stores the last tag's contents in a file so
 * the test can read what the app wrote. The tests read every scripted tag kind, edit and write,
 * refuse bad values, disable and enable, erase, and check the raw JSON view, the help and the LoRa
 * sensor choice. A write starts from a tap on Write a chip and takes effect on the next tag
 * presented.
 */
using System.IO;
using System.Linq;
using DeviceManagerMobileUi.ViewModel.Nfc;
using Xamarin.Forms;
using Xunit;

namespace DeviceManagerMobileUi.Tests
{
    public class NfcTests
    {
        [Fact]
        public void ReadTagListsItsParametersStateAndVersionOrFails()
        {
            // Each entry gives a tag file, the firmware version the version label must show, and
            // one parameter row that must appear on screen.
            var tags = new[]
            {
                ("ble.json", "3.0.0", "iBeacon UUID | {question} | Entry: \"E2C56DB5DFFB48D2B060D0F5A71096E0\""),
                ("ble-v200.json", "2.1.0", "Bluetooth name | {question} | Entry: \"P T 210\""),
                ("ble-config-values.json", "0.0.9", "Advertising interval | {question} | Entry: \"152.5\""),
                ("lora.json", "2.0.5", "Sensors | {question} | T,RH"),
                ("quuppa.json", "1.1.0", "MAC address | {question} | E0:7D:EA:12:34:56"),
                ("wirepas-v100.json", "1.0.2", "Node class | {question} | Picker: F9"),
                ("wirepas-v006.json", "0.0.6", "Message period | {question} | Entry: \"60\""),
                ("wirepas-v110.json", "1.1.0", "Node class | {question} | Entry: \"F9\"")
            };
            using (var s = new PhoneSession())
            {
                s.Run("tap Configuration");
                // All the tags are read in turn in one session, so each read must replace the
                // previous tag's rows, state glyph and version.
                foreach (var (file, version, row) in tags)
                {
                    var screen = s.Run("nfc Tags/" + file);
                    Assert.Contains("{f00c} #TagStateGlyph", screen);
                    Assert.Contains(version + " #TagVersionLabel", screen);
                    Assert.Contains(row, screen);
                }
                var text = Path.Combine(s.Storage, "text.json");
                File.WriteAllText(text, "{\"hello\":1}");
                // A JSON file with no tag records gets the NFC failure popup.
                Assert.Contains("popup: NfcFail", s.Run("nfc " + text));
                // A lone Wirepas record is read as a configuration.
                var single = Path.Combine(s.Storage, "single.json");
                File.WriteAllText(single, "{\"techno\":\"WIREPAS\",\"FirmwareVersion\":\"1.0.2\"}");
                Assert.Contains("1.0.2 #TagVersionLabel", s.Run("nfc " + single));
            }
        }

        [Theory]
        [InlineData("ble.json", "type \"Bluetooth name\" NEW", "type \"Advertising interval\" 2000", "\"Name\":{\"value\":\"NEW\"}", "\"AdvRec\":{\"value\":2000}")]
        [InlineData("ble-v200.json", "type \"Bluetooth name\" NEW", "pick \"Transmission power\" -8", "\"Name\":{\"value\":\"NEW\"}", "\"Power\":{\"value\":-8")]
        [InlineData("wirepas-v100.json", "type \"Minimum period\" 20", "pick \"Node class\" FA", "\"pmin\":20", "\"cls\":\"FA\"")]
        [InlineData("wirepas-v110.json", "type \"Node class\" FA", "type \"Bluetooth name\" NEW", "\"Class\":{\"value\":\"FA\"}", "\"Name\":{\"value\":\"NEW\"}")]
        public void EditedTagIsWrittenAndReadBack(string file, string edit1, string edit2, string json1, string json2)
        {
            using (var s = new PhoneSession())
            {
                var saved = Path.Combine(s.Storage, "saved.json");
                // Another tag of the same kind, brought after the read, is the one written.
                var other = Path.Combine(s.Storage, "other.json");
                // Copied from Data/Tags so the write lands on a copy and not on the shared tag
                // file.
                File.Copy(Path.Combine(s.Phone.BaseDirectory, "Tags", file), other);
                var before = s.Run("tap Configuration", "nfc Tags/" + file);
                s.Run(edit1, edit2);
                // Write a chip only asks for a tag; nothing is written until the next tag is
                // presented.
                Assert.Contains("popup: NfcApproachTag", s.Run("tap Write a chip"));
                s.Run("nfc " + other, "nfc-save " + saved);
                var json = File.ReadAllText(saved);
                Assert.Contains(json1, json);
                Assert.Contains(json2, json);
                // Reading the saved tag back must show exactly two rows missing from the first
                // screen, one for each edit.
                var rows = s.Run("nfc " + saved).Split('\n').Where(l => l.StartsWith("  - ")).ToList();
                Assert.Equal(2, rows.Except(before.Split('\n')).Count());
            }
        }

        [Fact]
        public void WriteWarnsWithoutTagAndRefusesABadValue()
        {
            using (var s = new PhoneSession())
            {
                // Writing before any tag is read only warns.
                Assert.Contains("popup: NfcWarning", s.Run("tap Configuration", "tap Write a chip"));
                // The quoted "" types an empty tag name.
                s.Run("tap Ok", "nfc Tags/quuppa.json", "type \"Tag name\" \"\"");
                var screen = s.Run("tap Write a chip");
                // The error dialog names the refused field, and without the approach-tag popup
                // nothing is written.
                Assert.Contains("dialog: Error - We advise you", screen);
                Assert.Contains("NFC readerTag name", screen);
                Assert.DoesNotContain("NfcApproachTag", screen);
                // Reading the tag again still shows its original name.
                Assert.Contains("Entry: \"QP 0001\"", s.Run("answer Ok", "nfc Tags/quuppa.json"));
                // A message period of 0 is refused in the same way.
                s.Run("nfc Tags/wirepas-v006.json", "type \"Message period\" 0");
                Assert.Contains("NFC readerMessage period", s.Run("tap Write a chip"));
                s.Run("answer Ok");
            }
        }

        [Theory]
        [InlineData("ble.json", "\"EN\":{\"value\":0}", "\"EN\":{\"value\":1}")]
        [InlineData("wirepas-v100.json", "\"en\":false", "\"en\":true")]
        public void EasyDisableAndEnableFlipTheTagsState(string file, string off, string on)
        {
            using (var s = new PhoneSession())
            {
                var saved = Path.Combine(s.Storage, "saved.json");
                // The Easy tab's Disable is written to the tag presented next, and the saved copy
                // must hold the off value.
                s.Run("tap Configuration", "nfc Tags/" + file, "tab Easy", "tap Disable", "nfc Tags/" + file, "nfc-save " + saved);
                Assert.Contains(off, File.ReadAllText(saved));
                s.Run("tap Enable", "nfc Tags/" + file, "nfc-save " + saved);
                Assert.Contains(on, File.ReadAllText(saved));
            }
        }

        [Fact]
        public void EraseFillsTheDataPagesWithThePattern()
        {
            using (var s = new PhoneSession())
            {
                var saved = Path.Combine(s.Storage, "saved.bin");
                var other = Path.Combine(s.Storage, "other.json");
                File.Copy(Path.Combine(s.Phone.BaseDirectory, "Tags", "ble.json"), other);
                // The erase goes to the next tag presented, which is the copy.
                s.Run("tap Configuration", "nfc Tags/ble.json", "tab Easy", "tap trash", "nfc " + other, "nfc-save " + saved);
                var data = File.ReadAllBytes(saved);
                // The first 215 * 4 = 860 bytes must all hold 0x14, and every byte after them must
                // be 0.
                Assert.True(data.Take(215 * 4).All(b => b == 0x14));
                Assert.True(data.Skip(215 * 4).All(b => b == 0));
                // The erased tag no longer reads as a configuration.
                Assert.StartsWith("popup: NfcFail", s.Run("nfc " + other));
            }
        }

        [Fact]
        public void RawJsonShowsBothRecords()
        {
            using (var s = new PhoneSession())
            {
                var screen = s.Run("tap Configuration", "nfc Tags/wirepas-v006.json", "tap Raw JSON");
                Assert.Contains("{\"techno\":\"WIREPAS\",\"FirmwareVersion\":\"0.0.6\"}", screen);
                Assert.Contains("{\"en\":true,\"acc\":\"16\",\"rtls\":true,\"per\":60,", screen);
                // The open page follows the next read; once closed, its view model no longer does.
                var raw = (NfcRawJsonViewModel)((NavigationPage)Application.Current.MainPage).CurrentPage.BindingContext;
                Assert.Contains("\"FirmwareVersion\":\"1.0.2\"", s.Run("nfc Tags/wirepas-v100.json"));
                s.Run("back", "nfc Tags/wirepas-v006.json");
                // After back, the later read of v006 leaves the view model on v100's record.
                Assert.Contains("\"FirmwareVersion\":\"1.0.2\"", raw.FirstRecord);
            }
        }

        [Fact]
        public void HelpShowsTheRowsDescriptionAndConstraint()
        {
            using (var s = new PhoneSession())
            {
                // The "{question}" icon of the Event frames row opens its help.
                var screen = s.Run("tap Configuration", "nfc Tags/ble.json", "tap Event frames > {question}");
                Assert.Contains("Number of frames sent for each event.", screen);
                Assert.Contains("Whole number from 1 to 255.", screen);
            }
        }

        [Fact]
        public void ChosenLoraSensorsReachTheRowAndTheTag()
        {
            using (var s = new PhoneSession())
            {
                var saved = Path.Combine(s.Storage, "saved.json");
                // Starting from T,RH, the toggles take RH off and add BATT.
                s.Run("tap Configuration", "nfc Tags/lora.json", "tap Click to choose a new configuration", "toggle RH", "toggle BATT");
                Assert.Contains("Sensors | {question} | T,BATT |", s.Run("tap Ok"));
                s.Run("tap Write a chip", "nfc Tags/lora.json", "nfc-save " + saved);
                var json = File.ReadAllText(saved);
                // The count and the second sensor come from the chosen list.
                Assert.Contains("\"NbSensors\":{\"value\":2}", json);
                Assert.Contains("\"Sensor2\":{\"value\":\"BATT\"", json);
                // With no sensor chosen, none is counted.
                s.Run("tap Click to choose a new configuration", "toggle T", "toggle BATT", "tap Ok", "tap Write a chip", "nfc Tags/lora.json", "nfc-save " + saved);
                Assert.Contains("\"NbSensors\":{\"value\":0}", File.ReadAllText(saved));
            }
        }
    }
}
