using System;

namespace NationalInstruments.Web.ServerConfiguration
{
    /// <summary>
    /// Created by the launcher inside the program's application domain when an exception escapes
    /// the program: writes the exception to the standard error stream.
    /// </summary>
    public class UnhandledExceptionReporter : MarshalByRefObject
    {
        public void ReportUnhandledException(Exception ex)
        {
            Console.Error.WriteLine(ex?.ToString() ?? "Unhandled exception: (null)");
        }
    }
}
