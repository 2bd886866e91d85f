// Stand-in for the maker's tag library (ElaTagClassLibrary, not served here): the LoRa tag record.
// The JSON shape is documented at the top of Tags/TagFactory.cs.
using System.Collections.Generic;
using ElaTagClassLibrary.ElaTags.Common;
using ElaTagClassLibrary.ElaTags.Common.Json;

namespace ElaTagClassLibrary.ElaTags.Lora.Configuration
{
    public class TagLora : TagModel
    {
        public string techno;
        public string version;
        public LoRaProperties properties;

        public class LoRaProperties
        {
            public JsonField Name;
            public JsonField EN;
            public JsonField tagPower;
            public JsonField LoRaClass;
            public JsonField tagDRMode;
            public JsonField tagLoRaAck;
            public JsonField LoRaDEVEUI;
            public JsonField LoRaAppEUI;
            public JsonField LoRaAppKEY;
            public JsonField NbSensors;
            public SensorsProperties Sensors;
            public JsonField StandardPeriod;
            public JsonField MotionPeriod;
            public JsonField AccThresh;
        }

        /// <summary>
        /// items: every sensor the tag offers; Sensor1..Sensor7: the sensors sent, in order, a slot
        /// without sensor having a null value.
        /// </summary>
        public class SensorsProperties
        {
            public List<object> items;
            public JsonField Sensor1;
            public JsonField Sensor2;
            public JsonField Sensor3;
            public JsonField Sensor4;
            public JsonField Sensor5;
            public JsonField Sensor6;
            public JsonField Sensor7;
        }
    }
}
