// Stand-in for the maker's tag library (ElaTagClassLibrary, not served here): JSON reading and writing
// shared by every tag model. A record read from a tag is written back over its own text: the tag's keys
// keep their order and their JSON types, keys the models do not know are kept, a key whose value was
// cleared is left out, and new keys are added only when they carry a value.
using System;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ElaTagClassLibrary.Commons
{
    public static class JsonPatch
    {
        /// <summary>Serializer of the models: nulls are kept so that a cleared value reaches the record.</summary>
        public static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Include,
            FloatParseHandling = FloatParseHandling.Double,
            Culture = CultureInfo.InvariantCulture
        });

        public static JObject Parse(string json)
        {
            using (var reader = new JsonTextReader(new System.IO.StringReader(json.Trim())) { FloatParseHandling = FloatParseHandling.Double, DateParseHandling = DateParseHandling.None })
            {
                return JObject.Load(reader);
            }
        }

        /// <summary>Compact JSON of a model, laid over the record it was read from (null when it is new).</summary>
        public static string Write(object model, JObject source)
        {
            JToken current = Normalize(JToken.FromObject(model, Serializer));
            JToken result = source == null ? StripNulls(current) : Patch(source, current);
            return result.ToString(Formatting.None);
        }

        private static JToken Patch(JToken source, JToken current)
        {
            if (source is JObject src && current is JObject cur)
            {
                var result = new JObject();
                foreach (JProperty p in src.Properties())
                {
                    JToken now = cur[p.Name];
                    if (!cur.ContainsKey(p.Name))
                    {
                        result.Add(p.Name, p.Value.DeepClone());
                    }
                    else if (now.Type != JTokenType.Null || p.Value.Type == JTokenType.Null)
                    {
                        result.Add(p.Name, Patch(p.Value, now));
                    }
                }
                foreach (JProperty p in cur.Properties().Where(p => !src.ContainsKey(p.Name) && HasValue(p.Value)))
                {
                    result.Add(p.Name, StripNulls(p.Value));
                }
                return result;
            }
            if (Same(source, current))
            {
                return source.DeepClone();
            }
            return KeepType(source, current);
        }

        /// <summary>Integral doubles become integers, so 1000.0 set from an entry is written 1000.</summary>
        private static JToken Normalize(JToken token)
        {
            if (token is JValue v && v.Type == JTokenType.Float)
            {
                double d = Convert.ToDouble(v.Value, CultureInfo.InvariantCulture);
                if (d == Math.Floor(d) && Math.Abs(d) < 9e15)
                {
                    return new JValue((long)d);
                }
                return v;
            }
            if (token is JContainer c)
            {
                foreach (JToken child in c.Children().ToList())
                {
                    JToken n = Normalize(child is JProperty jp ? jp.Value : child);
                    if (child is JProperty prop)
                    {
                        prop.Value = n;
                    }
                    else if (!ReferenceEquals(n, child))
                    {
                        child.Replace(n);
                    }
                }
            }
            return token;
        }

        private static JToken StripNulls(JToken token)
        {
            if (token is JObject o)
            {
                var result = new JObject();
                foreach (JProperty p in o.Properties().Where(p => p.Value.Type != JTokenType.Null))
                {
                    result.Add(p.Name, StripNulls(p.Value));
                }
                return result;
            }
            return token.DeepClone();
        }

        private static bool HasValue(JToken t)
        {
            switch (t.Type)
            {
                case JTokenType.Null: return false;
                case JTokenType.Integer:
                case JTokenType.Float: return Convert.ToDouble(((JValue)t).Value, CultureInfo.InvariantCulture) != 0;
                case JTokenType.Boolean: return (bool)t;
                case JTokenType.String: return ((string)t).Length > 0;
                case JTokenType.Object: return ((JObject)t).Properties().Any(p => HasValue(p.Value));
                default: return true;
            }
        }

        private static bool IsNumber(JToken t) => t.Type == JTokenType.Integer || t.Type == JTokenType.Float;

        private static bool Same(JToken a, JToken b)
        {
            if (IsNumber(a) && IsNumber(b))
            {
                return Convert.ToDouble(((JValue)a).Value, CultureInfo.InvariantCulture) == Convert.ToDouble(((JValue)b).Value, CultureInfo.InvariantCulture);
            }
            if (a is JArray x && b is JArray y)
            {
                return x.Count == y.Count && x.Zip(y, Same).All(s => s);
            }
            return JToken.DeepEquals(a, b);
        }

        /// <summary>The record decides the JSON type of a value: "12" stays a string, 12 stays a number.</summary>
        private static JToken KeepType(JToken source, JToken current)
        {
            if (IsNumber(source) && current.Type == JTokenType.String
                && double.TryParse((string)current, NumberStyles.Float, CultureInfo.InvariantCulture, out double d))
            {
                return d == Math.Floor(d) && source.Type == JTokenType.Integer ? new JValue((long)d) : new JValue(d);
            }
            if (source.Type == JTokenType.String && IsNumber(current))
            {
                return new JValue(Convert.ToString(((JValue)current).Value, CultureInfo.InvariantCulture));
            }
            if (source.Type == JTokenType.Boolean && current.Type == JTokenType.Integer)
            {
                return new JValue((long)current != 0);
            }
            if (source.Type == JTokenType.Integer && current.Type == JTokenType.Boolean)
            {
                return new JValue((bool)current ? 1L : 0L);
            }
            return StripNulls(current);
        }
    }
}
