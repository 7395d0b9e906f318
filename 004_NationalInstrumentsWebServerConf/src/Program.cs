using System;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight.Messaging;
using NationalInstruments.Web.ServerConfiguration.ViewModels;
using NationalInstruments.Web.ServerConfiguration.Views;

namespace NationalInstruments.Web.ServerConfiguration
{
    /// <summary>
    /// The configuration program's entry point, run by the launcher in its own application domain:
    /// <c>[basePath] [--read-only]</c>. Exit code 0 when the main window closes, 1 for a usage
    /// error, a configuration that was neither loaded nor repaired, or a canceled first setup.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string basePath = null;
            var readOnly = false;
            foreach (var arg in args)
            {
                if (arg == "--read-only" && !readOnly)
                {
                    readOnly = true;
                }
                else if (basePath == null && !arg.StartsWith("--", StringComparison.Ordinal))
                {
                    basePath = arg;
                }
                else
                {
                    Console.Error.WriteLine("usage: NationalInstruments.Web.ServerConfiguration.Launcher.exe [basePath] [--read-only]");
                    return 1;
                }
            }

            using (var configuration = new ServerConfiguration(basePath, readOnly))
            {
                return RunGui(configuration);
            }
        }

        /// <summary>
        /// Kept out of Main: compiling it needs PresentationFramework.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int RunGui(ServerConfiguration configuration)
        {
            var app = new App();
            new Prompts().Register(Messenger.Default);

            IMainWindowViewModel viewModel = null;
            while (viewModel == null)
            {
                try
                {
                    viewModel = configuration.Load();
                }
                catch (Exception ex)
                {
                    // Only a successful repair sets the dialog's result to true; then load again.
                    if (new LoadErrorWindow(new ApplicationLoadErrorViewModel(configuration, ex)).ShowDialog() != true)
                    {
                        return 1;
                    }
                }
            }

            if (!viewModel.IsServerConfigured && !configuration.IsReadOnly && new SetupWizardWindow(viewModel.CreateSetupWizard(exitingOnCancel: true)).ShowDialog() != true)
            {
                return 1;
            }

            var window = new MainWindow(viewModel);
            window.Closed += (s, e) => app.Shutdown(0);
            return app.Run(window);
        }
    }
}
