/*
 * Pairs a header text with a firmware version string.
 */
namespace DeviceManagerMobileUi.Model
{
    public class FirmParam
    {
        public string Header { get; set; }
        public string FirmVersion { get; set; }
    }
}
