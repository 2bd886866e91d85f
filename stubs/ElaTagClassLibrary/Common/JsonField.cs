// Stand-in for the maker's tag library (ElaTagClassLibrary, not served here): one parameter of a tag record.
using System.Collections.Generic;

namespace ElaTagClassLibrary.ElaTags.Common.Json
{
    /// <summary>
    /// A parameter as stored in a record's "properties": {"value": 1, "items": [0, 1]}. value is the
    /// current setting (number, text or null), items the choices of a picker, init the value set when
    /// the parameter was filled in by the app (LoRa sensors). A value is never cleared by the app: setting
    /// null (a picker row with nothing selected) keeps the value the tag had.
    /// </summary>
    public class JsonField
    {
        private object current;

        public object value
        {
            get { return current; }
            set
            {
                if (value != null)
                {
                    current = value;
                }
            }
        }

        public object init;
        public List<object> items;
    }
}
