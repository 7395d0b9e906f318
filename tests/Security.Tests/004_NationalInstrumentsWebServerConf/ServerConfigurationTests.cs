using System.IO;
using NationalInstruments.Web.ServerConfiguration.Models;
using Xunit;
using Configuration = NationalInstruments.Web.ServerConfiguration.ServerConfiguration;

namespace Security.Tests.ServerConfiguration
{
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
    }
}
