/*
 * Holds one reading of the aux board as float properties; the enable, running and door switch
 * flags are floats too, like the voltages and temperature.
 */
namespace RTSSV_Main_Control;

/// <summary>
/// The aux board's status, as read by AuxBoard.ReadStatus ("ds 1").
/// </summary>
public class AuxStatus
{
    /// <summary>
    /// Typed float, not bool, so no conversion to true or false happens in this class.
    /// </summary>
    public float SuperCapInEnabled { get; set; }
    public float SuperCapOutEnabled { get; set; }
    public float SBCPowerEnabled { get; set; }
    public float LEDPowerEnabled { get; set; }
    public float FlushPumpPowerEnabled { get; set; }
    public float DoorPumpPowerEnabled { get; set; }
    public float FanPowerEnabled { get; set; }
    public float IsSCBRunning { get; set; }
    public float EndcapVoltage { get; set; }
    public float SuperCapVoltage { get; set; }
    public float Temperature { get; set; }
    public float WakeInSeconds { get; set; }
    public float DoorOpenSwitch { get; set; }
    public float DoorClosedSwitch { get; set; }
}
