/*
 * Defines a fixed set of string keys, grouped by comment headings for NFC, BLE, LoRa, datalog,
 * polynomial, security, scan and export work. Every value is spelled exactly like its field name.
 * Because the members are const, the compiler copies each value into any code that uses it, so
 * changing a value means rebuilding those callers.
 */
namespace DeviceManagerMobileUi
{
    /// <summary>
    /// The class holds only constants and no state or methods, so it never needs to be
    /// instantiated.
    /// </summary>
    public class MessengerKeys
    {
        #region NtmB       
        /// <summary>
        /// The name and value are kept identical; if only the value is edited, the field name and
        /// the string it carries no longer match.
        /// </summary>
        public const string SendEasyDisable = "SendEasyDisable";
        public const string TagWrite = "TagWrite";
        public const string WriteCancel = "WriteCancel";
        public const string StartNFCiOS = "StartNFCiOS";

        //NFC
        public const string TagWriteIncompatible = "TagWriteIncompatible";
        public const string TagReadOk = "TagReadOk";
        public const string TagReadNok = "TagReadNok";
        public const string TagIsReading = "TagIsReading";
        public const string UpdateRawData = "UpdateRawData";
        public const string TagWriteOk = "TagWriteOk";
        public const string TagWriteNok = "TagWriteNok";
        public const string TagIsWriting = "TagIsWriting";

        //BLE
        public const string NewTagReceive = "NewTagReceive";
        /// <summary>
        /// The value keeps the spelling "Dissapear", so any comparison against this text must use
        /// these exact letters.
        /// </summary>
        public const string ScannerDissapear = "ScannerDissapear";
        public const string UpdateRssi = "UpdateRssi";
        public const string ItemTapped = "ItemTapped";
        public const string UpdateAdv = "UpdateAdv";
        public const string TagConnected = "TagConnected";
        public const string TagDisconnected = "TagDisconnected";
        public const string DataReceived = "DataReceived";
        public const string SetupAnimation = "SetupAnimation";
        public const string StayConnect = "StayConnect";

        //LORA
        public const string LoraUpdateSensor = "LoraUpdateSensor";
        public const string LoraUpdateUi = "LoraUpdateUi";

        //DATALOG
        public const string UpdateDatalogger = "UpdateDatalogger";
        public const string DataloggerUpdateUi = "DataloggerUpdateUi";

        //POLY
        public const string UpdatePolyExp = "UpdatePolyExp";
        public const string UpdatePolyExpUi = "UpdatePolyExpUi";

        /// <summary>
        /// This key sits under the POLY heading, next to the EXPO key, and stays separate from it.
        /// </summary>
        public const string EntryChangedDec = "EntryChangedDec";
        //EXPO
        public const string EntryChangedExpo = "EntryChangedExpo";


        public const string SendToNfcConfigDatalogger = "SendToNfcConfigDatalogger";
        public const string UpdateDataloggerQuit = "UpdateDataloggerQuit";

        //SECURITY
        public const string UpdateSecurityPwd = "UpdateSecurityPwd";
        public const string SendToNfcConfigBle = "SendToNfcConfigBle";

        //SCAN
        public const string StartScanner = "StartScanner";
        public const string StopScanner = "StopScanner";

        //NewIntent
        public const string NewIntent = "NewIntent"; // Pour UWP ou Mac 

        public const string DataloggerCmdReceive = "DataloggerCmdReceive"; //Cmd datalogger to showw tab

        /// <summary>
        /// This key and the ones after it in the region have no heading comment.
        /// </summary>
        public const string RetrySend = "RetrySend";

        public const string SubscribeData = "SubscribeData";

        public const string AddDataloggerSecuTabs = "AddDataloggerSecuTabs";
        public const string ClearTabsDataloggerSecu = "ClearTabsDataloggerSecu";

        public const string UpdateGraph = "UpdateGraph";

        public const string AllDataReceived = "AllDataReceived";

        //Export - end
        public const string Export_end = "Export_end";

        public const string DataloggEnd = "DataloggEnd";

        /// <summary>
        /// NewAdvData and ResetAdvData are distinct keys from UpdateAdv in the BLE group.
        /// </summary>
        public const string NewAdvData = "NewAdvData";
        public const string ResetAdvData = "ResetAdvData";
        #endregion
    }
}
