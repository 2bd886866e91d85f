// Stand-in for the maker's BLE diagnostic models (ElaTagClassLibrary, not served here), written from
// their caller AdvFactory, which fills them from the tag's diagnostic answers (see ElaBleAvailableCommand).
using System.Collections.Generic;

namespace ElaTagClassLibrary.ElaTags.Bluetooth.Commands.BleConnected.Diagnostic
{
    /// <summary>Answer to the firmware diagnostic: version ("2.1.0") and option text (e.g. "EN12830").</summary>
    public class BluetoothDiagFirmware
    {
        public string version = string.Empty;
        public string opt = string.Empty;
    }

    /// <summary>Answers to the hardware diagnostics: version, product, and the LED and buzzer options.</summary>
    public class BluetoothDiagHardware
    {
        public string version = string.Empty;
        public string product = string.Empty;
        public string led = string.Empty;
        public string buzzer = string.Empty;
    }

    /// <summary>Answer to the formats diagnostic: the current sensor format and the ones the tag offers.</summary>
    public class BluetoothDiagFormats
    {
        public string currentFormat = string.Empty;
        public List<string> availableFormats = new List<string>();
    }

    /// <summary>Answer to the production diagnostic: serial number and order number.</summary>
    public class BluetoothDiagProduction
    {
        public string sn = string.Empty;
        public string cmd_number = string.Empty;
    }
}
