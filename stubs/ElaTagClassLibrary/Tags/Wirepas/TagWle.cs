// Stand-in for the maker's tag library (ElaTagClassLibrary, not served here): the Wirepas tag records
// (configuration + values records of firmware 0.0.6 and 1.0.0 to 1.0.3; single "2.0" record of firmware
// 1.1.0). The JSON shapes are documented at the top of Tags/TagFactory.cs.
using ElaTagClassLibrary.ElaTags.Common;
using ElaTagClassLibrary.ElaTags.Common.Json;
using ElaTagClassLibrary.ElaTags.Wirepas.Configuration;
using ElaTagClassLibrary.ElaTags.Wirepas.Configuration.V110;
using Newtonsoft.Json;

namespace ElaTagClassLibrary.ElaTags.Wirepas.Configuration
{
    /// <summary>
    /// First record of a two-record Wirepas tag: {"techno":"WIREPAS","FirmwareVersion":"1.0.1"}, padded with
    /// spaces to whole NFC pages of 4 bytes (the app writes the values' record header on the page after it).
    /// </summary>
    public class TagWleConfig : TagModel
    {
        public string techno;
        public string FirmwareVersion;

        public override string toJson()
        {
            string json = base.toJson();
            return json.PadRight((json.Length + 3) / 4 * 4);
        }
    }

    /// <summary>
    /// Second record of a two-record Wirepas tag, with short keys (an NFC record of at most 255 characters).
    /// Firmware 1.0.0 to 1.0.3 use the v100_ members (1.0.1 and later add format, enableRtls and
    /// v101_class instead of v100_class); firmware 0.0.6 uses the plain members (name, network_id, ...,
    /// bleAdv, advRec, power). en, acc and mode are in both.
    /// </summary>
    public class TagWleValues : TagModel
    {
        [JsonProperty("en")]
        public bool enable;
        [JsonProperty("acc")]
        public string accThres;
        [JsonProperty("mode")]
        public int mode;
        [JsonProperty("fmt")]
        public string format;
        [JsonProperty("rtls")]
        public bool enableRtls;
        // firmware 1.0.x
        [JsonProperty("pmin")]
        public int v100_pmin;
        [JsonProperty("pmax")]
        public int v100_pmax;
        [JsonProperty("thr")]
        public string v100_threshold;
        [JsonProperty("id")]
        public string v100_id;
        [JsonProperty("net")]
        public string v100_add;
        [JsonProperty("chan")]
        public string v100_chan;
        [JsonProperty("class")]
        public int v100_class;
        [JsonProperty("cls")]
        public string v101_class;
        [JsonProperty("role")]
        public string v100_role;
        [JsonProperty("ble")]
        public int v100_ble_enabe;
        [JsonProperty("bname")]
        public string v100_ble_name;
        [JsonProperty("brec")]
        public int v100_ble_adverting_interval;
        [JsonProperty("bpwr")]
        public int v100_ble_power;
        // firmware 0.0.6
        [JsonProperty("per")]
        public int period;
        [JsonProperty("name")]
        public string name;
        [JsonProperty("netid")]
        public string network_id;
        [JsonProperty("netch")]
        public string network_channel;
        [JsonProperty("nrole")]
        public string node_role;
        [JsonProperty("nflag")]
        public string node_role_flag;
        [JsonProperty("badv")]
        public bool bleAdv;
        [JsonProperty("bnm")]
        public string bleName;
        [JsonProperty("adv")]
        public int advRec;
        [JsonProperty("pwr")]
        public int power;

        /// <summary>Firmware version the record was read for (from its configuration record).</summary>
        [JsonIgnore]
        public string FirmwareVersion;
    }
}

namespace ElaTagClassLibrary.ElaTags.Wirepas.Configuration.V110
{
    /// <summary>Wirepas single record, layout "2.0" (firmware 1.1.0).</summary>
    public class TagWle : TagModel
    {
        public string schema;
        public string techno;
        public string version;
        public Properties properties;

        public class Properties
        {
            public JsonField EN;
            public JsonField Id;
            public JsonField Add;
            public JsonField Chan;
            public JsonField Class;
            public JsonField Role;
            public JsonField Pmin;
            public JsonField Pmax;
            public JsonField Format;
            public JsonField Thres;
            public JsonField EB;
            public JsonField Name;
            public JsonField Rec;
            public JsonField Pwr;
        }
    }

    public class TagWleV110 : TagWle
    {
    }
}

namespace ElaTagClassLibrary.ElaTags.Wirepas
{
    public class TagWleFactory
    {
        /// <summary>Layout mark of the Wirepas single record.</summary>
        public const string SCHEMA_V110 = "2.0";

        private static TagWleFactory instance;

        public static TagWleFactory getInstance()
        {
            if (instance == null)
            {
                instance = new TagWleFactory();
            }
            return instance;
        }

        /// <summary>Reads a Wirepas "2.0" single record.</summary>
        public TagWleV110 getTag(string json)
        {
            TagWleV110 tag = TagModel.Read<TagWleV110>(json);
            if (!SCHEMA_V110.Equals(tag.schema))
            {
                throw new System.FormatException("Not a Wirepas " + SCHEMA_V110 + " record");
            }
            return tag;
        }

        public TagWleConfig getConfig(string json)
        {
            return TagModel.Read<TagWleConfig>(json);
        }

        /// <summary>Reads the values record of the given firmware version.</summary>
        public TagWleValues getvalues(string firmwareVersion, string json)
        {
            var values = TagModel.Read<TagWleValues>(json);
            values.FirmwareVersion = firmwareVersion;
            return values;
        }
    }
}
