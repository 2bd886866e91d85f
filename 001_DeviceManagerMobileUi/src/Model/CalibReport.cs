/*
 * Groups a calibration date and a measure count with target and measured value lists, which both
 * start empty.
 */
using System.Collections.Generic;

namespace DeviceManagerMobileUi.Model
{
    public class CalibReport
    {
        public string CalibDate { get; set; }
        public int    NbMeasure { get; set; }
        public List<string> TargetVal { get; set; } = new List<string>();
        public List<string> MeasVal { get; set; } = new List<string>();
        
    }
}
