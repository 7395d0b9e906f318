/*
 * Checks that the app assembly's compiled WPF resources hold the main window's markup under the
 * lowercase root key mainwindow.baml, the key the startup URI has to resolve to.
 */
using System.Collections;
using System.Linq;
using System.Resources;
using RTSSV_Main_Control;
using Xunit;

namespace Security.Tests.MainControl
{
    [Collection("RTSSV serial devices")]
    public class AppTests
    {
        [Fact]
        public void StartupUri_FindsTheWindowsBamlAtTheAssemblyRoot()
        {
            using (var reader = new ResourceReader(typeof(Globals).Assembly.GetManifestResourceStream("RTSSV_Main_Control.g.resources")))
                Assert.Contains("mainwindow.baml", reader.Cast<DictionaryEntry>().Select(entry => (string)entry.Key));
        }
    }
}
