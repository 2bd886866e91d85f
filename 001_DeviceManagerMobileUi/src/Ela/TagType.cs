namespace DeviceManagerMobileUi.Ela
{
    /// <summary>
    /// Sensor of a BLE tag, as its advertising tells: temperature, humidity and temperature,
    /// magnet or movement, angles, or identification only.
    /// </summary>
    public enum TagType
    {
        T,
        RHT,
        MAG_MOV,
        ANG,
        ID
    }
}
