// Stand-in for the maker's tag library (ElaTagClassLibrary, not served here): base of every tag record model.
using ElaTagClassLibrary.Commons;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ElaTagClassLibrary.ElaTags.Common
{
    /// <summary>
    /// A record of a tag's NFC memory, read with Newtonsoft.Json. It remembers the JSON it was read from,
    /// so that toJson gives that same text back while nothing was changed (see JsonPatch).
    /// </summary>
    public abstract class TagModel
    {
        [JsonIgnore]
        private JObject source;

        public static T Read<T>(string json) where T : TagModel
        {
            JObject record = JsonPatch.Parse(json);
            T tag = record.ToObject<T>(JsonPatch.Serializer);
            tag.source = record;
            return tag;
        }

        public static T Read<T>(JObject record) where T : TagModel
        {
            T tag = record.ToObject<T>(JsonPatch.Serializer);
            tag.source = record;
            return tag;
        }

        public virtual string toJson()
        {
            return JsonPatch.Write(this, source);
        }
    }
}
