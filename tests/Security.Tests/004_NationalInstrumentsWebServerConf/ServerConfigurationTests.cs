using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.Web.ServerConfiguration.Models;
using Xunit;
using Configuration = NationalInstruments.Web.ServerConfiguration.ServerConfiguration;

namespace Security.Tests.ServerConfiguration
{
    [Collection(nameof(ViewModelTests))]
    public class ServerConfigurationTests
    {
        [Fact]
        public void RelativeBasePath_GivesFullPaths_UnderIt()
        {
            var paths = new Configuration("rel").Paths;
            var full = Path.GetFullPath("rel");
            foreach (var property in typeof(AppPaths).GetProperties())
            {
                var path = (string)property.GetValue(paths);
                Assert.True(Path.IsPathRooted(path) && path.StartsWith(full), property.Name + ": " + path);
            }
        }

        [Fact]
        public async Task ReadOnlyLoad_OfTheDefaults_ChangesNoFile()
        {
            var root = await AppModelTests.CompleteFolder();
            var files = Directory.GetFiles(root, "*", SearchOption.AllDirectories).ToDictionary(f => f, File.ReadAllBytes);
            using (var configuration = new Configuration(root, readOnly: true))
            {
                Assert.False(configuration.Load().IsServerConfigured);
            }

            Assert.Equal(files.Keys.OrderBy(f => f), Directory.GetFiles(root, "*", SearchOption.AllDirectories).OrderBy(f => f));
            Assert.All(files, f => Assert.Equal(f.Value, File.ReadAllBytes(f.Key)));
        }
    }
}
