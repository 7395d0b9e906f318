using NationalInstruments.Web.ServerConfiguration.Models.Authz.Schemas;
using NationalInstruments.Web.ServerConfiguration.Models.Committable;
using NationalInstruments.Web.ServerConfiguration.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Models.Authz
{
    /// <summary>
    /// Represents an .htpriv file consisting of one or more privileges.
    /// In addition to reading and writing .htpriv files this class also reads definition files which enable additional functionality and descriptions.
    /// Implements both IPrivilegeStore and IStore
    /// </summary>
    public class HtPrivStore : IPrivilegeStore, IStore
    {
        private const string AllDevices = "*";
        private readonly IConfFile[] _addonDefinitions;
        private readonly IConfFile _definitionFile;
        private readonly IConfFile _routesConf;
        private readonly IConfFile _storeFile;
        private readonly string _storeName;
        private readonly FileParser _parser;
        private readonly List<Privilege> _privileges;
        private LinkedList<ICommittable> _commitChain;
        private List<Privilege> _defaultPrivileges;
        private List<ProtectedRoute> _routes;
        private bool _loaded;

        public HtPrivStore(string name, IConfFile storeFile, IConfFile definitionFile, IEnumerable<IConfFile> addonDefinitions = null, IConfFile routesConf = null)
        {
            Name = name;
            Description = name;
            _storeName = name;
            _storeFile = storeFile;
            _routesConf = routesConf;
            _definitionFile = definitionFile;
            _addonDefinitions = addonDefinitions != null ? addonDefinitions.ToArray() : null;
            _parser = new FileParser(HtTokenizer.ParseLine);
            _privileges = new List<Privilege>();
            _commitChain = new LinkedList<ICommittable>();
        }

        /// <summary>
        /// Whether or not the HtPriv can be modified.
        /// </summary>
        public bool IsReadOnly => _storeFile.IsReadOnly;

        /// <summary>
        /// A short description of the privilege.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Indicates whether or not the store is disabled
        /// </summary>
        public bool IsDisabled { get; private set; }

        /// <summary>
        /// A longer description useful for things like a tooltip when used as a UI element.
        /// </summary>
        public string LongDescription { get; private set; }

        /// <summary>
        /// A link for further information about the privilege.
        /// </summary>
        public string Link { get; private set; }

        /// <summary>
        /// The name of the service or device which uses this privilege.
        /// </summary>
        public string Name { get; }
        /// <summary>
        /// A predicate to determine whether or not this store was loaded from a definitions file.
        /// </summary>
        public bool HasPrivilegeDefinitions
        {
            get
            {
                if (!_loaded)
                    throw new InvalidOperationException(string.Format(Resources.InternalErrorException_Message, $"{nameof(HtPrivStore)} must be loaded with Load() before accessing it"));

                return _defaultPrivileges != null;
            }
        }

        /// <summary>
        /// CommitData for a line in an HTPriv file representing a single privilege.
        /// </summary>
        private class PrivilegeLine : ICommittable
        {
            private readonly Privilege _priv;
            public PrivilegeLine(Privilege p) => _priv = p;
            public IEnumerable<string> GetLines()
            {
                yield return GetPrivilegeLine(_priv);
            }
        }

        /// <summary>
        /// <see cref="FileParser.ContentHandler"/> for loading a single line into a <see cref="HtPrivStore"/>.
        /// </summary>
        private ICommittable HandlePrivLine(ParsingState state, FileParser.ParsedLine line)
        {
            var id = line[0];
            if (string.IsNullOrWhiteSpace(id))
            {
                // A line without an id is kept as two comment lines, the resolution and the
                // original text, so commit never loses the user's text.
                return CommentLoadError(state, line, Resources.InvalidPrivilegeEntryResolution, Resources.PrivilegeEntryRequiresIDWarning);
            }

            // Only the first line for an id is kept. Later duplicates are commented out in the
            // output and reported, so the id is written once.
            if (!state.FoundPrivileges.Add(id))
            {
                return CommentLoadError(state, line, Resources.DuplicatePrivilegeEntryResolution, string.Format(Resources.DuplicatePrivilegeEntryWarning_ID, id));
            }

            Privilege priv;
            var allowDevices = false;

            // If the line specifies a device list and it's not a wildcard
            if (line.Count > 3)
            {
                foreach (var device in ParseListHelper(line[3]))
                {
                    // Any non-wildcard device marks the list as specific and is reported once. A
                    // lone "*" also sets allowDevices, so "*" means devices are allowed,
                    // while an empty field leaves it false.
                    if (allowDevices || device != AllDevices)
                    {
                        allowDevices = true;
                        state.AddError(new HtParseException(_storeFile, line.LineNumber,
                            string.Format(Resources.PrivilegeGrantedToSpecificDevicesWarning_ID, id),
                            Resources.PrivilegeGrantedToSpecificDevicesResolution));
                        break;
                    }
                    allowDevices = true;
                }
            }

            if (state.DefinedPrivileges == null)
            {
                priv = new Privilege(id, id, null, false, allowDevices);
            }
            else if (state.DefinedPrivileges.TryGetValue(id, out priv))
            {
                // The XML roles are discarded so the store file's roles replace them rather than
                // merge with them.
                priv.Roles.Clear();
                if (allowDevices != priv.AllowDevices)
                {
                    state.AddError(new HtParseException(_storeFile, line.LineNumber,
                        string.Format(allowDevices ?
                            Resources.PrivilegeXmlDoesNotGrantDevicesWarning_ID :
                            Resources.PrivilegeXmlGrantsDevicesWarning_ID,
                                id),
                        allowDevices ?
                            Resources.PrivilegeXmlDoesNotGrantDevicesResolution :
                            Resources.PrivilegeXmlGrantsDevicesResolution));
                }
            }
            else
            {
                // When definitions exist, an id the XML does not define is dropped from the
                // rewritten file with no error reported.
                return EmptyBlock.Instance;
            }

            if (line.Count > 1)
            {
                foreach (var role in ParseListHelper(line[1]))
                {
                    priv.Roles.Add(role);
                }

                if (line.Count > 2 && !string.IsNullOrWhiteSpace(line[2]))
                {
                    state.AddError(new HtParseException(_storeFile, line.LineNumber,
                        string.Format(Resources.PrivilegeGrantedToUserWarning_ID, id),
                        Resources.PrivilegeGrantedToUserResolution));
                }

                if (line.Count > 4)
                {
                    state.AddError(new HtParseException(_storeFile, line.LineNumber,
                        string.Format(Resources.PrivilegeEntryHasExtraFieldsWarning_ID, id),
                        Resources.PrivilegeEntryHasExtraFieldsResolution));
                }
            }
            else
            {
                state.AddError(new HtParseException(_storeFile, line.LineNumber,
                    string.Format(Resources.PrivilegeEntryHasNoRolesWarning_ID, id),
                    Resources.PrivilegeEntryHasNoRolesResolution));
            }

            // Defined privileges have Defaults set and are already in _privileges, so the line
            // reuses that object. Without definitions the privilege is new and must be added here,
            // otherwise Privileges would not list it.
            if (priv.Defaults == null)
            {
                priv = new Privilege(priv);
                _privileges.Add(priv);
            }
            return new PrivilegeLine(priv);
        }

        private IEnumerable<string> ParseListHelper(String lineSegment)
        {
            return HtTokenizer.ParseList(lineSegment, preQuoteMemberString => preQuoteMemberString.Length == 0, member => {});
        }

        private ICommittable CommentLoadError(ParsingState state, FileParser.ParsedLine line, string reason, string message)
        {
            var block = new LiteralBlock();
            block.AddLine(HtTokenizer.Comment(reason));
            block.AddLine(HtTokenizer.Comment(line.Line));
            state.AddError(new HtParseException(_storeFile, line.LineNumber, message, reason));
            return block;
        }

        /// <summary>
        /// Initializes the privilege definition file into the store. Privilege ids defined in exmpriv.xml depend on this method being called.
        /// Sets _defaultPrivileges and _routes
        /// </summary>
        private void LoadDefinitionFiles(ParsingState state)
        {
            List<Privilege> defaultPrivileges;
            List<ProtectedRoute> routes;

            // This is the global list of privilege ids that have been seen so far (from the main file and addon definitions)
            // It is used to make sure privilege ids aren't defined in multiple locations
            var privilegeIDs = new HashSet<string>();
            var routeIDs = new HashSet<string>();

            try
            {
                using (var stream = _definitionFile.OpenRead(false))
                {
                    var xml = Schema.DeserializePrivilegeDefinition(stream);

                    // These are not validated by exmpriv_v1.0.xsd
                    var desc = SelectDescriptionLanguage(xml.description, CultureInfo.CurrentUICulture);
                    if (desc != null) Description = desc.Value;

                    var longDesc = SelectDescriptionLanguage(xml.longDescription, CultureInfo.CurrentUICulture);
                    if (longDesc != null) LongDescription = longDesc.Value;

                    Link = xml.link;
                    // Disabled applies only when the XML sets the attribute. A disabled store is
                    // never written by CommitAsync.
                    IsDisabled = xml.disabledSpecified && xml.disabled;

                    defaultPrivileges = ReadPrivilegeDefinitions(xml.privileges, privilegeIDs);
                    routes = ReadRouteDefinitions(xml.routes, privilegeIDs, routeIDs);
                }
            }
            catch (InvalidOperationException invEx)
            {
                state.AddError(new HtParseException(_definitionFile, 0, string.Format(Resources.PrivilegeXmlFileLoadError_Name, Name), invEx.InnerException, string.Format(Resources.PrivilegeXmlFileLoadErrorDetails_Message, invEx.Message)));
                // A failure in the main definition file leaves _defaultPrivileges null, so the
                // store behaves as if it had no definitions, and the add-ons are skipped.
                return;
            }

            if (_addonDefinitions != null)
            {
                foreach (var config in _addonDefinitions)
                {
                    try
                    {
                        using (var stream = config.OpenRead(false))
                        {
                            var xml = Schema.DeserializePrivilegeAddonDefinition(stream);
                            var additionalDefaults = ReadPrivilegeDefinitions(xml.privileges, privilegeIDs);
                            var addedRoutes = ReadRouteDefinitions(xml.routes, privilegeIDs, routeIDs);
                            defaultPrivileges.AddRange(additionalDefaults);
                            routes.AddRange(addedRoutes);
                        }

                    }
                    catch (InvalidOperationException invEx)
                    {
                        // A broken add-on is reported and skipped. Ids and routes it read before
                        // throwing stay in the seen sets, but its privileges and routes are not
                        // added.
                        state.AddError(new HtParseException(config, 0, string.Format(Resources.PrivilegeAddonLoadError_Name, Name), invEx.InnerException, string.Format(Resources.PrivilegeAddonLoadErrorDetails_Message, invEx.Message)));
                    }
                }
            }

            // Do this last! After we have finished parsing both files no exceptions would have been thrown
            _defaultPrivileges = defaultPrivileges;
            _routes = routes;
            // Routes are ordered by slash count, so parents come before their children.
            // GenerateRouteConfLines depends on this order to spot parent paths. A shorter path
            // such as "/a" sorts before "/a/b".
            _routes.Sort((r1, r2) =>
            {
                var r1Parts = r1.Path.Count(c => c == '/'); // This is a lot cheaper than string.Split
                var r2Parts = r2.Path.Count(c => c == '/');
                return r1Parts.CompareTo(r2Parts);
            });
        }

        private List<Privilege> ReadPrivilegeDefinitions(privilegeType[] privileges, HashSet<string> seenIDs)
        {
            var culture = CultureInfo.CurrentUICulture;
            var allDefaults = new List<Privilege>();

            if (privileges != null)
            {
                foreach (var priv in privileges)
                {
                    // If the user explicitly declared a privilege ID which has already been seen in the XML file
                    // Or another privilege xml file
                    if (!seenIDs.Add(priv.id))
                    {
                        throw new InvalidOperationException(string.Format(Resources.PrivilegeXmlContainsDuplicatePrivilegeError_ID, priv.id));
                    }

                    var allDescs = priv.description;
                    var desc = SelectDescriptionLanguage(allDescs, culture);

                    allDefaults.Add(new Privilege(
                        priv.id,
                        desc?.Value ?? priv.id,
                        priv.role?.Select(r => r.id),
                        priv.requireUser,
                        priv.allowDevices));
                }
            }
            return allDefaults;
        }

        private static List<ProtectedRoute> ReadRouteDefinitions(routesTypeDirectory[] routes, HashSet<string> privilegeIDs, HashSet<string> seenRoutes)
        {
            var allDefaults = new List<ProtectedRoute>();
            if (routes != null)
            {
                foreach (var route in routes)
                {
                    // Routes are read after the privileges of the same file, so they can name
                    // privileges from that file or from any earlier file, but not from a later
                    // add-on.
                    if (!privilegeIDs.Contains(route.privilege))
                    {
                        throw new InvalidOperationException(
                            string.Format(Resources.PrivilegeXmlRouteUsesUnknownPrivilegeError_Path_ID, route.path, route.privilege));
                    }

                    // Paths are normalized to start with "/" and have no trailing "/", so "a/b/"
                    // and "/a/b" count as the same route for duplicate checks.
                    var fullPath = route.path.StartsWith("/") ? route.path : "/" + route.path;
                    fullPath = fullPath.TrimEnd('/');
                    if (!seenRoutes.Add(fullPath))
                    {
                        throw new InvalidOperationException(
                            string.Format(Resources.PrivilegeXmlDuplicateRouteError_Path, route.path));
                    }

                    allDefaults.Add(new ProtectedRoute(fullPath, route.privilege));
                }
            }

            return allDefaults;
        }

        private descriptionType SelectDescriptionLanguage(descriptionType[] descriptions, CultureInfo culture)
        {
            var foundTwoLetter = false;
            // Matches in order of preference: an exact culture name such as "de-DE", then the bare
            // two-letter code, then the first code starting with it, then "en", and finally the
            // first entry.
            var lang = culture.Name;
            var twoLetterLang = culture.TwoLetterISOLanguageName;
            var fallback = default(descriptionType);

            if (descriptions == null || descriptions.Length == 0) return null;

            foreach (var desc in descriptions)
            {
                // If it's an exact match we can return immediately
                if (desc.lang == lang)
                {
                    return desc;
                }

                // Exact two letter match but no match yet
                if (desc.lang == twoLetterLang)
                {
                    foundTwoLetter = true;
                    fallback = desc;
                    continue;
                }

                // No match yet and we are looking at a two letter code
                // Match the first two letters, only match the first instance
                if (!foundTwoLetter && desc.lang.StartsWith(twoLetterLang))
                {
                    foundTwoLetter = true;
                    fallback = desc;
                    continue;
                }

                // No match at all
                if (fallback == null && desc.lang == "en")
                {
                    fallback = desc;
                }

                // Will get here if we didn't match the language at all
                // We've found two letter matching or english matching so continue the loop to try to find the exact match
            }

            // An empty or null array returns null above, so First() here always has an element.
            return fallback ?? descriptions.First();
        }

        /// <summary>
        /// Loads privileges from the store and definition file (if loading with defaults)
        /// Caches the rendered lines of privileges so they can be later committed.
        /// </summary>
        /// <returns>Enumerable load errors. Use Enumerable extensions to force a complete load with ToArray.</returns>
        public IEnumerable<ILoadError> Load()
        {
            _privileges.Clear();
            var state = new ParsingState();

            // Definitions are read only on the first Load. Later loads reuse _defaultPrivileges
            // and copy it afresh, so edits to loaded privileges never change the defaults.
            if (!_loaded && _definitionFile != null)
            {
                LoadDefinitionFiles(state);
            }

            if(_defaultPrivileges != null)
            {
                // Each default is copied so that clearing and filling Roles during parsing leaves
                // _defaultPrivileges unchanged for CommitDefaultsAsync.
                _privileges.AddRange(_defaultPrivileges.Select(p => new Privilege(p)));
                state.DefinedPrivileges = _privileges.ToDictionary(p => p.Id);
            }

            // The commit chain is rebuilt from scratch, so any edits not yet committed are
            // replaced by what is on disk.
            _commitChain = _parser.ParseFile(_storeFile, line => HandlePrivLine(state, line));

            if (_definitionFile != null)
            {
                // Runs after parsing, so FoundPrivileges holds every id that was in the store
                // file. Add returns true only for defined privileges missing from it, and these
                // are appended with their default roles.
                foreach (var p in _privileges)
                {
                    // Each defined privilege that wasn't seen in the store file gets added to the _commitChain.
                    if (state.FoundPrivileges.Add(p.Id))
                    {
                        _commitChain.AddLast(new PrivilegeLine(p));
                    }
                }
            }
            _loaded = true;
            return state.Errors;
        }

        /// <summary>
        /// Commits the user privilege list to the file. Does not modify the definition files.
        /// </summary>
        /// <returns>Task representing the write operation.</returns>
        public async Task CommitAsync()
        {
            if (!_loaded)
            {
                throw new InvalidOperationException(string.Format(Resources.InternalErrorException_Message, $"{nameof(HtPrivStore)} must be loaded with Load() before calling Commit()"));
            }

            if (IsDisabled) return;

            var lines = _commitChain.SelectMany(c => c.GetLines());
            await _storeFile.WriteAllLinesAsync(lines).ConfigureAwait(false);

            if (_routesConf != null)
            {
                // With no routes the conf file is deleted, so the server no longer enforces old
                // directory rules.
                if (_routes?.Count > 0)
                {
                    await _routesConf.WriteAllLinesAsync(GenerateRouteConfLines()).ConfigureAwait(false);
                }
                else
                {
                    // No routes to add to HTDOCS, so don't write a file.
                    _routesConf.Delete();
                }
            }
        }

        /// <summary>
        /// Commits the definition file's privileges to the store file. Does not write the routes.
        /// Overwrites any previous data in the store.
        /// </summary>
        /// <returns>Task representing the write operation.</returns>
        public Task CommitDefaultsAsync()
        {
            // Without definitions this does nothing, and the store file is left untouched rather
            // than emptied.
            if(_defaultPrivileges == null)
            {
                // XML didn't define anything. No effect.
                return Task.CompletedTask;
            }
            return _storeFile.WriteAllLinesAsync(_defaultPrivileges.Select(p => GetPrivilegeLine(p)));
        }

        /// <summary>
        /// Private helper for generating the .htpriv line from a privilege
        /// </summary>
        /// <param name="priv">The privilege to generate a priv line for.</param>
        /// <returns>A line representing the privilege in the .htpriv file</returns>
        private static string GetPrivilegeLine(Privilege priv)
        {
            // Roles are sorted so the output stays the same from one write to the next.
            var orderedRoles = priv.Roles.OrderBy(role => role); // Select role in alphabetical order just to make testing easier
            var roles = string.Join(" ", orderedRoles.Select(HtTokenizer.EscapeString));

            if (!priv.AllowDevices)
            {
                return $"{priv.Id}:{roles}";
            }
            // When devices are allowed the line has four fields: id, roles, a single-space user
            // field and the wildcard device list, e.g. "p:admin: :*". The ",1" alignment pads an
            // empty role list to one space, giving "p: : :*".
            return $"{priv.Id}:{roles,1}: :{AllDevices}";
        }

        /// <summary>
        /// Enumerates privileges loaded into the store.
        /// </summary>
        public IEnumerable<Privilege> Privileges
        {
            get
            {
                if (!_loaded)
                    throw new InvalidOperationException(string.Format(Resources.InternalErrorException_Message, $"{nameof(HtPrivStore)} must be loaded with Load() before accessing it"));

                return _privileges;
            }
        }

        private IEnumerable<string> GenerateRouteConfLines()
        {
            var parentPaths = new HashSet<string>();

            yield return "# Auto-generated conf file for " + _storeName;
            yield return "# Changes to this file will be lost when regenerated";

            foreach (var route in _routes)
            {
                var index = 0;
                var seenParent = false;
                // Walks every "/" prefix of the path, such as "/", "/a/" and "/a/b/". parentPaths
                // holds earlier route paths with a trailing "/", so a nested route skips the
                // browser-enable line that its parent's block already gives.
                while (index >= 0 && index < route.Path.Length)
                {
                    if (parentPaths.Contains(route.Path.Substring(0, index + 1)))
                    {
                        seenParent = true;
                        break;
                    }

                    index = route.Path.IndexOf('/', index + 1);
                }

                yield return string.Empty;
                yield return "<Directory \"${HTDOCS_PATH}" + route.Path + "\">";
                if (!seenParent)
                {
                    yield return "  Use NIAuthnEnableBrowsers";
                }
                yield return "  Use NIAuthnRequirePrivilege " + _storeName + " " + route.Privilege;
                yield return "</Directory>";

                // The trailing "/" keeps "/ab" from counting as a child of "/a".
                parentPaths.Add(route.Path + "/");
            }
        }

        /// <summary>
        /// Helper class for handling most of the parsing state.
        /// </summary>
        private class ParsingState
        {
            private LinkedList<ILoadError> _errors;
            public ParsingState()
            {
                FoundPrivileges = new HashSet<string>();
            }

            /// <summary>
            /// The list is created lazily, and a load with no errors returns an empty sequence
            /// rather than null.
            /// </summary>
            public IEnumerable<ILoadError> Errors => _errors ?? Enumerable.Empty<ILoadError>();

            /// <summary>
            /// List of privileges which have been declared explicitly in the privilege store.
            /// </summary>
            public HashSet<string> FoundPrivileges { get; }

            /// <summary>
            /// List of privileges defined in a definition file.
            /// Used to make sure any user defined privilege IDs follow the correct roles.
            /// </summary>
            public Dictionary<string, Privilege> DefinedPrivileges { get; set; }

            public void AddError(ILoadError error)
            {
                if (_errors == null)
                {
                    _errors = new LinkedList<ILoadError>();
                }
                _errors.AddLast(error);
            }
        }
    }
}
