/*
 * Rebuilds the server's working configuration files from their ".defaults" counterparts, and
 * deletes the working copies. For each "*.conf.defaults" in the settings directory,
 * CreateFromDefaultsAsync either overwrites the matching ".conf" or merges current values into the
 * defaults. Role and user files are copied when missing or when not merging, and the data store is
 * copied as a file and then migrated. Every copy runs as its own task, and the method finishes
 * when all of them are done. DeleteNonDefaults removes the working files and leaves the defaults
 * in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using NationalInstruments.Web.ServerConfiguration.Models.Database;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    public sealed class DefaultsManager
    {
        private readonly IServerConfiguration _config;

        public DefaultsManager(IServerConfiguration config)
        {
            _config = config;
        }

        /// <summary>
        /// Example: ".../settings/net.conf.defaults" gives name "net.conf" and confPath
        /// ".../settings/net.conf". Path.Combine returns a rooted definesFile unchanged as
        /// defaultsPath.
        /// </summary>
        public Task CreateDefinesFromDefaultsAsync(string definesFile, bool merge)
        {
            var name = Path.GetFileNameWithoutExtension(definesFile);
            var confPath = Path.Combine(_config.Paths.SettingsStoreDir, name);
            var defaultsPath = Path.Combine(_config.Paths.SettingsStoreDir, definesFile);
            return !merge ? CopyFromDefaultsAsync(confPath, defaultsPath, true) : MergeFromDefaultsAsync(confPath, defaultsPath);
        }

        public Task CreateFromDefaultsAsync(bool merge)
        {
            var tasks = new List<Task>();
            string[] files;
            try
            {
                // A directory error comes back as a faulted task rather than a synchronous throw.
                files = Directory.GetFiles(_config.Paths.SettingsStoreDir, "*.conf.defaults");
            }
            catch (Exception ex)
            {
                return Task.FromException(ex);
            }

            // Gets only <name>.conf.defaults files
            foreach (var file in files)
                tasks.Add(CreateDefinesFromDefaultsAsync(file, merge));

            tasks.Add(CopyFromDefaultsAsync(_config.Paths.RoleStore, _config.Paths.RoleStore + ".defaults", !merge));
            tasks.Add(CopyFromDefaultsAsync(_config.Paths.UserStore, _config.Paths.UserStore + ".defaults", !merge));
            // The factory's first argument is the read-only flag, here false, so migration can
            // write to the freshly copied data store. Unwrap flattens the continuation, so a
            // failed copy reaches WhenAll with its own exception.
            var dataContextFactory = new ServerDataContextFactory(false, _config.Paths.DataStore);
            // The data store is a binary file; the migration runs only after its copy succeeded.
            tasks.Add(CopyDataStoreFromDefaultsAsync(_config.Paths.DataStore, _config.Paths.DataStore + ".defaults", !merge)
                .ContinueWith(t => t.Status == TaskStatus.RanToCompletion ? dataContextFactory.DoMigrationsAsync() : t).Unwrap());

            return Task.WhenAll(tasks);
        }

        /// <summary>
        /// Only the derived working ".conf" is deleted; the ".defaults" file stays.
        /// </summary>
        public void DeleteDefaultDefines(string definesFile)
        {
            var name = Path.GetFileNameWithoutExtension(definesFile);
            var confPath = Path.Combine(_config.Paths.SettingsStoreDir, name);
            if (File.Exists(confPath))
                File.Delete(confPath);
        }

        /// <summary>
        /// The configuration summary and root certificate store are also deleted, and
        /// CreateFromDefaultsAsync does not recreate them from defaults.
        /// </summary>
        public void DeleteNonDefaults()
        {
            foreach (var file in Directory.GetFiles(_config.Paths.SettingsStoreDir, "*.conf.defaults"))
                DeleteDefaultDefines(file);
            if (File.Exists(_config.Paths.RoleStore))
                File.Delete(_config.Paths.RoleStore);
            if (File.Exists(_config.Paths.UserStore))
                File.Delete(_config.Paths.UserStore);
            if (File.Exists(_config.Paths.DataStore))
                File.Delete(_config.Paths.DataStore);
            if (File.Exists(_config.Paths.ConfigurationSummaryStore))
                File.Delete(_config.Paths.ConfigurationSummaryStore);
            if (File.Exists(_config.Paths.RootCertificateStore))
                File.Delete(_config.Paths.RootCertificateStore);
        }

        private static Task CopyFromDefaultsAsync(string confPath, string defaultsPath, bool overwrite)
        {
            // When not overwriting, an existing working file is left as it is.
            if (!overwrite && File.Exists(confPath))
                return Task.CompletedTask;
            var conf = new ConfFile(confPath, true, false);
            var defaults = new ConfFile(defaultsPath, false, false);
            return conf.CopyLinesFromAsync(defaults);
        }

        private static Task CopyDataStoreFromDefaultsAsync(string dataPath, string defaultsPath, bool overwrite)
        {
            // The blocking file copy runs on the thread pool; a missing defaults file surfaces as
            // a faulted task.
            return Task.Run(() =>
            {
                if (overwrite || !File.Exists(dataPath))
                    File.Copy(defaultsPath, dataPath, true);
            });
        }

        /// <summary>
        /// Without a working file there is nothing to merge, so this falls back to a plain copy.
        /// </summary>
        private static Task MergeFromDefaultsAsync(string confPath, string defaultsPath)
        {
            if (!File.Exists(confPath))
                return CopyFromDefaultsAsync(confPath, defaultsPath, true);

            try
            {
                // Load the two files into the defines store, which allows us
                // to update only variable values and merge them appropriately
                var conf = new ConfFile(confPath, false, false);
                var defaults = new ConfFile(defaultsPath, false, false);
                // `file` reads working values over the defaults, while `merged` starts from the
                // defaults alone. Copying shared keys from file into merged keeps the layout and
                // new keys of the defaults with the user's values. Keys absent from the defaults
                // are dropped.
                var file = new ConfDefinesStore(conf, defaults);
                var merged = new ConfDefinesStore(defaults, null);

                file.Load();
                merged.Load();

                // Merge string values
                foreach (var key in file.StringKeys.Intersect(merged.StringKeys))
                    merged.SetString(key, file.GetString(key));

                // Merge boolean values
                foreach (var key in file.BooleanKeys.Intersect(merged.BooleanKeys))
                    merged.SetBoolean(key, file.GetBoolean(key).Value);

                // Merge string/boolean value changes
                foreach (var key in
                    file.BooleanKeys.Intersect(merged.StringKeys)
                        .Union(file.StringKeys.Intersect(merged.BooleanKeys)).ToList())
                {
                    // When a key changed between string and boolean, the list from merged is
                    // cleared and refilled in place with the items from the working file.
                    var mergedList = merged.GetList(key);
                    mergedList.Clear();
                    foreach (var item in file.GetList(key))
                        mergedList.Add(item);
                }

                // Save the merged conf
                return merged.CommitToFileAsync(conf);
            }
            catch (Exception)
            {
                // Any synchronous failure while loading or merging replaces the working file with
                // the defaults; failures of the returned commit task are not caught here.
                return CopyFromDefaultsAsync(confPath, defaultsPath, true);
            }
        }
    }
}
