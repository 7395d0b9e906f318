/*
 * Holds the user names read from a password file, together with any passwords to change for them.
 * Load parses the file, one user per line, and must run before Users is read. Callers then set
 * ChangedPassword on entries, and CommitAsync applies those changes through the editor on a
 * temporary copy, which is then committed to the original file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Resources = NationalInstruments.Web.ServerConfiguration.Properties.Resources;

namespace NationalInstruments.Web.ServerConfiguration.Models.Authn
{
    public class User
    {
        public User(string name, string password = null)
        {
            Name = name;
            ChangedPassword = password;
        }

        public string Name { get; }
        
        /// <summary>
        /// A pending new password. Null or empty means the password is left as it is on commit.
        /// </summary>
        public string ChangedPassword { get; set; }
    }

    internal class HtUserStore : IUserStore
    {
        private bool _loaded = false;
        private readonly IConfFile _conf;
        private readonly IConfFile _defaultsFile;
        private readonly IUserEditor _editor;
        private readonly IList<User> _users;

        public bool IsReadOnly => _conf.IsReadOnly;
        public IList<User> Users
        {
            get
            {
                if (!_loaded)
                {
                    throw new InvalidOperationException(string.Format(Resources.InternalErrorException_Message, "Store has not been loaded"));
                }
                return _users;
            }
        }

        public HtUserStore(IConfFile conf, IUserEditor editor, IConfFile defaultsFile)
        {
            _conf = conf;
            _editor = editor;
            _defaultsFile = defaultsFile;
            _users = new List<User>();
        }

        public IEnumerable<ILoadError> Load()
        {
            var lineNum = 0;
            var ret = new LinkedList<ILoadError>();
            // A duplicate name is kept once, at its first line, and each later line with that name
            // is reported as a warning.
            var seenUsers = new HashSet<string>();
            // Reloading drops the User objects, and with them any pending password changes.
            _users.Clear();
            try
            {
                foreach (var line in _conf.ReadLines())
                {
                    var tokens = HtTokenizer.ParseLine(line);
                    ++lineNum;
                    if (tokens != null)
                    {
                        if (seenUsers.Add(tokens[0]))
                        {
                            _users.Add(new User(tokens[0]));
                        }
                        else
                        {
                            ret.AddLast(new HtParseException(_conf, lineNum, 
                                string.Format(Resources.MultipleUserEntriesInStoreWarning_User, tokens[0]), 
                                Resources.MultipleUserEntriesInStoreResolution));
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException ex) when (_conf.IsReadOnly)
            {
                ret.AddLast(new HtParseException(_conf, 0, Resources.UnableToLoadUsersWhenReadOnlyWarning,  ex, Resources.UnableToLoadUsersWhenReadOnlyDetails));
            }

            // Set even when errors were reported, so Users is available afterwards.
            _loaded = true;
            return ret;
        }

        public async Task CommitAsync()
        {
            if (_conf.IsReadOnly)
            {
                throw new InvalidOperationException(Resources.ModifyingReadOnlyConfigurationException);
            }

            var changedUsers = _users.Where(u => !string.IsNullOrEmpty(u.ChangedPassword)).ToArray();
            if (changedUsers.Length > 0)
            {
                using (var tempConf = await _conf.CreateTempFileAsync().ConfigureAwait(false))
                {
                    foreach (var user in changedUsers)
                    {
                        // Each change edits the temporary copy. If one call throws,
                        // CommitToOriginalFile is not reached.
                        await _editor.ChangePasswordAsync(tempConf.Path, user.Name, user.ChangedPassword).ConfigureAwait(false);
                    }

                    tempConf.CommitToOriginalFile();
                }
            }
        }

        public Task CommitDefaultsAsync()
        {
            // Copies the defaults file's lines into the configuration file. Without a defaults
            // file there is nothing to do.
            return _defaultsFile == null ? Task.CompletedTask : _conf.CopyLinesFromAsync(_defaultsFile);
        }
    }
}
