// Stand-in for the maker's tag library (ElaTagClassLibrary, not served here): reads the JSON text a tag
// holds in its NFC memory and tells its technology and firmware.
//
// JSON shapes, one per tag type (example files: tests/DeviceManagerMobileUi.Tests/Data/Tags/<type>.json).
// Every record says its technology in "techno" (BLE, LORA, QUUPPA, WIREPAS). A parameter of a single
// record is an object: "value" its setting, "items" the choices of a picker. Two-record tags hold
// configuration record, a 3-character record header ("..." in the app, 'R' 0x06 <length> on the tag),
// "r/json", values record (at most 255 characters: its length is one byte);
// the configuration's FirmwareVersion tells how to read the values.
//
// BLE single record (firmware 2.x: "title":"BLE_V200", 3.x: "title":"BLE_V300"):
//   {"title":"BLE_V300","techno":"BLE","version":"3.0.0","properties":{"Name":{"value":"P T 0A1B2C"},
//    "EN":{"value":1},"Power":{"value":0,"items":[-40,-20,-16,-12,-8,-4,0,4]},
//    "Format":{"value":"T","items":["Id","T","iBeacon","Eddystone"]},"AdvRec":{"value":1000},
//    "MfrData":{"value":0},"MfrID":{"value":"0757"},"BattVoltSR":{"value":1},
//    "UUID":{"value":"E2C56DB5DFFB48D2B060D0F5A71096E0"},"Major":{"value":"1"},"Minor":{"value":"2"},
//    "NID":{"value":"00112233445566778899"},"BID":{"value":"AABBCCDDEEFF"},"LogEN":{"value":1},
//    "LogRec":{"value":600},"AccThresh":{"value":250},"EvtRec":{"value":100},"NbITFrames":{"value":5}}}
//   Also "security":{"PasswordBLE":".."}, "datalogger":{"ReportDate":"ddMMyyyy",..} and, on 3.x,
//   "calibration":{"CalibEN":1,"NbPolyVal":2,"PolyCoef":[..],"PolyExpo":[..]} (what the Security and
//   Datalogger tabs write).
// BLE configuration + values (firmware 0.0.3 to 1.0.0; short keys, see TagBleValues):
//   {"techno":"BLE","FirmwareVersion":"0.0.9"}...r/json{"name":"P T 9","en":true,"adv":152.5,"pwr":0,
//    "fmt":"T","log":60,"logen":true,"acc":"0.250","uuid":"","maj":"","min":"","nid":"","bid":""}
// LoRa:
//   {"techno":"LORA","version":"2.0.5","properties":{"Name":{"value":"LORA-01"},"EN":{"value":1},
//    "tagPower":{"value":14,"items":[2,5,8,11,14]},"LoRaClass":{"value":"A","items":["A","C"]},
//    "tagDRMode":{"value":0,"items":[0,1,2,3,4,5]},"tagLoRaAck":{"value":0},
//    "LoRaDEVEUI":{"value":"70B3D5E75E000001"},"LoRaAppEUI":{"value":"70B3D57ED0000001"},
//    "LoRaAppKEY":{"value":"2B7E151628AED2A6ABF7158809CF4F3C"},"NbSensors":{"value":2},
//    "Sensors":{"items":["T","RH","MAG","MOV","ANG","LIGHT","BATT"],"Sensor1":{"value":"T","init":"T"},
//     "Sensor2":{"value":"RH","init":"RH"},"Sensor3":{},"Sensor4":{},"Sensor5":{},"Sensor6":{},"Sensor7":{}},
//    "StandardPeriod":{"value":3600},"MotionPeriod":{"value":600},"AccThresh":{"value":"100"}}}
// Quuppa:
//   {"techno":"QUUPPA","version":"1.1.0","properties":{"Name":{"value":"QP 0001"},"EN":{"value":1},
//    "MacAddr":{"value":"E0:7D:EA:12:34:56"},"AccEN":{"value":1},"AccThresh":{"value":250},
//    "StorageLS":{"value":0},"MovLat":{"value":10,"items":[1,5,10,30,60]}}}
// Wirepas configuration + values, firmware 1.0.0 to 1.0.3 (short keys, see TagWleValues; 1.0.0 has
// "class":249 instead of fmt, rtls and cls; the configuration is padded with spaces to whole 4-byte pages):
//   {"techno":"WIREPAS","FirmwareVersion":"1.0.2"}  ...r/json{"en":true,"acc":"16","pmin":10,"pmax":600,
//    "thr":"0.5","fmt":"T","rtls":false,"id":"1234","net":"51966","chan":"5","cls":"F9","role":"42",
//    "mode":0,"ble":2,"bname":"WP 1234","brec":1000,"bpwr":0}
// Wirepas configuration + values, firmware 0.0.6:
//   {"techno":"WIREPAS","FirmwareVersion":"0.0.6"}  ...r/json{"en":true,"acc":"16","rtls":true,"per":60,
//    "name":"1234","netid":"51966","netch":"5","nrole":"3","nflag":"00","mode":0,"badv":false,
//    "bnm":"WP 1234","adv":1000,"pwr":0}
// Wirepas "2.0" single record (firmware 1.1.0; "schema":"2.0" is what the app looks for, so the
// two-record Wirepas texts must not contain "2.0"):
//   {"schema":"2.0","techno":"WIREPAS","version":"1.1.0","properties":{"EN":{"value":1},"Id":{"value":"1234"},
//    "Add":{"value":"51966"},"Chan":{"value":"5"},"Class":{"value":"F9"},
//    "Role":{"value":"42","items":["01","02","41","42"]},"Pmin":{"value":10},"Pmax":{"value":600},
//    "Format":{"value":"T","items":["ID","T","RHT","DI","DO","AT","MAG"]},"Thres":{"value":"0.5"},
//    "EB":{"value":1},"Name":{"value":"WP 1234"},"Rec":{"value":1000},"Pwr":{"value":0,"items":[-8,-4,0,4]}}}
//
// toJson of a record read from a tag gives its text back while nothing changed: the tag's keys keep their
// order and JSON types, unknown keys are kept (Commons/JsonPatch.cs).
using System;
using ElaTagClassLibrary.Commons;
using ElaTagClassLibrary.ElaTags.Bluetooth;
using ElaTagClassLibrary.ElaTags.Bluetooth.Configuration;
using ElaTagClassLibrary.ElaTags.Common;
using ElaTagClassLibrary.ElaTags.Lora.Configuration;
using ElaTagClassLibrary.ElaTags.Nfc;
using ElaTagClassLibrary.ElaTags.Quuppa.Configuration;
using ElaTagClassLibrary.ElaTags.Wirepas;
using ElaTagClassLibrary.ElaTags.Wirepas.Configuration;
using ElaTagClassLibrary.ElaTags.Wirepas.Configuration.V110;
using Newtonsoft.Json.Linq;

