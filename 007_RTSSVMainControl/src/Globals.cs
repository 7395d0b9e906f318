/*
 * Shares one serial port, opened on COM1 at 9600 baud when the class is first used, for both
 * status output and incoming commands. A status line gets a timestamp and then goes to the main
 * window's text box, a daily log file and the port. Input is read in one of two ways. Polling
 * loops spin until data arrives. Once listening is on, the port's data event appends text to a
 * buffer that is parsed at the first carriage return into start, stop, reset or reboot actions.
 * Window work runs synchronously on the application's dispatcher.
 */
using System;
using System.Linq;
using System.Windows;
using System.IO;
using System.IO.Ports;
using System.Runtime.CompilerServices;

namespace RTSSV_Main_Control
{
    public static class Globals
    {

        /// <summary>
        /// Stays null if construction throws, and stays closed if Open throws, because the catch
        /// keeps whatever was already assigned.
        /// </summary>
        public static SerialPort OutputPort;
        /// <summary>
        /// Holds event-received text until a carriage return arrives; it is cleared when listening
        /// starts and after each parsed command.
        /// </summary>
        private static string inputBuffer;

        static Globals()
        {
            inputBuffer = "";
            // try to connect to serialport for logging and output
            try
            {
                OutputPort = new SerialPort("COM1", 9600);
                OutputPort.Open();
            }
            catch { }
        }

        public static void WriteStatus( string status )
        {
            // Every target gets the identical line: a local 24-hour timestamp, the status and a
            // trailing newline.
            string statusUpdate = System.DateTime.Now.ToString( "yyyy/MM/dd HH:mm:ss" ) + ": " + status + "\n";

            // Display the message
            Write2Screen( statusUpdate );

            // Log it
            Write2LogFile( statusUpdate );

            Write2SerialPort( statusUpdate );

        }

        public static void Write2Screen( string text)
        {
            // Only the assembly-load failure is caught; other exceptions from the window update
            // still reach the caller.
            try { Write2MainWindow( text ); } catch (FileNotFoundException) { }
        }

        // Kept apart so that a runtime without PresentationFramework only fails this call.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Write2MainWindow( string text )
        {
            // Null when no WPF application is running, in which case nothing is displayed.
            if( System.Windows.Application.Current != null )
            {
                // Invoke blocks the caller until the UI thread has inserted the text, which lets
                // serial-event threads use this method.
                System.Windows.Application.Current.Dispatcher.Invoke((Action)(()=> {
                    // Get a handle to the main window, and then add the status  text to the top of the TextBox
                    RTSSV_Main_Control.MainWindow mw = (MainWindow)System.Windows.Application.Current.MainWindow;
                    if( mw != null )
                    {
                        // A zero-length selection at position 0 makes the SelectedText assignment
                        // insert rather than replace, so the newest status appears at the top.
                        mw.StatusUpdateText.SelectionStart = 0;
                        mw.StatusUpdateText.SelectionLength = 0;
                        mw.StatusUpdateText.SelectedText = text;
                    }
                }));
            }
        }

