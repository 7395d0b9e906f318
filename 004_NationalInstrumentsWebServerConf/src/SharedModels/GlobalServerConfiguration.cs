using Microsoft.Win32;
using System;
using System.IO;
using System.Security;

namespace NationalInstruments.Web.ServerConfiguration.SharedModels
{
    /// <summary>
    /// A partial implementation of the global configuration content.
    /// </summary>
    internal sealed class GlobalServerConfiguration : IDisposable
    {
        // The key where we store our configuration in the registry.
        private const string RegistryKeyName = "Software\\National Instruments\\Web Server\\CurrentVersion";

        // Keys for the configuration in the registry.
        private const string DataValueName = "DataPath";
        private const string ConfigurationAppName = "ConfigurationAppPath";
        private const string ConfigurationCmdName = "ConfigurationCmdPath";
        private const string ConfigurationPath = "ConfigurationPath";
        private const string FirewallRuleValueName = "FirewallName";
        private const string LocationIDValueName = "LocationID";
        private const string LogsValueName = "LogPath";
        private const string PathValueName = "Path";
        private const string WindowsServiceValueName = "ServiceName";

        /// <summary>
        /// The read-only key is opened lazily by the first read and reused by later reads until
        /// Dispose.
        /// </summary>
        private RegistryKey _key;

        /// <summary>
        /// Reads the Path to the configuration app.
        /// </summary>
        /// <returns>The path</returns>
        public string ReadConfigurationAppPath()
        {
            return ReadSetting(ConfigurationAppName);
        }

        /// <summary>
        /// Reads the Path to the configuration app Command Line.
        /// </summary>
        /// <returns>The path</returns>
        public string ReadConfigurationCmdPath()
        {
            return ReadSetting(ConfigurationCmdName);
        }

        /// <summary>
        /// Reads the Data Path.
        /// </summary>
        /// <returns>The path</returns>
        public string ReadDataPath()
        {
            return ReadSetting(DataValueName);
        }

        /// <summary>
        /// Reads the Configuration Path from the registry.
        /// </summary>
        /// <returns>The path</returns>
        public string ReadConfigurationPath()
        {
            return ReadSetting(ConfigurationPath);
        }

        /// <summary>
        /// Reads the Location ID.
        /// </summary>
        /// <returns>The ID</returns>
        public string ReadLocationID()
        {
            // Optional: this returns null when the key is missing or reading the value fails with
            // IOException.
            return ReadSetting(LocationIDValueName, required: false);
        }

        /// <summary>
        /// Writes the Location ID.
        /// </summary>
        /// <param name="locationID">The ID.</param>
        /// <returns>
        /// <see langword="true" /> if the ID was successfully written to the registry; otherwise, <see langword="false" />.
        /// </returns>
        public bool WriteLocationID(string locationID)
        {
            return WriteSetting(LocationIDValueName, locationID);
        }

        /// <summary>
        /// Reads the Log Path.
        /// </summary>
        /// <returns>The path</returns>
        public string ReadLogPath()
        {
            return ReadSetting(LogsValueName);
        }

        /// <summary>
        /// Reads the Path.
        /// </summary>
        /// <returns>The path</returns>
        public string ReadPath()
        {
            return ReadSetting(PathValueName);
        }

        /// <summary>
        /// Reads the Firewall Rule Name.
        /// </summary>
        /// <returns>The rule name</returns>
        public string ReadFirewallRuleName()
        {
            return ReadSetting(FirewallRuleValueName);
        }

        /// <summary>
        /// Reads the Windows Service Name.
        /// </summary>
        /// <returns>The window service name</returns>
        public string ReadWindowsServiceName()
        {
            return ReadSetting(WindowsServiceValueName);
        }

        /// <summary>
        /// If required, a missing key or a non-string value throws InvalidOperationException. If
        /// not required, a missing key or an IOException yields null. A wrong value type still
        /// throws in both cases.
        /// </summary>
        private string ReadSetting(string name, bool required = true)
        {
            if (_key == null)
            {
                // The 64-bit view is opened explicitly so a 32-bit process reads the same key as a
                // 64-bit one.
                using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                {
                    _key = baseKey.OpenSubKey(RegistryKeyName);
                    if (_key == null)
                    {
                        if (!required)
                        {
                            // _key stays null here, so the next read tries to open the key again.
                            return null;
                        }

                        throw new InvalidOperationException("There was an error retrieving the global web server registry key.");
                    }
                }
            }

            try
            {
                // The kind is checked first, so expandable strings and numeric values are rejected
                // rather than cast.
                if (_key.GetValueKind(name) != RegistryValueKind.String)
                {
                    throw new InvalidOperationException("A global web server registry value is an unexpected type.");
                }

                return (string)_key.GetValue(name);
            }
            catch (IOException) when (!required)
            {
                // Any other kind of error should not be masked.
                return null;
            }
        }

        /// <summary>
        /// Opens its own writable key on each call, separate from the cached read-only _key. It
        /// returns false when the key is missing or access is denied with SecurityException. Other
        /// exceptions propagate.
        /// </summary>
        private static bool WriteSetting(string name, string value)
        {
            try
            {
                // We need to create a key pointing to the Registry's 64-bit view.
                using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                {
                    using (var subKey = baseKey.OpenSubKey(RegistryKeyName, writable: true))
                    {
                        if (subKey == null)
                        {
                            return false;
                        }

                        subKey.SetValue(name, value, RegistryValueKind.String);
                        return true;
                    }
                }
            }
            catch (SecurityException)
            {
                return false;
            }
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            // After Dispose, the next read reopens the key.
            _key?.Dispose();
            _key = null;
        }
    }
}
