/*
 * Reads a two-axis tilt sensor over a 9600-baud serial line by sending "x" or "y" and turning the
 * integer line it returns into degrees. Connect counts the sensor as present only when an X
 * reading parses.
 */
using System.IO.Ports;

namespace RTSSV_Main_Control;

public class FredericksTiltSensor : ITiltSensor
{
    public SerialPort serialPort;

    public bool Connect(string port)
    {
        try
        {
            serialPort = new SerialPort(port, 9600);
            serialPort.ReadTimeout = 500;
            serialPort.Open();

            // A NaN reading means no usable reply, so the port is closed again.
            double reading = ReadX();
            if (!double.IsNaN(reading))
            {
                return true;
            }
            else
            {
                serialPort.Close();
                return false;
            }
        }
        catch
        {
            if (serialPort != null && serialPort.IsOpen)
            {
                serialPort.Close();
            }

            return false;
        }
    }

    public TiltValues GetTilt()
    {
        return new TiltValues { X = ReadX(), Y = ReadY() };
    }

    public double ReadX()
    {
        serialPort.DiscardInBuffer();
        serialPort.Write("x");
        return ReadDegreeValue();
    }

    public double ReadY()
    {
        serialPort.DiscardInBuffer();
        serialPort.Write("y");
        return ReadDegreeValue();
    }

    /// <summary>
    /// A reply that is not an integer, or a read timeout after 500 ms, gives NaN. Worked values:
    /// 33052 gives (33052 − 32768) / 284 = 1.0, and 32768 gives 0.
    /// </summary>
    private double ReadDegreeValue()
    {
        double degree = double.NaN;
        try
        {
            string read = serialPort.ReadLine();
            if (int.TryParse(read, out int value))
            {
                degree = (value - 32768.0) / 284.0;
            }
            else
            {
                // return NaN
            }
        }
        catch
        {
        }

        return degree;
    }
}
