/*
 * Runs the configuration shell's entry assembly in a separate AppDomain and returns its exit code,
 * routing unhandled exceptions to a reporter created in that child domain.
 */
using System;
using System.Reflection;

namespace NationalInstruments.Web.ServerConfiguration.Launcher
{
    internal static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var shellAssembly = typeof(NationalInstruments.Web.ServerConfiguration.Program).Assembly;
            var childDomain = AppDomain.CreateDomain("Main Application");
            // A thrown object that isn't an Exception reaches the reporter as null.
            AppDomain.CurrentDomain.UnhandledException += (s, e) =>
            {
                ((UnhandledExceptionReporter)childDomain.CreateInstanceAndUnwrap(shellAssembly.FullName, typeof(UnhandledExceptionReporter).FullName)).ReportUnhandledException(e.ExceptionObject as Exception);
            };
            // Blocks until the shell's entry point returns.
            return childDomain.ExecuteAssemblyByName(shellAssembly.FullName, args);
        }
    }
}
