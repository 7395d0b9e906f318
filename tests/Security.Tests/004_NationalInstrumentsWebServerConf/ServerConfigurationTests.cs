using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using Configuration = NationalInstruments.Web.ServerConfiguration.ServerConfiguration;

namespace Security.Tests.ServerConfiguration
{
    [Collection(nameof(ViewModelTests))]
    public class ServerConfigurationTests
    {
        [Fact]
        public async Task ReadOnlyLoad_OfTheDefaults_ChangesNoFile()
        {
            var root = await AppModelTests.CompleteFolder();
            // Snapshot of every file's bytes, to compare after the read-only load.
            var files = Directory.GetFiles(root, "*", SearchOption.AllDirectories).ToDictionary(f => f, File.ReadAllBytes);
            using (var configuration = new Configuration(root, readOnly: true))
            {
                Assert.False(configuration.Load().IsServerConfigured);
            }

            // No file was added or removed, and none changed a byte.
            Assert.Equal(files.Keys.OrderBy(f => f), Directory.GetFiles(root, "*", SearchOption.AllDirectories).OrderBy(f => f));
            Assert.All(files, f => Assert.Equal(f.Value, File.ReadAllBytes(f.Key)));
        }
    }
}
