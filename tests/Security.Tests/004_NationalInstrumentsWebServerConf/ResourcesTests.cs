using System.Linq;
using System.Reflection;
using NationalInstruments.Web.ServerConfiguration.Properties;
using Xunit;

namespace Security.Tests.ServerConfiguration
{
    public class ResourcesTests
    {
        [Fact]
        public void EveryText_IsThere_WithOnePlaceholderPerSuffix()
        {
            var properties = typeof(Resources).GetProperties(BindingFlags.Static | BindingFlags.NonPublic)
                .Where(p => p.PropertyType == typeof(string)).ToArray();
            foreach (var property in properties)
            {
                var text = (string)property.GetValue(null);
                Assert.False(string.IsNullOrWhiteSpace(text), property.Name);
                // One placeholder per name segment after the first '_'. For example,
                // RoleMappingEntryHasUnknownTypeWarning_ID_Type gets <arg0> and <arg1>. A text
                // using a higher index makes Format throw.
                var args = property.Name.Split('_').Skip(1).Select((_, i) => (object)("<arg" + i + ">")).ToArray();
                var formatted = string.Format(text, args);
                Assert.All(args, a => Assert.Contains((string)a, formatted));
            }
        }
    }
}
