// Stand-in for Plugin.BluetoothLE (not served here): one simulated tag read from the device file
// (format at the top of CrossBleAdapter.cs): its advertising, its connection and its UART service
// (TX 6e400002 write-without-response, RX 6e400003 notify) answering the commands it receives.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Plugin.BluetoothLE
{
    internal class SimulatedDevice : IDevice
    {
        internal static readonly Guid UartService = new Guid("6e400001-b5a3-f393-e0a9-e50e24dcca9e");
        internal static readonly Guid TxUuid = new Guid("6e400002-b5a3-f393-e0a9-e50e24dcca9e");
        internal static readonly Guid RxUuid = new Guid("6e400003-b5a3-f393-e0a9-e50e24dcca9e");
        private static readonly Guid CccdUuid = new Guid("00002902-0000-1000-8000-00805f9b34fb");

        /// <summary>Time to connect.</summary>
        private const int ConnectDelayMs = 200;

        private readonly SimulatedAdapter adapter;
        private readonly string name;
        private readonly string address;
        private readonly List<int> rssiValues = new List<int>();
        private readonly List<List<byte[]>> packets = new List<List<byte[]>>();
        private readonly bool writeWithoutResponse;
        private readonly int answerDelayMs;
        private readonly Dictionary<string, JToken> answers = new Dictionary<string, JToken>(StringComparer.Ordinal);
        private readonly object sync = new object();
        private int packetIndex;
        private int rssiIndex;
        private bool isConnected;
        private int generation;
        private Task answerQueue = Task.CompletedTask;

        private readonly Subject<IDevice> connected = new Subject<IDevice>();
        private readonly Subject<BleException> connectionFailed = new Subject<BleException>();
        private readonly Subject<IDevice> disconnected = new Subject<IDevice>();
        private readonly Subject<IGattCharacteristic> characteristicDiscovered = new Subject<IGattCharacteristic>();
        private readonly Subject<IGattDescriptor> descriptorDiscovered = new Subject<IGattDescriptor>();
        private readonly Subject<int> mtuChanged = new Subject<int>();
        private readonly UartCharacteristic tx;
        private readonly UartCharacteristic rx;
        private readonly GattDescriptor cccd;

        public SimulatedDevice(SimulatedAdapter adapter, JObject spec)
        {
            this.adapter = adapter;
            name = (string)spec["name"] ?? string.Empty;
            address = ((string)spec["address"] ?? string.Empty).ToUpperInvariant();
            IntervalMs = Math.Max(50, (int?)spec["intervalMs"] ?? 1000);
            writeWithoutResponse = (bool?)spec["writeWithoutResponse"] ?? true;
            answerDelayMs = Math.Max(0, (int?)spec["answerDelayMs"] ?? 20);

            var rssi = spec["rssi"];
            if (rssi is JArray rssiList)
            {
                rssiValues.AddRange(rssiList.Select(v => (int)v));
            }
            else if (rssi != null && rssi.Type != JTokenType.Null)
            {
                rssiValues.Add((int)rssi);
            }
            if (rssiValues.Count == 0)
            {
                rssiValues.Add(-60);
            }

            if (spec["packets"] is JArray packetList)
            {
                foreach (var packet in packetList)
                {
                    packets.Add(packet.Select(r => ParseRecord((string)r)).ToList());
                }
            }
            else if (spec["serviceData"] is JArray records)
            {
                packets.Add(records.Select(r => ParseRecord((string)r)).ToList());
            }
            if (packets.Count == 0)
            {
                packets.Add(new List<byte[]>());
            }

            if (spec["answers"] is JObject table)
            {
                foreach (var entry in table.Properties())
                {
                    answers[entry.Name] = entry.Value;
                }
            }

            Uuid = MakeUuid(address, name);
            NativeDevice = new NativeBleDevice(name, address);
            tx = new UartCharacteristic(this, TxUuid, false);
            rx = new UartCharacteristic(this, RxUuid, true);
            cccd = new GattDescriptor(CccdUuid, rx);
        }

        internal int IntervalMs { get; }

        public Guid Uuid { get; }

        public object NativeDevice { get; }

        /// <summary>The next advertising packet: RSSI and records taken in turn from the file.</summary>
        internal IScanResult NextPacket()
        {
            lock (sync)
            {
                var rssi = rssiValues[rssiIndex++ % rssiValues.Count];
                var records = packets[packetIndex++ % packets.Count].Select(r => (byte[])r.Clone()).ToList();
                return new ScanResult(this, rssi, new AdvertisementData(name, records));
            }
        }

        /// <summary>
        /// The config argument is ignored, so AutoConnect and the connection priority change
        /// nothing here, unlike the real plugin, which uses them when it opens the Android
        /// connection; here the connection always succeeds or fails after a fixed 200 ms delay.
        /// </summary>
        public IObservable<IDevice> ConnectWait(ConnectionConfig config = null)
        {
            return Observable.Create<IDevice>(observer =>
            {
                adapter.CaptureContext();
                Task.Delay(ConnectDelayMs).ContinueWith(_ => adapter.Dispatch(() => Connect(observer)));
                return Disposable.Empty;
            });
        }

        private void Connect(IObserver<IDevice> observer)
        {
            if (adapter.Status != AdapterStatus.PoweredOn || !adapter.Devices().Contains(this))
            {
                var error = new BleException("Connection to " + address + " failed");
                Console.WriteLine("[ble] " + address + " connection failed");
                connectionFailed.OnNext(error);
                observer.OnError(error);
                return;
            }
            bool fresh;
            lock (sync)
            {
                fresh = !isConnected;
                isConnected = true;
            }
            if (fresh)
            {
                Console.WriteLine("[ble] " + address + " connected");
                connected.OnNext(this);
                characteristicDiscovered.OnNext(tx);
                characteristicDiscovered.OnNext(rx);
                descriptorDiscovered.OnNext(cccd);
            }
            observer.OnNext(this);
            observer.OnCompleted();
        }

        public void CancelConnection()
        {
            lock (sync)
            {
                if (!isConnected)
                {
                    return;
                }
                isConnected = false;
                generation++;
                rx.NotificationsEnabled = false;
            }
            Console.WriteLine("[ble] " + address + " disconnected");
            adapter.Dispatch(() => disconnected.OnNext(this));
        }

        public IObservable<IDevice> WhenConnected() => connected;

        public IObservable<BleException> WhenConnectionFailed() => connectionFailed;

        public IObservable<IDevice> WhenDisconnected() => disconnected;

        public IObservable<IGattCharacteristic> WhenAnyCharacteristicDiscovered() => characteristicDiscovered;

        public IObservable<IGattDescriptor> WhenAnyDescriptorDiscovered() => descriptorDiscovered;

        public IObservable<int> WhenMtuChanged() => mtuChanged;

        /// <summary>
        /// The requested size is granted unchanged and reported on WhenMtuChanged at once, unlike a
        /// real device, which negotiates and may grant a smaller MTU.
        /// </summary>
        public IObservable<int> RequestMtu(int size)
        {
            return Observable.Create<int>(observer =>
            {
                if (!IsConnected)
                {
                    observer.OnError(new BleException("Not connected"));
                    return Disposable.Empty;
                }
                mtuChanged.OnNext(size);
                observer.OnNext(size);
                observer.OnCompleted();
                return Disposable.Empty;
            });
        }

        /// <summary>The UART service gives TX then RX; any other service has no characteristic.</summary>
        public IObservable<IGattCharacteristic> GetCharacteristicsForService(Guid serviceUuid)
        {
            return Observable.Create<IGattCharacteristic>(observer =>
            {
                if (!IsConnected)
                {
                    observer.OnError(new BleException("Not connected"));
                    return Disposable.Empty;
                }
                if (serviceUuid == UartService)
                {
                    observer.OnNext(tx);
                    observer.OnNext(rx);
                }
                observer.OnCompleted();
                return Disposable.Empty;
            });
        }

        internal bool IsConnected
        {
            get
            {
                lock (sync)
                {
                    return isConnected;
                }
            }
        }

        internal bool WriteWithoutResponseAllowed => writeWithoutResponse;

        /// <summary>A command written to TX: recorded, then answered on RX as the file says.</summary>
        internal void Receive(byte[] value)
        {
            var command = Encoding.UTF8.GetString(value).TrimEnd('\r', '\n');
            Console.WriteLine("[ble] " + address + " received " + command);

            List<string> chunks;
            int gen;
            lock (sync)
            {
                gen = generation;
                var answer = FindAnswer(command, out var rest);
                if (rest != null)
                {
                    answer = Substitute(answer, rest);
                }
                if (answer is JObject described)
                {
                    if (described["then"] is JObject then)
                    {
                        foreach (var entry in then.Properties())
                        {
                            answers[entry.Name] = entry.Value;
                        }
                    }
                    answer = described["chunks"];
                }
                chunks = ToChunks(answer);
                foreach (var chunk in chunks)
                {
                    var data = Encoding.UTF8.GetBytes(chunk);
                    answerQueue = answerQueue.ContinueWith(_ => Task.Delay(answerDelayMs)).Unwrap().ContinueWith(_ =>
                    {
                        if (IsCurrent(gen) && rx.NotificationsEnabled)
                        {
                            adapter.Dispatch(() => rx.Notify(data));
                        }
                    });
                }
            }
        }

        private bool IsCurrent(int gen)
        {
            lock (sync)
            {
                return isConnected && generation == gen;
            }
        }

        /// <summary>Exact key first, then the longest "prefix*" key; rest is the text its '*' matched.</summary>
        private JToken FindAnswer(string command, out string rest)
        {
            rest = null;
            if (answers.TryGetValue(command, out var exact))
            {
                return exact;
            }
            var key = answers.Keys
                .Where(k => k.EndsWith("*", StringComparison.Ordinal) && command.StartsWith(k.Substring(0, k.Length - 1), StringComparison.Ordinal))
                .OrderByDescending(k => k.Length)
                .FirstOrDefault();
            if (key == null)
            {
                return null;
            }
            rest = command.Substring(key.Length - 1);
            return answers[key];
        }

        /// <summary>A copy of the answer where every "{*}" in its texts is replaced by the matched rest.</summary>
        private static JToken Substitute(JToken answer, string rest)
        {
            if (answer == null)
            {
                return null;
            }
            var copy = answer.DeepClone();
            var values = copy is JContainer container ? container.DescendantsAndSelf().OfType<JValue>() : new[] { (JValue)copy };
            foreach (var text in values.Where(v => v.Type == JTokenType.String).ToList())
            {
                text.Value = ((string)text).Replace("{*}", rest);
            }
            return copy;
        }

        private static List<string> ToChunks(JToken answer)
        {
            if (answer == null || answer.Type == JTokenType.Null)
            {
                return new List<string>();
            }
            if (answer is JArray list)
            {
                return list.Select(c => (string)c).Where(c => c != null).ToList();
            }
            return new List<string> { (string)answer };
        }

        /// <summary>"2A6E:E908" gives the bytes 6E 2A E9 08 (UUID little endian, then the payload).</summary>
        private static byte[] ParseRecord(string record)
        {
            var parts = record.Replace(" ", string.Empty).Split(':');
            var uuid = ushort.Parse(parts[0], NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            var payload = parts.Length > 1 ? parts[1] : string.Empty;
            var bytes = new List<byte> { (byte)(uuid & 0xFF), (byte)(uuid >> 8) };
            for (int i = 0; i + 1 < payload.Length; i += 2)
            {
                bytes.Add(byte.Parse(payload.Substring(i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
            }
            return bytes.ToArray();
        }

        /// <summary>As the Android plugin: the MAC address in the last 12 hex digits of the UUID.</summary>
        private static Guid MakeUuid(string address, string name)
        {
            var hex = address.Replace(":", string.Empty).Replace("-", string.Empty);
            if (hex.Length != 12 || !hex.All(Uri.IsHexDigit))
            {
                hex = ((uint)name.GetHashCode()).ToString("X12");
            }
            return new Guid("00000000-0000-0000-0000-" + hex);
        }

        private class GattDescriptor : IGattDescriptor
        {
            public GattDescriptor(Guid uuid, IGattCharacteristic characteristic)
            {
                Uuid = uuid;
                Characteristic = characteristic;
            }

            public Guid Uuid { get; }
            public IGattCharacteristic Characteristic { get; }
        }

        /// <summary>TX (write without response) or RX (notify) of the UART service.</summary>
        private class UartCharacteristic : IGattCharacteristic
        {
            private readonly SimulatedDevice device;
            private readonly bool notify;
            private readonly Subject<CharacteristicGattResult> notifications = new Subject<CharacteristicGattResult>();

            public UartCharacteristic(SimulatedDevice device, Guid uuid, bool notify)
            {
                this.device = device;
                Uuid = uuid;
                this.notify = notify;
            }

            public Guid Uuid { get; }

            internal bool NotificationsEnabled { get; set; }

            /// <summary>
            /// The useIndicationsIfAvailable flag is ignored and no descriptor is written; only an
            /// in-memory flag is set, whereas on a real device enabling notifications means writing
            /// the client configuration descriptor of the characteristic.
            /// </summary>
            public IObservable<bool> EnableNotifications(bool useIndicationsIfAvailable = false)
            {
                if (!notify || !device.IsConnected)
                {
                    return Observable.Throw<bool>(new BleException("Notifications unavailable on " + Uuid));
                }
                NotificationsEnabled = true;
                return Observable.Return(true);
            }

            /// <summary>
            /// Disabling succeeds even when the device is not connected, since it only clears the
            /// flag that gates queued answers.
            /// </summary>
            public IObservable<bool> DisableNotifications()
            {
                NotificationsEnabled = false;
                return Observable.Return(true);
            }

            public IObservable<CharacteristicGattResult> WhenNotificationReceived() => notifications;

            public bool CanWriteWithoutResponse() => !notify && device.WriteWithoutResponseAllowed;

            public IObservable<CharacteristicGattResult> WriteWithoutResponse(byte[] value)
            {
                if (!CanWriteWithoutResponse())
                {
                    return Observable.Throw<CharacteristicGattResult>(new BleException("Write without response refused by " + Uuid));
                }
                if (!device.IsConnected)
                {
                    return Observable.Throw<CharacteristicGattResult>(new BleException("Not connected"));
                }
                device.Receive(value);
                return Observable.Return(new CharacteristicGattResult(this, value));
            }

            internal void Notify(byte[] data)
            {
                notifications.OnNext(new CharacteristicGattResult(this, data));
            }
        }
    }
}
