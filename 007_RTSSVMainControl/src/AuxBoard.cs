/*
 * Drives an auxiliary board over a text serial console. Each request waits for the board's command
 * prompt, writes a command, discards the echoed line and collects reply lines until the prompt
 * shows again. Switch setters and getters go through ExecuteDigitalCommand, which checks only the
 * first reply line, while the supercap, door and status queries parse several lines themselves.
 * SendCommand and WakeIn hold a lock on the SerialPort object for the whole exchange, so their
 * calls from different threads do not interleave. RedirectSerialPort instead bridges the port to
 * Globals.OutputPort as raw text until an ESC character arrives.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows;

namespace RTSSV_Main_Control;

public class AuxBoard
{
    public SerialPort serialPort;
    /// <summary>
    /// Appended to every command written. ReadLine still waits for the port's NewLine, which is
    /// left at the SerialPort default of a line feed, so replies must end with one.
    /// </summary>
    private string lineEnding = "\r";
    /// <summary>
    /// Marks the end of a reply; the line holding it is not added to the response.
    /// </summary>
    private string commandPrompt = "RTSSV-Aux:>";
    /// <summary>
    /// GetPrompt gives up after this many non-prompt lines and returns true only when fewer were
    /// read before the prompt.
    /// </summary>
    private int searchForPromptMaxLines = 4;
    /// <summary>
    /// Set while RedirectSerialPort is bridging the ports, and cleared once an ESC character is
    /// seen.
    /// </summary>
    public bool serialPortRedirected = false;

    /// <summary>
    /// If creating or opening the port throws, the error is only reported and the instance is still
    /// built, leaving the port closed or unset. The 500 ms read timeout bounds every ReadLine
    /// below.
    /// </summary>
    public AuxBoard(string comPort, int baud)
    {
        try
        {
            serialPort = new SerialPort(comPort, baud);
            serialPort.ReadTimeout = 500;
            serialPort.Open();
        }
        catch
        {
            Globals.WriteStatus("Aux board serial com port not found");
        }
    }

    public bool SetSuperCapState(bool In, bool Out)
    {
        // Both flags go out as one two-digit argument with no space between them. For example,
        // In=true and Out=false sends "supercap 10". Success needs the first reply line to echo
        // the in digit and the second line the out digit.
        string supercapCmd = "supercap";
        string inCmd = (In ? "1" : "0");
        supercapCmd += " " + inCmd;
        string outCmd = (Out ? "1" : "0");
        supercapCmd += outCmd;
        List<string> response = SendCommand(supercapCmd);
        // Fewer than two lines counts as failure. This includes the empty list SendCommand returns
        // on a timeout or a missing prompt.
        if (response.Count > 1)
        {
            bool inGood = response[0].Trim().Equals(inCmd);
            bool outGood = response[1].Trim().Equals(outCmd);
            return (inGood && outGood);
        }
        else
        {
            Globals.WriteStatus("Error Reading/Writing 'supercap' Command");
            return false;
        }
    }

    public bool SetSBCPower(bool enabled)
    {
        return ExecuteDigitalCommand("advpower", enabled);
    }

    public bool GetSBCPower()
    {
        return ExecuteDigitalCommand("advpower");
    }

    public bool SetLEDPower(bool enabled)
    {
        return ExecuteDigitalCommand("led", enabled);
    }
    public bool GetLEDPower()
    {
        return ExecuteDigitalCommand("led");
    }

    public bool SetFlushPumpPower(bool enabled)
    {
        return ExecuteDigitalCommand("flushpump", enabled);
    }

    public bool SetDoorPumpPower(bool enabled)
    {
        return ExecuteDigitalCommand("doorpump", enabled);
    }

    public bool GetFlushPumpPower()
    {
        return ExecuteDigitalCommand("flushpump");
    }

    public bool GetDoorPumpPower()
    {
        return ExecuteDigitalCommand("doorpump");
    }

    /// <summary>
    /// The first reply line carries the open-switch state and the second the closed-switch state;
    /// with DoorLogicInverted set, both are flipped before deciding. For example, "1","0" gives
    /// DOOR_OPEN, or DOOR_CLOSED when inverted. Equal switch states or a short reply give
    /// UNDEFINED.
    /// </summary>
    public DoorState GetDoorState()
    {    
        List<string> response = SendCommand("door");
        if (response.Count > 1)
        {
            bool doorOpen = response[0].Trim().Equals("1");
            bool doorClosed = response[1].Trim().Equals("1");
            if(Properties.Settings.Default.DoorLogicInverted)
            {
                doorOpen = !doorOpen;
                doorClosed = !doorClosed;
            }
            if (doorOpen && !doorClosed)
            {
                return DoorState.DOOR_OPEN;
            }
            else if (doorClosed && !doorOpen)
            {
                return DoorState.DOOR_CLOSED;
            }
        }
        else
        {
            Globals.WriteStatus("Error Reading 'door' Command");
        }
        return DoorState.UNDEFINED;
    }

    public bool SetFanPower(bool enabled)
    {
        return ExecuteDigitalCommand("fan", enabled);
    }

    public bool GetFanPower()
    {
        return ExecuteDigitalCommand("fan");
    }

    /// <summary>
    /// With no value, the switch is queried and the result is true only when the first reply line
    /// is "1". With a value, " 1" or " 0" is appended, and success means the board echoes the same
    /// digit; for example, "fan 1" expects "1". An empty reply returns false either way, so a
    /// failed query reads the same as off.
    /// </summary>
    private bool ExecuteDigitalCommand(string command, bool? enabled = null)
    {
        string digitalCommand = command;
        string val = "";
      
        if (enabled != null)
        {
            val = (enabled.Value ? "1" : "0");
            digitalCommand += " " + val;
        }
        List<string> response = SendCommand(digitalCommand);
        if (response.Count > 0)
        {
            if (enabled != null)
            {
                string stateString = (enabled.Value ? "ON" : "OFF");
                Globals.WriteStatus("Setting " + command + " power " + stateString);
                return response[0].Trim().Equals(val);
            }
            else
            {
                return (response[0].Trim().Equals("1"));
            }
        }
        else
        {
            Globals.WriteStatus("Error Reading/Writing '" + command + "' Command");
            return false;
        }
    }
    /// <summary>
    /// Seconds are truncated to an integer, so 90.7 sends "sleep 90". Unlike in SendCommand, a
    /// ReadLine timeout here is not caught and reaches the caller.
    /// </summary>
    public bool WakeIn(double seconds)
    {
        lock (serialPort)
        {     
            if (!serialPort.IsOpen || !GetPrompt())
            {
                Globals.WriteStatus("Aux board command Prompt was not found.");
                return false;
            }

            serialPort.DiscardInBuffer();
            serialPort.Write(String.Format("sleep {0}{1}", (int)seconds, lineEnding));
            // Skips the echoed command line; the second line must carry the confirmation text.
            serialPort.ReadLine();
            string response = serialPort.ReadLine();
            return response.Contains("Sleep timer set");
        }
    }

    public AuxStatus ReadStatus()
    {
        AuxStatus status = new AuxStatus();
        // -1 stays when no VIN line arrives, marking the voltage as unreported. The other fields
        // keep their defaults when their lines are missing.
        status.EndcapVoltage = -1;
        List<string> response = SendCommand("ds 1");

        foreach (string line in response)
        {
            // Each line is expected as a name and a number separated by one space, such as "VCAP
            // 4.85". Lines without two fields or with an unparseable number are skipped, and
            // unknown names fall through the switch.
            string[] parsedLine = line.Split(' ');
            if (parsedLine.Length < 2)
            {
                continue;
            }

            float value;
            // Invariant culture parses a '.' decimal point the same way under any system locale.
            if (!float.TryParse(parsedLine[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                continue;
            }

            switch(parsedLine[0].Trim())
            {
                case "SCIN":
                    status.SuperCapInEnabled = value;
                    break;
                case "SCOUT":
                    status.SuperCapOutEnabled = value;
                    break;
                case "SBC":
                    status.SBCPowerEnabled = value;
                    break;
                case "LED":
                    status.LEDPowerEnabled = value;
                    break;
                case "FLUSHPUMP":
                    status.FlushPumpPowerEnabled = value;
                    break;
                case "DOORPUMP":
                    status.DoorPumpPowerEnabled = value;
                    break;
                case "FAN":
                    status.FanPowerEnabled = value;
                    break;
                case "SBCRUN":
                    status.IsSCBRunning = value;
                    break;
                case "VIN":
                    status.EndcapVoltage = value;
                    break;
                case "VCAP":
                    status.SuperCapVoltage = value;
                    break;
                case "CTEMP":
                    status.Temperature = value;
                    break;
                case "WAKEIN":
                    status.WakeInSeconds = value;
                    break;
                case "DOOROPEN":
                    if (Properties.Settings.Default.DoorLogicInverted)
                    {
                        // Flips a 0/1 switch reading so inverted wiring reports like normal
                        // wiring: 1 becomes 0 and 0 becomes 1.
                        value = 1 - value;
                    }
                    status.DoorOpenSwitch = value;
                    break;
                case "DOORCLOSED":
                    if (Properties.Settings.Default.DoorLogicInverted)
                    {
                        value = 1 - value;
                    }
                    status.DoorClosedSwitch = value;
                    break;
            }
        }

        return status;
    }

    /// <summary>
    /// Returns the reply lines between the echoed command and the next prompt, at most
    /// limitResponseLines of them. The list is empty when the port is closed, no prompt is found or
    /// a read times out.
    /// </summary>
    public List<string> SendCommand(string command, int limitResponseLines = int.MaxValue)
    {
        List<string> response = new List<string>();
        lock (serialPort)
        {
            if (!serialPort.IsOpen || !GetPrompt())
            {
                return response;
            }
            try
            {
                serialPort.DiscardInBuffer();
                // The command is followed by two line endings, and the next ReadLine drops the
                // board's echo of the command.
                serialPort.Write(command + lineEnding + lineEnding);
                serialPort.ReadLine();
                //Read lines until we see the prompt again   
                response = ReadStringsUntilToken(commandPrompt, limitResponseLines);

            }
            catch
            {
                Globals.WriteStatus("AUX BOARD NOT RESPONDING");
                return response;
            }
        }
        
        return response;
    }
    /// <summary>
    /// Called with the port lock already held by SendCommand and WakeIn. Two bare line endings make
    /// the board print its prompt. The 100 ms pause before and the 50 ms pause after let earlier
    /// output settle around the buffer clearing.
    /// </summary>
    public bool GetPrompt()
    {
        Thread.Sleep(100);
        serialPort.DiscardInBuffer();
        serialPort.Write(lineEnding + lineEnding);
        List<string> readResponse;
        try
        {
            //Prompt should appear after reading 2 empty lines 
            readResponse = ReadStringsUntilToken(commandPrompt, searchForPromptMaxLines);
        }
        catch (TimeoutException)
        {
            //if in sleep mode, our first transmitted char is missed, so try again to see if now awake
            try
            {
                // A second attempt covers a board waking from sleep, which loses the first
                // characters sent. A second failure returns false.
                serialPort.DiscardInBuffer();
                serialPort.Write(lineEnding + lineEnding);
                readResponse = ReadStringsUntilToken(commandPrompt, searchForPromptMaxLines);
            }
            catch
            {
                Globals.WriteStatus("Aux board command Prompt was not found.");
                return false;
            }
        }
        Thread.Sleep(50);
        // True only when the prompt appeared before four non-prompt lines were read; four stray
        // lines in a row give false.
        return (readResponse.Count < searchForPromptMaxLines);
    }
    /// <summary>
    /// Reads whole lines until one contains the token or maxLines lines have been collected; the
    /// token line itself is dropped. A read that gets no line within ReadTimeout throws
    /// TimeoutException, which the callers catch.
    /// </summary>
    private List<string> ReadStringsUntilToken(string token, int maxLines)
    {
        List<string> response = new List<string>();
        int lineIdx = 0;
        while (lineIdx < maxLines)
        {
            string line = serialPort.ReadLine();
            if (line.Contains(token))
            {
                break;
            }
            else
            {
                response.Add(line);
            }
            lineIdx++;
        }

        return response;
    }

    /// <summary>
    /// Hooks DataReceived on both ports so raw text flows both ways without the prompt handshake.
    /// The handlers run on the ports' event threads and take no lock.
    /// </summary>
    public void RedirectSerialPort()
    {
        serialPortRedirected = true;
        Globals.OutputPort.DataReceived += OnNewInput;
        serialPort.DataReceived += OnNewOutput;
    }

    private void OnNewOutput(object sender, SerialDataReceivedEventArgs e)
    {
        Globals.OutputPort.Write(serialPort.ReadExisting());
    }
    private void OnNewInput(object sender, SerialDataReceivedEventArgs e)
    {
        string input = Globals.OutputPort.ReadExisting();
        // An ESC character (code 27) unhooks both handlers; the chunk that holds it is still
        // written to the board.
        if (input.Contains((char)27))
        {
            Globals.OutputPort.DataReceived -= OnNewInput; ;
            serialPort.DataReceived -= OnNewOutput;
            serialPortRedirected = false;
        }
        serialPort.Write(input);
    }
}
