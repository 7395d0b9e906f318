namespace RTSSV_Main_Control;

/// <summary>
/// Tilt in degrees on both axes, as read by an ITiltSensor.
/// </summary>
public class TiltValues
{
    public double X { get; set; }
    public double Y { get; set; }
}