namespace ElaTagClassLibrary.ElaTags
{
    public enum ElaTagTechno
    {
        UNKNOWN,
        BLE,
        LORA,
        QUUPPA,
        WIREPAS
    }

    public class TagFactory
    {
        private static TagFactory instance;

        public static TagFactory getInstance()
        {
            if (instance == null)
            {
                instance = new TagFactory();
            }
            return instance;
        }

        /// <summary>True when the tag's (first) record is a Wirepas one.</summary>
        public bool isWirepas(string json)
        {
            try
            {
                return techno(JsonPatch.Parse(NfcRecords.First(json))) == ElaTagTechno.WIREPAS;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads a single record (of two records, the first): TagBle (V200/V300 by title), TagLora, TagQp,
        /// TagWleV110, or TagWleConfig for a lone Wirepas configuration. Throws FormatException otherwise.
        /// </summary>
        public object getConfig(string json)
        {
            string text = NfcRecords.First(json);
            JObject record;
            try
            {
                record = JsonPatch.Parse(text);
            }
            catch (Exception e)
            {
                throw new FormatException("The tag holds no JSON record", e);
            }
            switch (techno(record))
            {
                case ElaTagTechno.BLE:
                    return record["FirmwareVersion"] != null ? (object)TagBleFactory.getInstance().getConfig(text) : TagBleFactory.getInstance().getTag(text);
                case ElaTagTechno.LORA:
                    return TagModel.Read<TagLora>(record);
                case ElaTagTechno.QUUPPA:
                    return TagModel.Read<TagQp>(record);
                case ElaTagTechno.WIREPAS:
                    return TagWleFactory.SCHEMA_V110.Equals((string)record["schema"]) ? (object)TagWleFactory.getInstance().getTag(text) : TagWleFactory.getInstance().getConfig(text);
                default:
                    throw new FormatException("Unknown tag record");
            }
        }

        /// <summary>The JSON text of a record (TagBle, TagLora, TagQp, TagWle, configurations, values).</summary>
        public string getJson(object tag)
        {
            return ((TagModel)tag).toJson();
        }

        /// <summary>Firmware version of a record; empty when the record does not say it.</summary>
        public string getTagVersion(object tag)
        {
            string version = null;
            switch (tag)
            {
                case TagBle ble: version = ble.version; break;
                case TagLora lora: version = lora.version; break;
                case TagQp qp: version = qp.version; break;
                case TagWle wle: version = wle.version; break;
                case TagBleConfig bleConfig: version = bleConfig.FirmwareVersion; break;
                case TagWleConfig wleConfig: version = wleConfig.FirmwareVersion; break;
                case TagBleValues bleValues: version = bleValues.FirmwareVersion; break;
                case TagWleValues wleValues: version = wleValues.FirmwareVersion; break;
            }
            return version ?? string.Empty;
        }

        /// <summary>Firmware release the record itself was read for (for values: their configuration's).</summary>
        public string getTagFwRs(object tag)
        {
            return getTagVersion(tag);
        }

        public ElaTagTechno getTagTechno(object tag)
        {
            switch (tag)
            {
                case TagBle _:
                case TagBleConfig _:
                case TagBleValues _:
                    return ElaTagTechno.BLE;
                case TagLora _:
                    return ElaTagTechno.LORA;
                case TagQp _:
                    return ElaTagTechno.QUUPPA;
                case TagWle _:
                case TagWleConfig _:
                case TagWleValues _:
                    return ElaTagTechno.WIREPAS;
                default:
                    return ElaTagTechno.UNKNOWN;
            }
        }

        /// <summary>The record's "techno"; a record with a BLE title, or only security, is a BLE one.</summary>
        private static ElaTagTechno techno(JObject record)
        {
            string name = (string)record["techno"];
            if (name != null && Enum.TryParse(name, true, out ElaTagTechno value))
            {
                return value;
            }
            return record["title"] != null || record["security"] != null ? ElaTagTechno.BLE : ElaTagTechno.UNKNOWN;
        }
    }
}

namespace ElaTagClassLibrary.ElaTags.Nfc
{
    /// <summary>How two records are laid out in a tag's text: record 1, 3-character header, "r/json", record 2.</summary>
    public static class NfcRecords
    {
        public const string SEPARATOR = "r/json";
        public const int HEADER_LENGTH = 3;

        /// <summary>The first record of a tag's text (all of it when it holds one record).</summary>
        public static string First(string text)
        {
            int at = text.IndexOf(SEPARATOR, StringComparison.Ordinal);
            if (at >= HEADER_LENGTH)
            {
                return text.Substring(0, at - HEADER_LENGTH);
            }
            at = text.IndexOf("}{", StringComparison.Ordinal);
            return at >= 0 ? text.Substring(0, at + 1) : text;
        }

        /// <summary>Two records joined as the app sends them to be written ("..." as header).</summary>
        public static string Join(string first, string second)
        {
            return first + "..." + SEPARATOR + second;
        }
    }
}
