/*
 * Parses diagnostic text replies into one shared AdvFactory, reached through getInstance, whose
 * DiagHw, DiagFormat, DiagFirm and DiagProd objects and BattVoltage string hold the last parsed
 * values. Each setter splits its reply on a fixed separator and reads fixed pieces or character
 * positions. A reply shorter than expected throws rather than being ignored. SetCurrentFormat
 * clears the format list, so it has to run before SetCurrentFormatList, or the list that call
 * builds is wiped.
 */
using ElaTagClassLibrary.ElaTags.Bluetooth.Commands.BleConnected.Diagnostic;

namespace DeviceManagerMobileUi.Ela
{
    public class AdvFactory
    {
        private static AdvFactory instance;
        private const string CR_JUMP = "\r\n";
        public BluetoothDiagHardware DiagHw = new BluetoothDiagHardware();
        public BluetoothDiagFormats DiagFormat = new BluetoothDiagFormats();
        public BluetoothDiagFirmware DiagFirm = new BluetoothDiagFirmware();
        public BluetoothDiagProduction DiagProd = new BluetoothDiagProduction();

        public string BattVoltage = string.Empty;

        public static AdvFactory getInstance()
        {
            if (instance == null)
            {
                instance = new AdvFactory();
            }
            return instance;
        }

        public void SetCurrentFormat(string value)
        {
            // Keeps the text between the first and second double quote. A reply with no quote has
            // no result[1] and throws.
            string[] result = value.Split('"');

            
                
                DiagFormat.availableFormats.Clear();
                DiagFormat.currentFormat = result[1].Replace(CR_JUMP, "");
            

        }

        public void SetCurrentFormatList(string value)
        {
            string[] result = value.Split('-');
            // Starts at 1 so that piece 0, the text before the first dash, is skipped. It reads
            // from the end, so formats are added in reverse order: "x-A-B" adds B and then A. Line
            // breaks inside a piece become commas.
            for(int i=1;i<result.Length;i++)
            {
                try
                {
                    DiagFormat.availableFormats.Add(result[result.Length - i].Replace("\"", "").Replace("\r", "").Replace("\n", ","));
                }
                catch(System.Exception )
                {

                }
            }
        }

        public void SetHwInfo(string value)
        {
            string[] result = value.Split(':');
            DiagHw.version = result[2].Substring(0, 5).Replace(CR_JUMP, "");
            DiagHw.product = result[3].Replace(CR_JUMP, "");
        }

        public void SetHwOpt(string value)
        {
            string[] result = value.Split(':');
            DiagHw.led= result[2].Substring(0, 5).Replace(CR_JUMP, "");
            DiagHw.buzzer = result[3].Replace(CR_JUMP,"");
        }
        public void SetFwInfo(string value)
        {
            string[] result = value.Split(':');
            DiagFirm.version = (result[2].Substring(1, 5)).Replace(CR_JUMP, "");
            DiagFirm.opt = result[3].Replace(CR_JUMP, "");
        }
        public void SetBattVoltage(string value)
        {
            // Character 22 becomes the units digit and characters 23 to 25 the decimals, joined by
            // a comma: "3012" at those positions gives "3,012 V".
            BattVoltage = value.Substring(22, 1) + "," + value.Substring(23, 3) + " V";
        }

        public void SetProData(string value)
        {
            string[]result =value.Split(':');
            DiagProd.sn = result[2].Replace(CR_JUMP, "");
            DiagProd.cmd_number= result[3].Replace(CR_JUMP, "");
        }

    }
}
