/*
 * Holds one report's identifying fields, its readings as a string-to-string dictionary, and a CRC
 * string, all as text. Data is not created here, so it stays null until assigned.
 */
using DeviceManagerMobileUi.Ela;
using System.Collections.Generic;

namespace DeviceManagerMobileUi.Model
{
    public  class FullReport
    {
      
        public string FirmVersion { get; set; }
        public string MacAddress { get; set; }
        public string Name { get; set; }
        public string  Unit { get; set; }
        public string  Date { get; set; } 
        public string Hour { get; set; }
        public string Gmt { get; set; }
        public Dictionary<string,string> Data { get; set; }
        public string Crc { get; set; }

        
    }
}
