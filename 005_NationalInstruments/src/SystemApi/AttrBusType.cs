/*
 * Gives each device bus type a number, from 0 through 14.
 */
namespace NationalInstruments.SystemApi
{
    #region Enumerations

    /// <summary>
    /// Device bus types
    /// </summary>
    public enum AttrBusType
    {
        BuiltInSystem = 0,
        PciPxi = 1,
        Usb = 2,
        Gpib = 3,
        Vxi = 4,
        Serial = 5,
        TcpIp = 6,
        cRio = 7,
        Scxi = 8,
        cDaq = 9,
        SwitchBlock = 10,
        Scc = 0xB,
        FireWire = 12,
        /// <summary>
        /// FlexAdapter and Accessory share 13, so both names parse to the same value, and which
        /// name ToString gives for 13 is not fixed.
        /// </summary>
        [System.Obsolete("FlexAdapter has been renamed to Accessory")]
        FlexAdapter = 13,
        Accessory = 13,
        Can = 14,
    }
    #endregion
}
