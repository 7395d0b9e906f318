using System;
using System.Threading.Tasks;
using System.Windows;

namespace RTSSV_Main_Control;

/// <summary>
/// The main window: status output, the start/stop toggle and the instruments on their serial ports.
/// </summary>
public partial class MainWindow : Window
{
    // The board names no rate; 9600 is the rate of the other text consoles.
    private const int AuxBoardBaud = 9600;

    private AuxBoard auxBoard;
    private ITiltSensor tiltSensor;

    public bool ProgramPaused { get; private set; } = true;
    public string StopProgramAfterExperiments { get; set; }
    public DateTime StartDateTime { get; set; }

    public MainWindow()
    {
        InitializeComponent();
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        Task.Run(() =>
        {
            Globals.WriteStatus("RTSSV Main Control started");
            OpenInstruments();
            Globals.ListenForSerialPortCommands(true);
        });
    }

    private void Window_Closed(object sender, EventArgs e)
    {
        Globals.ListenForSerialPortCommands(false);
    }

    /// <summary>
    /// Called from Globals with (null, null): the arguments are not used.
    /// </summary>
    public void StartStopProgramButton_Click(object sender, RoutedEventArgs e)
    {
        ProgramPaused = !ProgramPaused;
        StartStopProgramButton.Content = ProgramPaused ? "Start" : "Stop";
        Globals.WriteStatus(ProgramPaused ? "Program stopped" : "Program started");
    }

    /// <summary>
    /// Resets the instrumentation: closes the board and sensor ports and opens them again.
    /// </summary>
    public void HardReset()
    {
        Task.Run(() =>
        {
            auxBoard?.serialPort?.Close();
            (tiltSensor as FredericksTiltSensor)?.serialPort?.Close();
            (tiltSensor as TETiltSensor)?.serialPort?.Close();
            OpenInstruments();
            Globals.WriteStatus("Instrumentation reset");
        });
    }

    private void OpenInstruments()
    {
        var settings = Properties.Settings.Default;
        auxBoard = new AuxBoard(settings.AuxBoardPort, AuxBoardBaud);
        tiltSensor = null;
        foreach (ITiltSensor sensor in new ITiltSensor[] { new FredericksTiltSensor(), new TETiltSensor() })
        {
            if (sensor.Connect(settings.TiltSensorPort))
            {
                tiltSensor = sensor;
                break;
            }
            (sensor as TETiltSensor)?.serialPort?.Close();
        }
        Globals.WriteStatus(tiltSensor == null ? "Tilt sensor not found" : "Tilt sensor found: " + tiltSensor.GetType().Name);
    }
}
