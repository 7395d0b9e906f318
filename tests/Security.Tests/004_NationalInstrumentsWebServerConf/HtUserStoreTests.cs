using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NationalInstruments.Web.ServerConfiguration.Models.Authn;
using NationalInstruments.Web.ServerConfiguration.Properties;
using Xunit;

namespace Security.Tests.ServerConfiguration
{
    public class HtUserStoreTests
    {
        private static int Verify(string file, string user, string password)
        {
            // -v checks a password and exits 0 on a match. -b takes the password from the command
            // line.
            var proc = Process.Start(new ProcessStartInfo("htpasswd", $"-vb \"{file}\" {user} {password}") { UseShellExecute = false, RedirectStandardError = true });
            proc.WaitForExit();
            return proc.ExitCode;
        }

        [Fact]
        public async Task ChangedPasswords_AreWrittenByHtpasswd_AllOrNothing()
        {
            var folder = new AuthzConfigFolder();
            var file = folder.Write("conf/.htpasswd", "admin:x");
            var store = folder.UserStore();
            Assert.Empty(store.Load());

            // "admin:x" holds no real hash; the changed password is written through htpasswd.
            store.Users.Single().ChangedPassword = "pw1";
            await store.CommitAsync();
            Assert.Equal(0, Verify(file, "admin", "pw1"));

            var before = File.ReadAllBytes(file);
            store.Users.Single().ChangedPassword = "pw2";
            // A name with ':' cannot be written, so the whole commit fails. The pw2 change is lost
            // too, and the file stays byte for byte as it was.
            store.Users.Add(new User("bad:name", "x"));
            var ex = await Assert.ThrowsAsync<Exception>(store.CommitAsync);
            Assert.Equal(Resources.ChangePasswordError, ex.Message);
            Assert.Equal(before, File.ReadAllBytes(file));
        }

        [Fact]
        public void DuplicateUser_IsWarnedWithItsLine()
        {
            var folder = new AuthzConfigFolder();
            folder.Write("conf/.htpasswd", "admin:x", "", "bob:y", "admin:z");
            var store = folder.UserStore();

            var error = Assert.Single(store.Load());
            // The duplicate is reported at its own line, blank line counted. Only the first entry
            // is kept.
            Assert.Equal(4, error.LineNumber);
            Assert.Equal(string.Format(Resources.MultipleUserEntriesInStoreWarning_User, "admin"), error.Message);
            Assert.Equal(new[] { "admin", "bob" }, store.Users.Select(u => u.Name));
        }
    }
}
