/*
 * Contract for the BLE tag service: scanning with a name filter, choosing, connecting and
 * commanding a current tag, and asking it for datalogger or calibration data.
 */
using Plugin.BluetoothLE;

namespace DeviceManagerMobileUi.Service.Bluetooth
{
    public interface IBluetoothService
    {
        IScanResult CurrentTag { get; set; }

        void GetDataloggerData();

        void GetCalibData();

        void setFilter(string filter);

        void StartScanner();

        void resetScan();

        bool CheckBluetoothState();

        void StopScanner();

        void SetCurrentTag(string name);

        string getTagName();

        object GetPropValue(object src, string propName);

        void Connect();

        void Disconnect();

        void SendCommand(string cmd);
    }
}
