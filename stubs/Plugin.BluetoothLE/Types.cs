// Stand-in for Plugin.BluetoothLE (not served here): the scan, device and GATT contracts the app uses.
using System;
using System.Collections.Generic;

namespace Plugin.BluetoothLE
{
    public interface IScanResult
    {
        IDevice Device { get; }
        int Rssi { get; }
        IAdvertisementData AdvertisementData { get; }
    }

    /// <summary>
    /// The real interface carries more of the advertisement than this stub: manufacturer data,
    /// service UUIDs, TX power and connectability are absent here, leaving only the local name and
    /// the service-data records.
    /// </summary>
    public interface IAdvertisementData
    {
        string LocalName { get; }

        /// <summary>Each record: 16-bit service UUID (little endian) followed by its payload.</summary>
        IEnumerable<byte[]> ServiceData { get; }
    }

    public class AdvertisementData : IAdvertisementData
    {
        public AdvertisementData(string localName, IEnumerable<byte[]> serviceData)
        {
            LocalName = localName;
            ServiceData = serviceData;
        }

        public string LocalName { get; }
        public IEnumerable<byte[]> ServiceData { get; }
    }

    public class ScanResult : IScanResult
    {
        public ScanResult(IDevice device, int rssi, IAdvertisementData advertisementData)
        {
            Device = device;
            Rssi = rssi;
            AdvertisementData = advertisementData;
        }

        public IDevice Device { get; }
        public int Rssi { get; }
        public IAdvertisementData AdvertisementData { get; }
    }

    public enum ConnectionPriority
    {
        Normal,
        High,
        LowPower
    }

    public class ConnectionConfig
    {
        public bool AutoConnect { get; set; } = true;
        public ConnectionPriority AndroidConnectionPriority { get; set; } = ConnectionPriority.Normal;
    }

    public class BleException : Exception
    {
        public BleException(string message) : base(message)
        {
        }
    }

    public interface IDevice
    {
        Guid Uuid { get; }

        /// <summary>The platform object; here it has the Android device's Address property.</summary>
        object NativeDevice { get; }

        IObservable<IDevice> ConnectWait(ConnectionConfig config = null);
        void CancelConnection();
        IObservable<IDevice> WhenConnected();
        IObservable<BleException> WhenConnectionFailed();
        IObservable<IDevice> WhenDisconnected();
        IObservable<IGattCharacteristic> WhenAnyCharacteristicDiscovered();
        IObservable<IGattDescriptor> WhenAnyDescriptorDiscovered();
        IObservable<int> WhenMtuChanged();
        IObservable<int> RequestMtu(int size);
        IObservable<IGattCharacteristic> GetCharacteristicsForService(Guid serviceUuid);
    }

    public interface IGattCharacteristic
    {
        Guid Uuid { get; }
        IObservable<bool> EnableNotifications(bool useIndicationsIfAvailable = false);
        IObservable<bool> DisableNotifications();
        IObservable<CharacteristicGattResult> WhenNotificationReceived();
        bool CanWriteWithoutResponse();
        IObservable<CharacteristicGattResult> WriteWithoutResponse(byte[] value);
    }

    public interface IGattDescriptor
    {
        Guid Uuid { get; }
        IGattCharacteristic Characteristic { get; }
    }

    public class CharacteristicGattResult
    {
        public CharacteristicGattResult(IGattCharacteristic characteristic, byte[] data)
        {
            Characteristic = characteristic;
            Data = data;
        }

        public IGattCharacteristic Characteristic { get; }
        public byte[] Data { get; }
    }

    /// <summary>The platform device object (Android BluetoothDevice): the app reads Address by reflection.</summary>
    public class NativeBleDevice
    {
        public NativeBleDevice(string name, string address)
        {
            Name = name;
            Address = address;
        }

        public string Name { get; }
        public string Address { get; }
    }
}
