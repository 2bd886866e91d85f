// Stand-in for the maker's tag library (ElaTagClassLibrary, not served here): the BLE tag records
// (single record of firmware 2.x/3.x; configuration + values records of firmware 0.0.3 to 1.0.0).
// The JSON shapes are documented at the top of Tags/TagFactory.cs.
using System;
using ElaTagClassLibrary.ElaTags.Bluetooth.Configuration.V200;
using ElaTagClassLibrary.ElaTags.Bluetooth.Configuration.V300;
using ElaTagClassLibrary.ElaTags.Common;
using ElaTagClassLibrary.ElaTags.Common.Configuration;
using ElaTagClassLibrary.ElaTags.Common.Json;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ElaTagClassLibrary.ElaTags.Bluetooth
{
    /// <summary>Parameters of a BLE single record; a parameter the tag lacks is null.</summary>
    public class GenericProperties
    {
        public JsonField Name;
        public JsonField EN;
        public JsonField Power;
        public JsonField Format;
        public JsonField AdvRec;
        public JsonField MfrData;
        public JsonField MfrID;
        public JsonField UUID;
        public JsonField Major;
        public JsonField Minor;
        public JsonField NID;
        public JsonField BID;
        public JsonField LogEN;
        public JsonField LogRec;
        public JsonField AccThresh;
        public JsonField MagLat;
        public JsonField MovLat;
        public JsonField PirSenseLvl;
        public JsonField EvtRec;
        public JsonField NbITFrames;
    }

    /// <summary>
    /// BLE single record. title tells the record's layout (TagBleFactory.TITLE_...), version the
    /// firmware. A record written by the Security tab holds only "security"; one written by the
    /// Datalogger tab holds "title" and the datalogger parts.
    /// </summary>
    public class TagBle : TagModel
    {
        [JsonProperty(Order = -4)]
        public string title;
        [JsonProperty(Order = -3)]
        public string techno;
        [JsonProperty(Order = -2)]
        public string version;
        public GenericProperties properties;
        public Security security;

        /// <summary>Takes the settings of another record of the same layout (not its JSON text).</summary>
        public virtual void copy(TagBle tag)
        {
            title = tag.title;
            techno = tag.techno;
            version = tag.version;
            properties = tag.properties;
            security = tag.security;
        }
    }

    /// <summary>Factory of the BLE records.</summary>
    public class TagBleFactory
    {
        public const string TITLE_BLE_V200 = "BLE_V200";
        public const string TITLE_BLE_V300 = "BLE_V300";

        /// <summary>Firmware versions of the two-record BLE tags (TagBleConfig.FirmwareVersion).</summary>
        public const string KEY_VERSION_0_3 = "0.0.3";
        public const string KEY_VERSION_0_5 = "0.0.5";
        public const string KEY_VERSION_0_6 = "0.0.6";
        public const string KEY_VERSION_0_7 = "0.0.7";
        public const string KEY_VERSION_0_8 = "0.0.8";
        public const string KEY_VERSION_0_9 = "0.0.9";
        public const string KEY_VERSION_1_0_0 = "1.0.0";

        private static TagBleFactory instance;

        public static TagBleFactory getInstance()
        {
            if (instance == null)
            {
                instance = new TagBleFactory();
            }
            return instance;
        }

        /// <summary>An empty record of the layout named by title: V200, V300, or the plain TagBle.</summary>
        public TagBle createInstance(string title)
        {
            TagBle tag;
            if (TITLE_BLE_V300.Equals(title))
            {
                tag = new TagBleBase300();
            }
            else if (TITLE_BLE_V200.Equals(title))
            {
                tag = new TagBleBase200();
            }
            else
            {
                tag = new TagBle();
            }
            tag.title = title;
            return tag;
        }

        /// <summary>Reads a BLE single record, in the class its title names.</summary>
        public TagBle getTag(string json)
        {
            JObject record = Commons.JsonPatch.Parse(json);
            string title = (string)record["title"];
            if (TITLE_BLE_V300.Equals(title))
            {
                return TagModel.Read<TagBleBase300>(record);
            }
            if (TITLE_BLE_V200.Equals(title))
            {
                return TagModel.Read<TagBleBase200>(record);
            }
            return TagModel.Read<TagBle>(record);
        }

        public Configuration.TagBleConfig getConfig(string json)
        {
            return TagModel.Read<Configuration.TagBleConfig>(json);
        }

        /// <summary>Reads the values record as laid out by the given firmware version.</summary>
        public Configuration.TagBleValues getvalues(string firmwareVersion, string json)
        {
            var values = TagModel.Read<Configuration.TagBleValues>(json);
            values.FirmwareVersion = firmwareVersion;
            return values;
        }
    }
}

