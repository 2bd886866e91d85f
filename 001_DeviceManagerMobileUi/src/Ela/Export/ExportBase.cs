/*
 * Exporters leave their finished output in DataText, which ExportFactory reads.
 */
namespace DeviceManagerMobileUi.Ela.Export
{
    public class ExportBase
    {
        internal string DataText;
    }
}
