/*
 * Pairs a target value with its measured value, both kept as text.
 */
namespace DeviceManagerMobileUi.Model
{
    public class CalibTargetMeasure
    {
        public string Target { get; set; }
        public string Measured { get; set; }
      
    }
}
