/*
 * Holds one row of a report table, all as text except Type, which defaults to TagType.ID.
 * DataloggerFactory.generateTable fills only Day, Time and Value1 to Value3, and leaves the other
 * fields null.
 */
using DeviceManagerMobileUi.Ela;
using DeviceManagerMobileUi.MarkupExtension;
using System;

namespace DeviceManagerMobileUi.Model
{
    public class TableReport
    {
        public string Date { get; set; }
        public string Hour { get; set; }
        public string Gmt { get; set; }
        public string Value { get; set; }

        public string Day { get; set; }
        public string Time { get; set; }
        public string Value1 { get; set; }
        public string Value2 { get; set; }
        public string Value3 { get; set; }
        public string Rssi { get; set; }
        public string Batt { get; set; }
        
        public TagType Type { get; set; } = TagType.ID;
    }
}
