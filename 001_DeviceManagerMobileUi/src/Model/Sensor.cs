/*
 * Pairs a sensor type name with a checked flag.
 */
namespace DeviceManagerMobileUi.Model
{
    public class Sensor
    {
        public string SensorType { get; set; }
        public bool ValueCheck { get; set; }
    }
}
