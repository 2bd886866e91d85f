// Stand-in for Plugin.BluetoothLE (not served here): the BLE radio of the phone and the tags around it are
// simulated. Only the members Device Manager Mobile calls are written.
//
// The host (the phone) calls CrossBleAdapter.LoadDeviceFile(path) for `ble <file>`: the file replaces the
// simulated devices and switches the radio on (Status = PoweredOn). Before that the radio is PoweredOff;
// SetAdapterState(true) switches it on with no devices.
//
// Device file format (JSON, // comments allowed; the top level may also be the bare device list):
// {
//   "devices": [
//     {
//       "name": "P T 000123",              // advertised local name (the scan list key of the app)
//       "address": "D4:A1:00:00:01:23",    // MAC address (NativeDevice.Address; Uuid = 00000000-0000-0000-0000-<mac>)
//       "rssi": [-48, -55, -71],           // one number or a list taken in turn, packet after packet
//       "intervalMs": 1000,                // time between two advertising packets (default 1000)
//       "serviceData": ["2A6E:E908", "2A19:5A"],
//                                          // the service-data records of each packet: "<16-bit UUID hex>:<payload hex>";
//                                          // a record reaches the app as bytes [uuid low, uuid high, payload...]
//       "packets": [["2A6E:E908"], ["2A6E:F208"]],
//                                          // instead of serviceData: several packets taken in turn
//       "writeWithoutResponse": true,      // false: TX refuses write-without-response (default true)
//       "answerDelayMs": 20,               // time before each answer chunk (default 20)
//       "answers": {                       // command text received on TX (trailing CR/LF removed) -> answer on RX
//         "DIAG_FIRMWARE": "FW_INFO:...",  // a string: one UTF-8 notification
//         "LOG_UART": ["part 1", "part 2"],// a list: one notification per chunk, in order
//         "LED_ON": null,                  // null: the device never answers this command
//         "READ_DATA 1234": { "chunks": ["..."],
//                             "then": { "READ_START_DATE 1234": "..." } },
//                                          // object form: chunks (string or list or null) and "then": answers
//                                          // that replace/add to the table once this one is sent
//         "READ_DATA *": "DENIED",         // a key ending in '*' matches every command starting with the rest;
//         "*": "Wrong command",            // "*" alone matches anything; exact keys win, then the longest prefix
//         "DATALOGGER_START 1234 *": { "chunks": "OK", "then": { "READ_START_DATE 1234": "READ_START_DATE: {*}" } }
//                                          // "{*}" in an answer or its "then" answers: the text the '*' matched
//       }
//     }
//   ]
// }
// A command with no matching key gets no answer. Every command a device receives is printed to the Console as
// `[ble] <address> received <cmd>`; connections print `[ble] <address> connected` / `disconnected`.
// The scan repeats the packets of every device at its interval while it runs, so RSSI and data change
// between packets. Radio events (scan results, connection, notifications) are posted to the
// SynchronizationContext that was current when the scan or connection was started (the phone's main looper),
// else raised on a worker thread, one at a time; a handler that throws is printed as `[ble] event handler failed`.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Plugin.BluetoothLE
{
    /// <summary>Entry point of the plugin: the phone's adapter.</summary>
    public static class CrossBleAdapter
    {
        private static readonly SimulatedAdapter adapter = new SimulatedAdapter();

        public static IAdapter Current => adapter;

        /// <summary>Android-only settings; PauseBetweenInvocations is waited before each write.</summary>
        public static BleAndroidConfiguration AndroidConfiguration { get; } = new BleAndroidConfiguration();

        /// <summary>Host hook for `ble &lt;file&gt;`: loads the simulated devices and switches the radio on.</summary>
        public static void LoadDeviceFile(string path)
        {
            var root = JToken.Parse(File.ReadAllText(path), new JsonLoadSettings { CommentHandling = CommentHandling.Ignore });
            var list = root is JArray ? root : root["devices"];
            var devices = new List<SimulatedDevice>();
            if (list != null)
            {
                foreach (var item in list)
                {
                    devices.Add(new SimulatedDevice(adapter, (JObject)item));
                }
            }
            adapter.Load(devices);
        }
    }

    public class BleAndroidConfiguration
    {
        public TimeSpan PauseBetweenInvocations { get; set; } = TimeSpan.Zero;
    }

    public enum AdapterStatus
    {
        Unknown,
        Resetting,
        Unsupported,
        Unauthorized,
        PoweredOff,
        PoweredOn
    }

    public class ScanConfig
    {
    }

    public interface IAdapter
    {
        AdapterStatus Status { get; }
        IObservable<IScanResult> ScanExtra(ScanConfig config = null, bool restart = false);
        void StopScan();
        void SetAdapterState(bool enable);
        bool OpenSettings();
    }

    /// <summary>The radio: its devices, its state and the running scan.</summary>
    internal class SimulatedAdapter : IAdapter
    {
        private readonly object sync = new object();
        private readonly object eventGate = new object();
        private List<SimulatedDevice> devices = new List<SimulatedDevice>();
        private List<IObserver<IScanResult>> scanObservers = new List<IObserver<IScanResult>>();
        private readonly List<Timer> scanTimers = new List<Timer>();
        private SynchronizationContext context;

        public AdapterStatus Status { get; private set; } = AdapterStatus.PoweredOff;

        internal void Load(List<SimulatedDevice> newDevices)
        {
            CaptureContext();
            List<SimulatedDevice> old;
            lock (sync)
            {
                old = devices;
                devices = newDevices;
            }
            foreach (var device in old)
            {
                device.CancelConnection();
            }
            Status = AdapterStatus.PoweredOn;
            RestartTimers();
        }

        public IObservable<IScanResult> ScanExtra(ScanConfig config = null, bool restart = false)
        {
            return new ScanObservable(this, restart);
        }

        public void StopScan()
        {
            List<IObserver<IScanResult>> stopped;
            lock (sync)
            {
                stopped = scanObservers;
                scanObservers = new List<IObserver<IScanResult>>();
            }
            RestartTimers();
            foreach (var observer in stopped)
            {
                Dispatch(observer.OnCompleted);
            }
        }

        public void SetAdapterState(bool enable)
        {
            if (!enable)
            {
                StopScan();
                foreach (var device in Devices())
                {
                    device.CancelConnection();
                }
            }
            Status = enable ? AdapterStatus.PoweredOn : AdapterStatus.PoweredOff;
            Console.WriteLine("[ble] radio " + (enable ? "on" : "off"));
        }

        public bool OpenSettings()
        {
            Console.WriteLine("[ble] bluetooth settings opened");
            return true;
        }

        internal List<SimulatedDevice> Devices()
        {
            lock (sync)
            {
                return devices.ToList();
            }
        }

        internal void CaptureContext()
        {
            if (SynchronizationContext.Current != null)
            {
                context = SynchronizationContext.Current;
            }
        }

        /// <summary>Raises a radio event on the captured context, else on the caller's thread one at a time.</summary>
        internal void Dispatch(Action action)
        {
            if (context != null)
            {
                context.Post(_ => Raise(action), null);
                return;
            }
            lock (eventGate)
            {
                Raise(action);
            }
        }

        private static void Raise(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                // A radio event handler that throws must not stop the radio: the failure is printed.
                Console.WriteLine("[ble] event handler failed: " + e.GetType().Name + ": " + e.Message);
            }
        }

        private void AddScanObserver(IObserver<IScanResult> observer, bool restart)
        {
            CaptureContext();
            if (Status != AdapterStatus.PoweredOn)
            {
                observer.OnError(new BleException("The adapter is not powered on"));
                return;
            }
            var replaced = new List<IObserver<IScanResult>>();
            bool busy = false;
            lock (sync)
            {
                if (scanObservers.Count > 0 && !restart)
                {
                    busy = true;
                }
                else
                {
                    replaced = scanObservers;
                    scanObservers = new List<IObserver<IScanResult>> { observer };
                }
            }
            if (busy)
            {
                // As the real plugin: a second scan without restart is refused.
                observer.OnError(new BleException("A scan is already running"));
                return;
            }
            foreach (var old in replaced)
            {
                old.OnCompleted();
            }
            RestartTimers();
        }

        private void RemoveScanObserver(IObserver<IScanResult> observer)
        {
            lock (sync)
            {
                if (!scanObservers.Remove(observer))
                {
                    return;
                }
            }
            RestartTimers();
        }

        /// <summary>One timer per device while a scan runs: each tick advertises the device's next packet.</summary>
        private void RestartTimers()
        {
            lock (sync)
            {
                foreach (var timer in scanTimers)
                {
                    timer.Dispose();
                }
                scanTimers.Clear();
                if (scanObservers.Count == 0 || Status != AdapterStatus.PoweredOn)
                {
                    return;
                }
                foreach (var device in devices)
                {
                    var d = device;
                    scanTimers.Add(new Timer(_ => Advertise(d), null, 0, d.IntervalMs));
                }
            }
        }

        private void Advertise(SimulatedDevice device)
        {
            lock (sync)
            {
                if (!devices.Contains(device) || scanObservers.Count == 0)
                {
                    return;
                }
            }
            var result = device.NextPacket();
            Dispatch(() =>
            {
                List<IObserver<IScanResult>> observers;
                lock (sync)
                {
                    observers = scanObservers.ToList();
                }
                foreach (var observer in observers)
                {
                    observer.OnNext(result);
                }
            });
        }

        private class ScanObservable : IObservable<IScanResult>
        {
            private readonly SimulatedAdapter owner;
            private readonly bool restart;

            public ScanObservable(SimulatedAdapter owner, bool restart)
            {
                this.owner = owner;
                this.restart = restart;
            }

            public IDisposable Subscribe(IObserver<IScanResult> observer)
            {
                owner.AddScanObserver(observer, restart);
                return new Unsubscriber(() => owner.RemoveScanObserver(observer));
            }
        }

        private class Unsubscriber : IDisposable
        {
            private Action action;

            public Unsubscriber(Action action)
            {
                this.action = action;
            }

            public void Dispose()
            {
                Interlocked.Exchange(ref action, null)?.Invoke();
            }
        }
    }
}
