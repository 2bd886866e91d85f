// Stand-in for the maker's advertising decoder (ElaTagClassLibrary, not served here), written from its caller
// BluetoothPageViewModel.OnUpdateAdv. One instance decodes one service-data record of a scan packet.
//
// A record is the 16-bit service UUID, little endian, followed by its payload (as the BLE plugin gives
// AdvertisementData.ServiceData). Layouts, all integers little endian:
//   UUID 0x2A6E  temperature (T, and first record of RHT): sint16, 0.01 °C        e.g. 6E2A E908 -> "22.81" "°C"
//   UUID 0x2A6F  humidity (RHT, after the temperature record): uint8, %            e.g. 6F2A 37   -> "55" "%"
//   UUID 0x2A06  magnet (MAG): uint16, bit 0 = magnet present, bits 1-15 = counter e.g. 062A 5500 -> state 1, count 42
//   UUID 0x2A3F  movement (MOV): uint16, bit 0 = moving, bits 1-15 = counter
//   UUID 0x2AA1  angles (ANG): three sint16 X, Y, Z in 0.1 °                       e.g. A12A 7D00 38FF 0000 -> 12.5, -20, 0
//   UUID 0x2A19  battery (any type, last record): uint8, %                         e.g. 192A 5A   -> "90" "%"
//   any other UUID (ID tags, e.g. 0x2A23): an identifier; StrDataValue is the payload in hex, no flag set.
// LtValues holds (label, unit, value): one entry for T/RHT/battery, (state, counter) for MAG/MOV, X/Y/Z for ANG.
// A payload shorter than its layout decodes as an identifier record.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ElaTagClassLibrary.ElaTags.Bluetooth.Data
{
    public class AdvertisingValue
    {
        public const ushort UUID_TEMPERATURE = 0x2A6E;
        public const ushort UUID_HUMIDITY = 0x2A6F;
        public const ushort UUID_MAGNET = 0x2A06;
        public const ushort UUID_MOVEMENT = 0x2A3F;
        public const ushort UUID_ANGLES = 0x2AA1;
        public const ushort UUID_BATTERY = 0x2A19;

        private ushort uuid;

        public string StrDataValue { get; private set; } = string.Empty;
        public string StrDataUnit { get; private set; } = string.Empty;
        public List<Tuple<string, string, double>> LtValues { get; } = new List<Tuple<string, string, double>>();

        public void setRawData(byte[] raw)
        {
            LtValues.Clear();
            StrDataValue = string.Empty;
            StrDataUnit = string.Empty;
            uuid = 0;
            if (raw == null || raw.Length < 2)
            {
                return;
            }
            uuid = (ushort)(raw[0] | raw[1] << 8);
            var payload = raw.Skip(2).ToArray();
            var invariant = CultureInfo.InvariantCulture;

            if (uuid == UUID_TEMPERATURE && payload.Length >= 2)
            {
                double celsius = (short)(payload[0] | payload[1] << 8) / 100.0;
                Set("Temperature", "°C", celsius, celsius.ToString("0.00", invariant));
            }
            else if (uuid == UUID_HUMIDITY && payload.Length >= 1)
            {
                Set("Humidity", "%", payload[0], payload[0].ToString(invariant));
            }
            else if (uuid == UUID_BATTERY && payload.Length >= 1)
            {
                Set("Battery", "%", payload[0], payload[0].ToString(invariant));
            }
            else if ((uuid == UUID_MAGNET || uuid == UUID_MOVEMENT) && payload.Length >= 2)
            {
                int word = payload[0] | payload[1] << 8;
                int state = word & 1;
                int counter = word >> 1;
                LtValues.Add(Tuple.Create(uuid == UUID_MAGNET ? "Magnet" : "Movement", string.Empty, (double)state));
                LtValues.Add(Tuple.Create("Counter", string.Empty, (double)counter));
                StrDataValue = state.ToString(invariant) + " / " + counter.ToString(invariant);
            }
            else if (uuid == UUID_ANGLES && payload.Length >= 6)
            {
                var labels = new[] { "X", "Y", "Z" };
                for (int i = 0; i < 3; i++)
                {
                    double degrees = (short)(payload[2 * i] | payload[2 * i + 1] << 8) / 10.0;
                    LtValues.Add(Tuple.Create(labels[i], "°", degrees));
                }
                StrDataValue = string.Join(" / ", LtValues.Select(v => v.Item3.ToString(invariant)));
                StrDataUnit = "°";
            }
            else
            {
                // Identifier record: not a sensor value.
                uuid = 0;
                StrDataValue = BitConverter.ToString(payload).Replace("-", string.Empty);
            }
        }

        private void Set(string label, string unit, double value, string text)
        {
            LtValues.Add(Tuple.Create(label, unit, value));
            StrDataValue = text;
            StrDataUnit = unit;
        }

        public bool isThermometer() => uuid == UUID_TEMPERATURE;

        public bool isHumidity() => uuid == UUID_HUMIDITY;

        public bool isMag() => uuid == UUID_MAGNET;

        public bool isMov() => uuid == UUID_MOVEMENT;

        public bool isAngular() => uuid == UUID_ANGLES;

        public bool isBattery() => uuid == UUID_BATTERY;
    }
}
