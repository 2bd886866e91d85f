// Stand-in for the maker's tag library (ElaTagClassLibrary, not served here): the Quuppa tag record.
// The JSON shape is documented at the top of Tags/TagFactory.cs.
using ElaTagClassLibrary.ElaTags.Common;
using ElaTagClassLibrary.ElaTags.Common.Json;

namespace ElaTagClassLibrary.ElaTags.Quuppa.Configuration
{
    public class TagQp : TagModel
    {
        public string techno;
        public string version;
        public Properties properties;

        public class Properties
        {
            public JsonField Name;
            public JsonField EN;
            public JsonField MacAddr;
            public JsonField AccEN;
            public JsonField AccThresh;
            public JsonField StorageLS;
            public JsonField MovLat;
        }
    }
}