namespace ElaTagClassLibrary.ElaTags.Bluetooth.Configuration.V200
{
    using ElaTagClassLibrary.ElaTags.Bluetooth;

    /// <summary>BLE single record of firmware 2.x: the datalogger part holds report and polynomial.</summary>
    public class TagBleBase200 : TagBle
    {
        public Datalogger datalogger;

        public override void copy(TagBle tag)
        {
            base.copy(tag);
            datalogger = (tag as TagBleBase200)?.datalogger;
        }
    }
}

namespace ElaTagClassLibrary.ElaTags.Bluetooth.Configuration.V300
{
    using ElaTagClassLibrary.ElaTags.Bluetooth;

    /// <summary>Parameters of firmware 3.x: those of 2.x and the battery voltage switch.</summary>
    public class GenericProperties300 : GenericProperties
    {
        public JsonField BattVoltSR;
    }

    /// <summary>BLE single record of firmware 3.x: report in "datalogger", polynomial in "calibration".</summary>
    public class TagBleBase300 : TagBle
    {
        /// <summary>The same object as TagBle.properties, seen with the 3.x parameters.</summary>
        public new GenericProperties300 properties
        {
            get { return base.properties as GenericProperties300; }
            set { base.properties = value; }
        }

        public DataLoggerV300 datalogger;
        public Calibration calibration;

        public override void copy(TagBle tag)
        {
            base.copy(tag);
            datalogger = (tag as TagBleBase300)?.datalogger;
            calibration = (tag as TagBleBase300)?.calibration;
        }
    }
}

namespace ElaTagClassLibrary.ElaTags.Bluetooth.Configuration
{
    /// <summary>First record of a two-record BLE tag: {"techno":"BLE","FirmwareVersion":"0.0.9"}.</summary>
    public class TagBleConfig : TagModel
    {
        public string techno;
        public string FirmwareVersion;
    }

    /// <summary>
    /// Second record of a two-record BLE tag, with short keys (an NFC record of at most 255 characters).
    /// Which keys a tag has depends on its firmware (mm = majorminor on 0.0.5; maj, min from 0.0.6; logen
    /// and acc on 0.0.9 sensor tags). "adv" is whole milliseconds before 0.0.9 and may have a fraction
    /// (steps of 0.625 ms) from 0.0.9 on, hence advertising_interval / d_advertising_interval.
    /// </summary>
    public class TagBleValues : TagModel
    {
        [JsonProperty("name")]
        public string name;
        [JsonProperty("en")]
        public bool enable;
        [JsonIgnore]
        public int advertising_interval;
        [JsonIgnore]
        public double d_advertising_interval;
        [JsonProperty("pwr")]
        public int power;
        [JsonProperty("fmt")]
        public string format;
        [JsonProperty("log")]
        public int log_interval;
        [JsonProperty("logen")]
        public bool log_enable;
        [JsonProperty("acc")]
        public string acceleartionThreshold;
        [JsonProperty("uuid")]
        public string uuid;
        [JsonProperty("mm")]
        public string majorminor;
        [JsonProperty("maj")]
        public string major;
        [JsonProperty("min")]
        public string minor;
        [JsonProperty("nid")]
        public string nid;
        [JsonProperty("bid")]
        public string bid;

        /// <summary>Firmware version the record was read for (from its configuration record).</summary>
        [JsonIgnore]
        public string FirmwareVersion;

        [JsonIgnore]
        public bool FractionalInterval =>
            TagBleFactory.KEY_VERSION_0_9.Equals(FirmwareVersion) || TagBleFactory.KEY_VERSION_1_0_0.Equals(FirmwareVersion);

        [JsonProperty("adv")]
        private double AdvertisingInterval
        {
            get { return FractionalInterval ? d_advertising_interval : advertising_interval; }
            set
            {
                d_advertising_interval = value;
                advertising_interval = (int)Math.Round(value);
            }
        }
    }
}
