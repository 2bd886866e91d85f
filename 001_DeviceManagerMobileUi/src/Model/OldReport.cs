/*
 * Holds a sensor type and its readings keyed by string. Data stays null until assigned.
 */
using System.Collections.Generic;

namespace DeviceManagerMobileUi.Model
{
    public class OldReport
    {
        public string SensorType { get; set; }
        public Dictionary<string, string> Data { get; set; }
    }
}
