namespace RTSSV_Main_Control;

/// <summary>
/// A tilt sensor on a serial port.
/// </summary>
public interface ITiltSensor
{
    bool Connect(string port);
    TiltValues GetTilt();
}
