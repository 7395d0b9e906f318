using System;
using System.IO;
using System.Threading.Tasks;
using NationalInstruments.Web.ServerConfiguration.Models;
using NationalInstruments.Web.ServerConfiguration.Properties;
using Xunit;

namespace Security.Tests.ServerConfiguration
{
    public class ConfFileTests
    {
        private static string NewFile(params string[] lines)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".conf");
            // With no lines, no file is written, so the path names a missing file.
            if (lines.Length > 0)
            {
                File.WriteAllLines(path, lines);
            }

            return path;
        }

        [Fact]
        public void MissingFile_ReadsEmpty_OnlyWhenAllowed()
        {
            var path = NewFile();
            // A missing file reads as empty only when the second argument is true; otherwise it
            // throws.
            Assert.Empty(new ConfFile(path, true).ReadLines());
            Assert.Throws<FileNotFoundException>(() => new ConfFile(path, false).ReadLines());
        }

        [Fact]
        public async Task TempCopy_ReachesTheOriginal_OnlyOnCommit()
        {
            var path = NewFile("a", "b");
            string tempPath;
            using (var temp = await new ConfFile(path, false).CreateTempFileAsync())
            {
                tempPath = temp.Path;
                Assert.Equal(new[] { "a", "b" }, File.ReadAllLines(tempPath));
                File.AppendAllText(tempPath, "c" + Environment.NewLine);
                // Edits to the temp copy stay out of the original until commit.
                Assert.Equal(new[] { "a", "b" }, File.ReadAllLines(path));
                temp.CommitToOriginalFile();
                Assert.Equal(new[] { "a", "b", "c" }, File.ReadAllLines(path));
            }

            // Disposing the temp copy deletes it.
            Assert.False(File.Exists(tempPath));
        }

        [Fact]
        public async Task ReadOnlyFile_RefusesEveryWrite_AndStaysAsItWas()
        {
            var path = NewFile("keep");
            var file = new ConfFile(path, false, readOnly: true);
            // Every write path throws the same InvalidOperationException with this message.
            var error = await Assert.ThrowsAsync<InvalidOperationException>(() => file.WriteAllLinesAsync(new[] { "x" }));
            Assert.Equal(Resources.ModifyingReadOnlyConfigurationException, error.Message);
            await Assert.ThrowsAsync<InvalidOperationException>(() => file.CopyLinesFromAsync(new ConfFile(NewFile("y"), false)));
            await Assert.ThrowsAsync<InvalidOperationException>(() => file.CreateTempFileAsync());
            Assert.Throws<InvalidOperationException>(() => file.Delete());
            // No refused call touched the file.
            Assert.Equal(new[] { "keep" }, File.ReadAllLines(path));
        }
    }
}