        /// <summary>
        /// Applies the same load-failure guard as Write2Screen to arbitrary window actions.
        /// </summary>
        private static void InvokeOnMainWindow( Action action )
        {
            try { DispatcherInvoke( action ); } catch (FileNotFoundException) { }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DispatcherInvoke( Action action )
        {
            Application.Current.Dispatcher.Invoke( action );
        }

        public static void Write2LogFile( string text )
        {
            // Log the message
            string logFilePath = System.IO.Path.Combine( Properties.Settings.Default.LogFileDirectory, "RTSSV_STATUS_LOG_" + System.DateTime.Now.ToString( "yyyyMMdd" ) + ".txt" );

            // A missing directory or a locked file silently drops the line.
            try
            {
                using( StreamWriter sw = File.AppendText( logFilePath ) )
                    sw.Write( text );
            }
            catch { }
        }

        public static void Write2SerialPort( string text )
        {
            try
            {
                // A null or closed port ends up in the catch below, so output continues without
                // the port.
                OutputPort.Write( text );
            }
            catch { }
        }

        /// <summary>
        /// Busy-waits, echoing each received chunk back out. It returns the whole accumulation once
        /// a chunk contains a carriage return, including the return and anything after it in that
        /// chunk. Without a carriage return it never returns.
        /// </summary>
        public static string GetSerialStringInput()
        {
            string response = "";
            
            while(true)
            {   if( OutputPort.BytesToRead > 0)
                {
                    string inString = OutputPort.ReadExisting();
                    Write2SerialPort(inString);
                    response += inString;
                    if(inString.Contains('\r'))
                    {                 
                        break;
                    }
                }
                
            }
            return response;
        }

        public static int WaitForChar()
        {
            // Drops anything already received, so only a character sent after this call counts.
            // ReadChar gives that character as an int.
            OutputPort.DiscardInBuffer();
            while(true)
            {
                if( OutputPort.BytesToRead > 0)
                {
                    return OutputPort.ReadChar();
                }
            }
        }

        public static void SendOSCommand( string cmd, bool keepWindow )
        {
            // Hand the command to CMD, keeping its window open if requested
            string keepWindowArg = keepWindow ? "/K" : "/C";
            // Send off the OS command
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
            startInfo.FileName = "CMD.exe";
            // /K leaves the command window open after the command finishes, while /C closes it.
            startInfo.Arguments = keepWindowArg + " " + cmd;
            startInfo.Verb = "runas";
            // Starts the process with elevation requested and returns without waiting for it.
            System.Diagnostics.Process.Start( startInfo );
        }

        
        public static void ListenForSerialPortCommands( bool serialPortCommandsOn )
        {
            if (serialPortCommandsOn) 
            {
                inputBuffer = "";
                // Removal with a new delegate works because delegates compare equal by target and
                // method.
                OutputPort.DataReceived += new SerialDataReceivedEventHandler( OutputPort_DataReceived );
            }
            else 
            {
                OutputPort.DataReceived -= new SerialDataReceivedEventHandler( OutputPort_DataReceived );
            }
        }

        /// <summary>
        /// Raised on a port worker thread, so window actions below go through the dispatcher.
        /// </summary>
        private static void OutputPort_DataReceived( object sender, SerialDataReceivedEventArgs e ) 
        {
            inputBuffer += OutputPort.ReadExisting();
            ParseInputBuffer();
        }

        private static void ParseInputBuffer()
        {
            int crIndex = inputBuffer.IndexOf( '\r' );
            if (crIndex < 0)
            {
                return;
            }
            else
            {
                // Only text before the first carriage return counts, and lowercasing makes the
                // keyword match case-insensitive.
                string command = inputBuffer.Substring( 0, crIndex ).ToLower();
                // Anything received after the carriage return is discarded along with the command.
                inputBuffer = "";
                // Matching is by substring and in this order, so for example "restart" is taken as
                // a start command.
                if (command.Contains( "start" ))
                {
                    string[] commands = command.Split( new char[] { ' ' } );
                    // If no number of experiments is given use empty string
                    string numExpsToComplete_str = string.Empty;
                    // "start 5" splits into ["start","5"] and gives "5". A bare "start", "start
                    // x", or "start  5" with two spaces (empty second element) all leave the count
                    // empty.
                    if( commands.Count() > 1 && int.TryParse( commands[1], out int numExpsToComplete ) )
                    {
                        numExpsToComplete_str = numExpsToComplete.ToString( "d" );
                        RTSSV_Main_Control.Globals.WriteStatus( "START " + numExpsToComplete_str + " Command Recived From Serial Port" );
                    }
                    else
                    {
                        RTSSV_Main_Control.Globals.WriteStatus( "START Command Recived From Serial Port" );
                    }
                    // Start running experiments
                    InvokeOnMainWindow(()=> {
                        RTSSV_Main_Control.MainWindow mw = (MainWindow)Application.Current.MainWindow;
                        // The conducted count restarts at zero for the new run.
                        RTSSV_Main_Control.Properties.Settings.Default.NumExperiementsConducted = 0;

                        // Replace the previous number of exps to complete
                        RTSSV_Main_Control.Properties.Settings.Default.StopProgramAfterExperiments = numExpsToComplete_str;
                        mw.StopProgramAfterExperiments = numExpsToComplete_str;
                        
                        // Time to start
                        mw.StartDateTime = System.DateTime.Now;
                        // The next experiment is due immediately, and Save persists these
                        // settings.
                        RTSSV_Main_Control.Properties.Settings.Default.DateOfNextExperiment = System.DateTime.Now;
                        RTSSV_Main_Control.Properties.Settings.Default.Save();
                        // The button handler toggles, so it is called only when paused. The stop
                        // branch does the mirror check.
                        if( mw.ProgramPaused )
                            mw.StartStopProgramButton_Click( null, null );
                    });
                }
                else if (command.Contains( "stop" ))
                {
                    RTSSV_Main_Control.Globals.WriteStatus( "STOP Command Recived From Serial Port" );
                    // Stop running experiments
                    InvokeOnMainWindow(()=> {
                        RTSSV_Main_Control.MainWindow mw = (MainWindow)Application.Current.MainWindow;
                        // A stop sent while already paused only logs the command.
                        if( !mw.ProgramPaused )
                            mw.StartStopProgramButton_Click( null, null );
                    });
                }
                else if (command.Contains( "reset" ))
                {
                    RTSSV_Main_Control.Globals.WriteStatus( "RESET Command Recived From Serial Port" );
                    // Reset the instrumentation
                    InvokeOnMainWindow(() => {
                        RTSSV_Main_Control.MainWindow mw = (MainWindow)Application.Current.MainWindow;
                        mw.HardReset();
                    });
                }
                else if (command.Contains( "reboot" ))
                {
                    RTSSV_Main_Control.Globals.WriteStatus( "REBOOT Command Recived From Serial Port" );
                    // Handoff to the OS to reboot the computer
                    System.Diagnostics.Process.Start("shutdown", "/r /f /t 2");
                }
                else
                {
                    // The text is echoed lowercased, without the carriage return.
                    RTSSV_Main_Control.Globals.WriteStatus( "Unknown Command: " + command );
                }
            }
        }
     }
}
