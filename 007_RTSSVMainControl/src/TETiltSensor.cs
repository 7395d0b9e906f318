/*
 * Talks to a tilt sensor over a 57600-baud binary protocol of fixed ten-byte frames: each axis
 * read writes a ten-byte request and reads a ten-byte reply that holds the angle. Connect closes
 * any earlier port, exchanges a test frame and then requires a valid X reading.
 */
using System;
using System.IO.Ports;

namespace RTSSV_Main_Control;

public class TETiltSensor : ITiltSensor
{
    private static readonly byte[] TestCmd = { 0x01, 0x40, 0x00, 0x10, 0x00, 0x00, 0x00, 0x00, 0x00, 0xAF };
    private static readonly byte[] TestResponse = { 0x01, 0x43, 0x00, 0x10, 0x00, 0x9A, 0x01, 0x2A, 0x23, 0xC4 };

    private static readonly byte[] X_TiltCmd = { 0x01, 0x40, 0x10, 0x60, 0x00, 0x00, 0x00, 0x00, 0x00, 0x4F };
    private static readonly byte[] Y_TiltCmd = { 0x01, 0x40, 0x20, 0x60, 0x00, 0x00, 0x00, 0x00, 0x00, 0x3F };

    public SerialPort serialPort;

    public bool Connect(string port)
    {
        try
        {
            serialPort?.Close();
            serialPort = new SerialPort(port, 57600);
            serialPort.ReadTimeout = 500;
            serialPort.Open();

            serialPort.Write(TestCmd, 0, 10);

            byte[] response = new byte[10];
            int bytesRead = 0;
            // SerialPort.Read can return fewer bytes than asked for, so the loop reads until all
            // ten reply bytes are in. A timeout throws, and Connect then returns false.
            while (bytesRead < 10)
            {
                bytesRead += serialPort.Read(response, bytesRead, 10 - bytesRead);
            }

            double reading = ReadX();
            return !double.IsNaN(reading);
        }
        catch
        {
            serialPort?.Close();
            return false;
        }
    }

    public TiltValues GetTilt()
    {
        return new TiltValues { X = ReadX(), Y = ReadY() };
    }

    public double ReadX()
    {
        serialPort.Write(X_TiltCmd, 0, 10);
        return ReadDegreeValue();
    }
    public double ReadY()
    {
        serialPort.Write(Y_TiltCmd, 0, 10);
        return ReadDegreeValue();
    }


    private double ReadDegreeValue()
    {
        byte[] response = new byte[10];
        double degree = double.NaN;
        try
        {
            int bytesRead = 0;
            while (bytesRead < 10)
            {
                bytesRead += serialPort.Read(response, bytesRead, 10 - bytesRead);
            }
            // Bytes 5 to 8 of the reply form a 32-bit integer in the machine's byte order, scaled
            // by 1/1000, so 1500 gives 1.5. A timeout leaves the result as NaN.
            degree = (BitConverter.ToInt32(response, 5) / 1000.0);
        }
        catch
        {
        }

        return degree;
    }
}
