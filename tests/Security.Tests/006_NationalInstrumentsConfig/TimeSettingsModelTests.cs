/*
 * Tests TimeSettingsModel against a SystemItemStore whose values, permissions, connection flag and
 * host are set per test. Store builds a connected, readable and writable target seeded with a
 * time, an offset, a zone string and an alias. Load wraps it in a UIItem for the view id, runs the
 * permission check and then Revert, and reports the code Revert raised. Tests then edit, save and
 * complete saves to see what reaches the store.
 */
using System;
using NationalInstruments.Config.TimeConfig;
using NationalInstruments.Config.TimeConfig.Models;
using NationalInstruments.Internal.MAX.Interop;
using NationalInstruments.Internal.SystemApi;
using Xunit;

namespace Security.Tests.TimeConfig
{
    public class TimeSettingsModelTests
    {
        /// <summary>
        /// The three store keys these tests seed and then check after a save.
        /// </summary>
        const int CurrentTime = 219279360, Offset = 219328512, Zone = 219283456;

        static SystemItemStore Store()
        {
            var store = new SystemItemStore { Connected = true, CanRead = true, CanWrite = true, TargetHost = "target-1.local" };
            store.Values[CurrentTime] = new DateTime(2024, 1, 2, 10, 0, 0, DateTimeKind.Utc);
            store.Values[Offset] = 3600;
            store.Values[Zone] = "PST8PDT";
            store.Values[AttributeTag.DriverUserAlias0.Id] = "target-1";
            return store;
        }

        // As TimeSettingsViewFactory.CreateView builds it, then as CheckPermissions runs it.
        static TimeSettingsModel Load(SystemItemStore store, out int? result)
        {
            var model = new TimeSettingsModel(new UIItem(store, new Guid(TimeSettingsViewFactory.ViewId)));
            int? code = null;
            // Stays null unless Revert raises RevertCompleted before Load returns, which is how
            // the initializing web server case is told apart from a loaded one.
            model.RevertCompleted += (s, e) => code = e.ResultCode;
            model.OnPermissionsChanged();
            model.Revert();
            result = code;
            return model;
        }

        [Fact]
        public void Load_ShowsTheTargetsLocalTimeZoneAndName()
        {
            var model = Load(Store(), out var result);

            Assert.Equal(0, result);
            // The stored 10:00 UTC plus the 3600 offset shows up as 11:00 on the model.
            Assert.Equal(new DateTime(2024, 1, 2, 11, 0, 0), model.CurrentDate);
            // Expects the seeded "PST8PDT" to come back as zone code "PST8" with IsDST set.
            Assert.Equal("PST8", model.CurrentTimeZone.Code);
            Assert.True(model.IsDST);
            Assert.Equal("target-1", model.DeviceName);
            Assert.False(model.IsDirty);
            Assert.True(model.IsDateTimeSupported);
            Assert.StartsWith("(GMT-08:00)", model.CurrentTimeZone.ToString());
        }

        [Fact]
        public void Load_WaitsWhileTheWebServerInitializes()
        {
            var store = Store();
            store.WebServerStatus = SystemWebServerStatus.Initializing;
            Load(store, out var result);
            Assert.Null(result);
        }

        [Fact]
        public void EditAndSave_WritesTheTargetsTimeAndZone()
        {
            var store = Store();
            var model = Load(store, out _);

            model.CurrentTime = new DateTime(2000, 1, 1, 8, 30, 0);
            // Setting the model's time alone does not write to the store; nothing changes there
            // before Save.
            Assert.Equal(new DateTime(2024, 1, 2, 10, 0, 0), store.Values[CurrentTime]);
            model.IsDST = false;
            model.CurrentTimeZone = model.TimeZones[8];
            model.Save();

            // Only the time of day comes from the edit, because the date stays 2024-01-02. The
            // one-hour offset that was added on load is taken off again, so 8:30 becomes 7:30.
            Assert.Equal(new DateTime(2024, 1, 2, 7, 30, 0), store.Values[CurrentTime]);
            // Zone index 8 is expected to be written as "EST5", with no daylight part because
            // IsDST was cleared.
            Assert.Equal("EST5", store.Values[Zone]);
            Assert.Equal(1, store.ApplyCount);
            Assert.True(store.ViewIsDirty);

            // A nonzero save result leaves the view dirty and only 0 clears it. The Save after
            // that, with nothing changed, does not apply a second time.
            model.OnSaveCompleted(-2147220609);
            Assert.True(store.ViewIsDirty);
            model.OnSaveCompleted(0);
            Assert.False(store.ViewIsDirty);
            model.Save();
            Assert.Equal(1, store.ApplyCount);
        }

        [Theory]
        [InlineData(null, false)]
        [InlineData(false, false)]
        [InlineData(true, false)]
        public void Permissions_DecideWhetherTheSettingsLoad(bool? canRead, bool canWrite)
        {
            var store = Store();
            store.CanRead = canRead;
            store.CanWrite = canWrite;
            var model = Load(store, out var result);

            // Only CanRead true loads, giving result 0; null and false both give 1. CanWrite is
            // false in every row, whatever the store says.
            Assert.Equal(canRead, model.CanRead);
            Assert.False(model.CanWrite);
            Assert.Equal(canRead == true ? 0 : 1, result);
        }

        [Theory]
        [InlineData(false, "target-1.local")]
        [InlineData(true, "0.0.0.0")]
        public void DisconnectedOrLinkLocal_IsUnavailable(bool connected, string host)
        {
            var store = Store();
            store.Connected = connected;
            store.TargetHost = host;
            var model = Load(store, out var result);

            Assert.Equal(1, result);
            Assert.True(model.IsUnavailable);
            Assert.False(model.IsDateTimeSupported);
        }

        [Fact]
        public void ContextHelp_MapsKnownControlsOnly()
        {
            var store = Store();
            var model = Load(store, out _);
            // Only the known control id sets a help path, and the unknown id leaves that path in
            // place.
            model.UpdateContextHelp("SysConfigAttribute.SystemIsDST");
            model.UpdateContextHelp("Unknown");
            Assert.Equal("IDC_DST.html", store.HelpPath);
        }
    }
}
