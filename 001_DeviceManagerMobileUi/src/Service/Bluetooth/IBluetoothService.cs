using Plugin.BluetoothLE;

namespace DeviceManagerMobileUi.Service.Bluetooth
{
    public interface IBluetoothService
    {
        IScanResult CurrentTag { get; set; }

        void GetDataloggerData();

        void ComputeDataloggerValue(string arg);

        void GetCalibData();

        void ComputeDataCalib(string arg);

        void setFilter(string filter);

        void StartScanner();

        void resetScan();

        bool CheckBluetoothState();

        void StopScanner();

        void SetTagToSearch(string tag);

        void SetCurrentTag(string name);

        string getTagName();

        object GetPropValue(object src, string propName);

        void Connect();

        void Disconnect();

        void SendCommand(string cmd);
    }
}
