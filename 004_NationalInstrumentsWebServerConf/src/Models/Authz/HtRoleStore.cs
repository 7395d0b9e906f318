/*
 * Reads a colon-separated role file of "r" mapping lines and "d" description lines into a
 * dictionary of roles, seeded with three built-in roles, and writes it back. Load turns each
 * parsed line into a committable block kept in a chain. Blocks keep only role ids and read the
 * shared role dictionary when written, so changes made through Roles after Load show up on commit.
 * CommitAsync writes the chain back with mapping output placed before descriptions. At the same
 * time it writes the admins role's mappings as camel-case JSON to a second file. Load must run
 * before Roles or CommitAsync is used.
 */
using NationalInstruments.Web.ServerConfiguration.Models.Committable;
using NationalInstruments.Web.ServerConfiguration.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace NationalInstruments.Web.ServerConfiguration.Models.Authz
{
    public class HtRoleStore : IRoleStore
    {
        /// <summary>
        /// Ids of the three roles that ResetToDefaultRoles adds on every load.
        /// </summary>
        private const string AdminsRoleName = "admins";
        private const string EveryoneRoleName = "everyone";
        private const string UsersRoleName = "users";

        /// <summary>
        /// Role name written for every entry in the JSON file.
        /// </summary>
        private const string ServerAdministratorRoleName = "Super User";
        /// <summary>
        /// Single top-level key of the JSON object written by CommitJsonStoreFileAsync.
        /// </summary>
        private const string RoleMappingsJsonKey = "authMappings";

        /// <summary>
        /// Set by Load and never cleared; Roles and CommitAsync refuse to work until it is true.
        /// </summary>
        private bool _loaded;
        /// <summary>
        /// Replaced on every load; its order is the order in which lines are written back.
        /// </summary>
        private LinkedList<ICommittable> _commitChain;

        private readonly FileParser _parser;

        private readonly IConfFile _defaultsFile;
        private readonly IConfFile _storeFile;
        private readonly IConfFile _storeJsonFile;
        private readonly IWindowsObjectFactory _windowsObjectFactory;


        /// <summary>
        /// One instance, shared by reference with every committable block.
        /// </summary>
        private readonly Dictionary<string, Role> _roles;

        public HtRoleStore(IConfFile storeFile, IConfFile defaultsFile, IConfFile storeJsonFile, IWindowsObjectFactory windowsObjectFactory)
        {
            _storeFile = storeFile;
            _storeJsonFile = storeJsonFile;
            _defaultsFile = defaultsFile;
            _windowsObjectFactory = windowsObjectFactory;

            _parser = new FileParser(HtTokenizer.ParseLine);

            _loaded = false;
            _commitChain = new LinkedList<ICommittable>();
            _roles = new Dictionary<string, Role>();
        }

        #region Loading/Parsing
        /// <summary>
        /// Provider token for each mapping type, used as the third field of an "r" line both when
        /// reading and when writing.
        /// </summary>
        static readonly IReadOnlyDictionary<MappingType, string> MappingProviders = new Dictionary<MappingType, string>()
        {
            { MappingType.User, "user" },
            { MappingType.LdapGroup, "ldap-group" },
            { MappingType.LdapUser,  "ldap-user" },
            { MappingType.LdapAttribute, "ldap-attribute" },
            { MappingType.WindowsGroup, "windows-group" },
            { MappingType.WindowsGroupName, "windows-groupname" },
            { MappingType.WindowsUser, "windows-user" },
        };

        /// <summary>
        /// Reverse lookup used while parsing; ToDictionary throws on a duplicate key, so the
        /// provider strings above must stay distinct.
        /// </summary>
        static readonly IReadOnlyDictionary<string, MappingType> ProviderMappingTypes = MappingProviders.ToDictionary(pair => pair.Value, pair => pair.Key);

        /// <summary>
        /// Per-load scratch state: collected errors, role ids whose mappings the file's blocks write,
        /// and where the first description line sits.
        /// </summary>
        private class ParsingState
        {
            /// <summary>
            /// Created lazily on the first error; Errors returns an empty sequence until then.
            /// </summary>
            LinkedList<ILoadError> _errors;
            readonly HashSet<string> _originalRoleMappings;

            public ParsingState()
            {
                _originalRoleMappings = new HashSet<string>();
            }

            public IEnumerable<ILoadError> Errors { get => _errors ?? Enumerable.Empty<ILoadError>(); }

            public ISet<string> OriginalRoleMappings { get => _originalRoleMappings; }

            public bool HasMisplacedDescription { get; set; }

            public ICommittable FirstDescription { get; set; }

            public void AddError(ILoadError error)
            {
                if (_errors == null)
                {
                    _errors = new LinkedList<ILoadError>();
                }

                _errors.AddLast(error);
            }

            public bool AddMapping(string id)
            {
                return _originalRoleMappings.Add(id);
            }
        }

        /// <summary>
        /// Parses "r:id:provider:members". It returns one of three things: a commented-out error
        /// block, a RoleMappingLines block for a role's first mapping, or EmptyBlock. Parsed
        /// mappings are added to the role in _roles, and the role is created when the id is new.
        /// </summary>
        private ICommittable HandleRoleLine(ParsingState state, FileParser.ParsedLine line)
        {
            // Missing fields become empty strings, so the checks below reject the line instead of
            // indexing past its end.
            var id = line.Count > 1 ? line[1] : string.Empty;
            var provider = line.Count > 2 ? line[2] : string.Empty;

            if (string.IsNullOrWhiteSpace(id))
            {
                return CommentLoadError(state, line,
                    Resources.InvalidRoleMappingResolution, Resources.RoleMappingEntryRequiresIDWarning);
            }

            MappingType mappingType;
            // An empty or unrecognised provider field fails here.
            if (!ProviderMappingTypes.TryGetValue(provider, out mappingType))
            {
                return CommentLoadError(state, line,
                    Resources.UnknownRoleMappingTypeResolution, string.Format(Resources.RoleMappingEntryHasUnknownTypeWarning_ID_Type, id, provider));
            }

            Role role;
            // With the defaults, this rejects mapping lines for "users" and "everyone"; the line
            // survives as a comment.
            if (_roles.TryGetValue(id, out role) && !role.CanHaveMappings)
            {
                return CommentLoadError(state, line,
                    Resources.RoleCannotHaveMappingsResolution, string.Format(Resources.RoleCannotHaveMappingsWarning_ID, id));
            }

            // Rejoins everything after the provider with colons, so an argument that contains
            // colons is kept whole; for example "r:admins:ldap-group:cn=a:b" gives "cn=a:b".
            var rest = string.Join(":", line.AllElements.Skip(3));

            var parsedMappings = new List<Mapping>();

            switch (mappingType)
            {
                case MappingType.WindowsUser:
                case MappingType.LdapAttribute:
                case MappingType.LdapUser:
                case MappingType.User:
                    {
                        bool isLdapAttributeMapping = mappingType == MappingType.LdapAttribute;
                        IEnumerable<string> members;
                        try
                            {
                                // User-like types may list several members in one line; a parse
                                // failure, including the ldap-attribute check below, turns the
                                // whole line into a commented error.
                                members = HtTokenizer.ParseList(rest,
                                        (string preQuoteMemberString) => IsValidQuotingStartingPoint(isLdapAttributeMapping, preQuoteMemberString),
                                        (string member) =>
                                        {
                                            if (isLdapAttributeMapping && !IsLdapAttributeMappingValid(member))
                                            {
                                                // Thrown from inside the per-member callback so that
                                                // it lands in the catch below along with the
                                                // tokenizer's own errors.
                                                throw new HtParseException(_storeFile, line.LineNumber, string.Format(Resources.LdapAttributeMappingMissingKeyValueWarning_ID, id),
                                                    Resources.LdapAttributeMappingMissingKeyValueResolution);
                                            }
                                        });
                            }
                        catch (HtParseException e)
                            {
                                return CommentLoadError(state, line, e);
                            }

                        foreach (var member in members)
                            {
                                parsedMappings.Add(new Mapping(mappingType, member));
                            }
                        break;
                    }
                // Group types take the whole remaining text as one argument, without splitting.
                case MappingType.WindowsGroup:
                case MappingType.WindowsGroupName:
                case MappingType.LdapGroup:
                    parsedMappings.Add(new Mapping(mappingType, rest));
                    break;
                default:
                    throw new InvalidOperationException(string.Format(Resources.InternalErrorException_Message,
                        $"Unknown mapping type {mappingType}"));
            }

            // A new role is created only when the line yields at least one member; otherwise role
            // may stay null, and the loop below does not run.
            if (role == null && parsedMappings.Any())
            {
                role = new Role(id, "", null, BuiltInRoleType.None, true);
                _roles.Add(role.Id, role);
            }

            ICommittable block = EmptyBlock.Instance;
            foreach (var mapping in parsedMappings)
            {
                role.Mappings.Add(mapping);
                // Only the role's first mapping gets a RoleMappingLines block, which writes every
                // mapping of that role. Later lines for the same role return an empty block, so
                // mappings are merged on rewrite. The id is recorded only with that block, so
                // NewRoleBlock still writes a role whose lines were all rejected or empty.
                if (role.Mappings.Count == 1)
                {
                    state.AddMapping(id);
                    block = new RoleMappingLines(role, _roles);
                }
            }

            // A mapping line that follows description lines marks them as misplaced; the next
            // description line then becomes FirstDescription again.
            if (state.FirstDescription != null)
            {
                state.FirstDescription = null;
                state.HasMisplacedDescription = true;
            }

            return block;
        }

        /// <summary>
        /// Decides whether a quote may start after the given member prefix. For ldap-attribute, a
        /// quote is allowed only right after the single '=', as in cn="a b". An empty prefix makes
        /// IndexOf return -1, which equals Length - 1, so the count check is what rejects it. For
        /// other types, a quote may only open a member.
        /// </summary>
        private static bool IsValidQuotingStartingPoint(bool isLdapMapping, string preQuoteMemberString)
        {
            if (isLdapMapping)
            {
                if(preQuoteMemberString.IndexOf('=') == preQuoteMemberString.Length - 1)
                {
                    return preQuoteMemberString.Count(x => x == '=') == 1;
                }
                return false;
            }
            else
            {
                return preQuoteMemberString.Length == 0;
            }
        }

        /// <summary>
        /// Requires an '=' that is not the first character: "x=" passes with an empty value, while
        /// "=x" and "x" fail.
        /// </summary>
        private static bool IsLdapAttributeMappingValid(string ldapAttributeMapping)
        {
            var idxOfAttributeSeparator = ldapAttributeMapping.IndexOf('=');
            return idxOfAttributeSeparator != 0 && idxOfAttributeSeparator != -1;
        }

        /// <summary>
        /// Parses "d:id:text" and sets the role's description, creating a role with mappings
        /// allowed when the id is new. It also overwrites the description of a built-in role.
        /// </summary>
        private ICommittable HandleDescLine(ParsingState state, FileParser.ParsedLine line)
        {
            var id = line.Count > 1 ? line[1] : string.Empty;

            if (string.IsNullOrWhiteSpace(id))
            {
                return CommentLoadError(state, line, Resources.InvalidRoleDescriptionEntryResolution, Resources.InvalidRoleDescriptionWarning);
            }

            // Colons inside the description are rejoined, as for mapping arguments.
            var rest = string.Join(":", line.AllElements.Skip(2));

            Role role;
            if (_roles.TryGetValue(id, out role))
            {
                role.Description = rest;
            }
            else
            {
                _roles.Add(id, new Role(id, rest, null, BuiltInRoleType.None, true));
            }

            // The block keeps only the id, so the description current at commit time is what gets
            // written.
            var desc = new DescriptionLine(line.LineNumber, id, _roles);

            if (state.FirstDescription == null)
            {
                state.FirstDescription = desc;
            }

            return desc;
        }

        /// <summary>
        /// Keeps a rejected line in the rewritten file as two comment lines, the resolution text
        /// and then the original line, and records the error.
        /// </summary>
        private ICommittable CommentLoadError(ParsingState state, FileParser.ParsedLine line, string reason, string message)
        {
            return CommentLoadError(state, line, new HtParseException(_storeFile, line.LineNumber, message, reason));
        }

        private ICommittable CommentLoadError(ParsingState state, FileParser.ParsedLine line, HtParseException exception)
        {
            var block = new LiteralBlock();
            block.AddLine(HtTokenizer.Comment(exception.Resolution));
            block.AddLine(HtTokenizer.Comment(line.Line));

            state.AddError(exception);

            return block;
        }

        private void ResetToDefaultRoles()
        {
            // Each load starts over from these three roles, so changes made in memory before a
            // reload are discarded. Only admins can hold mappings.
            _roles.Clear();

            _roles.Add(AdminsRoleName, new Role(AdminsRoleName, Resources.AdminsRoleDescription, null, BuiltInRoleType.Admins, true));
            _roles.Add(UsersRoleName, new Role(UsersRoleName, Resources.UsersRoleDescription, null, BuiltInRoleType.Users, false));
            _roles.Add(EveryoneRoleName, new Role(EveryoneRoleName, Resources.EveryoneRoleDescription, null, BuiltInRoleType.Everyone, false));
        }

        public bool IsReadOnly => _storeFile.IsReadOnly;

        public IEnumerable<ILoadError> Load()
        {
            // Both sources are loaded and their errors concatenated; _loaded becomes true even
            // when errors were found.
            var loadErrors = LoadHtStoreFile();
            var jsonLoadErrors = LoadJsonRoleMappingsFile();

            _loaded = true;
            return loadErrors.Concat(jsonLoadErrors);
        }

        private IEnumerable<ILoadError> LoadHtStoreFile()
        {
            ResetToDefaultRoles();

            var state = new ParsingState();

            _commitChain = _parser.ParseFile(_storeFile, line =>
            {
                // The first field selects the handler; any other value is kept as a commented
                // error.
                var type = line[0];
                switch (type)
                {
                    case "r":
                        return HandleRoleLine(state, line);
                    case "d":
                        return HandleDescLine(state, line);
                    default:
                        return CommentLoadError(state, line,
                            Resources.InvalidRoleFileEntryTypeResolution, string.Format(Resources.InvalidRoleFileEntryTypeWarning_Type, type));
                }
            });

            // Moves every description line that sits above a mapping line to the end of the
            // chain. The walk stops at the saved node or at the original last node, so nodes moved
            // to the end are never visited again.
            if (state.HasMisplacedDescription)
            {
                // Example: the chain [d:A, r:A, d:B] leaves FirstDescription as d:B. d:A is moved
                // to the end with a warning, and the walk stops at d:B, giving [r:A, d:B, d:A].
                // When FirstDescription is null, the walk stops at the last node.
                LinkedListNode<ICommittable> end = _commitChain.Last;
                LinkedListNode<ICommittable> node = _commitChain.First;
                while (node != null && node != end)
                {

                    if (node.Value == state.FirstDescription)
                    {
                        break;
                    }

                    // Next is read before the node is moved, because AddLast makes the moved
                    // node's Next null.
                    LinkedListNode<ICommittable> next = node.Next;
                    var desc = node.Value as DescriptionLine;

                    if (desc != null)
                    {
                        _commitChain.Remove(node);
                        _commitChain.AddLast(node);

                        state.AddError(new HtParseException(_storeFile, desc.LineNumber,
                            string.Format(Resources.RoleDescriptionAboveMappingWarning_ID, desc.ID),
                            Resources.RoleDescriptionAboveMappingResolution));
                    }

                    node = next;
                }
            }

            // Snapshot taken after parsing, so only roles added later get lines from
            // NewDescriptionBlock. A built-in role has its description written only if the file
            // had a "d" line for it.
            var originalIds = new HashSet<string>(_roles.Keys);
            _commitChain.AddLast(new NewRoleBlock(state.OriginalRoleMappings, _roles));
            _commitChain.AddLast(new NewDescriptionBlock(originalIds, _roles));

            return state.Errors;
        }

        private IEnumerable<ILoadError> LoadJsonRoleMappingsFile()
        {
            if (!File.Exists(_storeJsonFile.Path))
            {
                return new HtParseException[] { new HtParseException(_storeJsonFile, 0, Resources.ConfigurationSummaryMissingWarning, Resources.ConfigurationSummaryMissingResolution) };
            }
            return Enumerable.Empty<ILoadError>();
        }
        #endregion

        #region Committing

        /// <summary>
        /// Writes every mapping of one role at commit time. User, windows-user, ldap-user and
        /// ldap-attribute members are merged into one line per type, separated by spaces. Each
        /// group mapping gets its own line. Sorting makes duplicates adjacent, so each distinct
        /// type and argument pair is written once.
        /// </summary>
        private class RoleMappingLines : ICommittable, IComparer<Mapping>
        {
            readonly string _roleId;
            readonly IDictionary<string, Role> _allRoles;

            public RoleMappingLines(Role r, IDictionary<string, Role> allRoles)
            {
                _roleId = r.Id;
                _allRoles = allRoles;
            }

            public IEnumerable<string> GetLines()
            {
                // A role removed from the dictionary after load writes nothing, so its lines
                // disappear from the file.
                if (_allRoles.ContainsKey(_roleId))
                {
                    Mapping prev = null;

                    IComparer<Mapping> comparer = this;
                    var orderedMappings = _allRoles[_roleId].Mappings.OrderBy(m => m, comparer);
                    var mergedMappings = new Dictionary<MappingType, StringBuilder>();

                    foreach (var mapping in orderedMappings)
                    {
                        // Prev starts as null, which compares lower than any mapping, so the first
                        // mapping is always written and later exact duplicates are skipped.
                        if (comparer.Compare(prev, mapping) != 0)
                        {
                            StringBuilder existingMappingBuilder;
                            var arg = mapping.MappingArg;
                            switch (mapping.MappingType)
                            {
                                case MappingType.WindowsUser:
                                case MappingType.LdapUser:
                                case MappingType.User:
                                    if (mergedMappings.TryGetValue(mapping.MappingType, out existingMappingBuilder))
                                    {
                                        existingMappingBuilder.Append(" ");
                                    }
                                    else
                                    {
                                        existingMappingBuilder = new StringBuilder();
                                        mergedMappings.Add(mapping.MappingType, existingMappingBuilder);
                                    }
                                    existingMappingBuilder.Append(HtTokenizer.EscapeString(arg));
                                    break;
                                case MappingType.LdapAttribute:
                                    if (mergedMappings.TryGetValue(MappingType.LdapAttribute, out existingMappingBuilder))
                                    {
                                        existingMappingBuilder.Append(" ");
                                    }
                                    else
                                    {
                                        existingMappingBuilder = new StringBuilder();
                                        mergedMappings.Add(MappingType.LdapAttribute, existingMappingBuilder);
                                    }
                                    // Needs an '=' in the argument, as parsing required; the key
                                    // before the first '=' is written unescaped and only the value
                                    // is escaped.
                                    int idxOfLdapAttributeSeparator = arg.IndexOf('=');
                                    string attributeKey = arg.Substring(0, idxOfLdapAttributeSeparator);
                                    string attributeValue = idxOfLdapAttributeSeparator == arg.Length ? "" : arg.Substring(idxOfLdapAttributeSeparator + 1);
                                    existingMappingBuilder.Append(attributeKey + "=" + HtTokenizer.EscapeString(attributeValue));
                                    break;
                                case MappingType.WindowsGroup:
                                case MappingType.WindowsGroupName:
                                case MappingType.LdapGroup:
                                    // Group lines are yielded while the loop runs, so they come
                                    // out before the merged lines yielded after it.
                                    yield return $"r:{_roleId}:{MappingProviders[mapping.MappingType]}:{arg}";
                                    break;
                                default:
                                    throw new InvalidOperationException(string.Format(Resources.InternalErrorException_Message,
                                        $"Unknown mapping type {mapping.MappingType}"));
                            }

                            prev = mapping;
                        }
                    }

                    // Example: user "a", user "b", user "a" and ldap-group "g" produce
                    // "r:id:ldap-group:g" and then "r:id:user:a b", with the escaped forms of the
                    // members.
                    foreach (var singleTypeMapping in mergedMappings)
                    {
                        yield return $"r:{_roleId}:{MappingProviders[singleTypeMapping.Key]}:{singleTypeMapping.Value}";
                    }
                }
            }

            /// <summary>
            /// Null sorts first. The enum order of MappingType sets the output order, and ties are
            /// broken by culture-sensitive string comparison of the argument.
            /// </summary>
            int IComparer<Mapping>.Compare(Mapping x, Mapping y)
            {
                if (x == y)
                {
                    return 0;
                }

                if (x == null)
                {
                    return -1;
                }

                if (y == null)
                {
                    return 1;
                }

                int typeCompare = x.MappingType.CompareTo(y.MappingType);
                if (typeCompare == 0)
                {
                    typeCompare = x.MappingArg.CompareTo(y.MappingArg);
                }

                return typeCompare;
            }
        }

        /// <summary>
        /// Written back in the position of the file's "d" line; writes nothing once the role is
        /// removed. LineNumber is used only for the misplaced-description warning.
        /// </summary>
        private class DescriptionLine : ICommittable
        {
            public DescriptionLine(int lineNumber, string roleId, IDictionary<string, Role> allRoles)
            {
                ID = roleId;
                _allRoles = allRoles;
                LineNumber = lineNumber;
            }

            public string ID { get; }
            readonly IDictionary<string, Role> _allRoles;

            public int LineNumber { get; }

            public IEnumerable<string> GetLines()
            {
                if (_allRoles.ContainsKey(ID))
                {
                    yield return $"d:{ID}:{_allRoles[ID].Description}";
                }
            }
        }

        private class NewRoleBlock : ICommittable
        {
            readonly ISet<string> _originalIds;
            readonly IDictionary<string, Role> _allRoles;

            public NewRoleBlock(ISet<string> originalIds, IDictionary<string, Role> allRoles)
            {
                _originalIds = originalIds;
                _allRoles = allRoles;
            }

            /// <summary>
            /// Writes mappings for roles that had no accepted mapping line when the file was read,
            /// including roles added after load.
            /// </summary>
            public IEnumerable<string> GetLines()
            {
                var idsToAdd = new HashSet<string>(_allRoles.Keys);
                idsToAdd.ExceptWith(_originalIds);

                // Skips roles that cannot have mappings or have none, then reuses RoleMappingLines
                // for the others.
                return from id in idsToAdd select _allRoles[id]
                       into role where role.CanHaveMappings && role.Mappings.Count > 0
                       from line in new RoleMappingLines(role, _allRoles).GetLines()
                       select line;
            }
        }

        /// <summary>
        /// Writes "d" lines for roles that did not exist when loading finished, such as roles added
        /// through Roles.
        /// </summary>
        private class NewDescriptionBlock : ICommittable
        {
            readonly ISet<string> _originalIds;
            readonly IDictionary<string, Role> _allRoles;

            public NewDescriptionBlock(ISet<string> originalIds, IDictionary<string, Role> allRoles)
            {
                _originalIds = originalIds;
                _allRoles = allRoles;
            }

            public IEnumerable<string> GetLines()
            {
                foreach (var id in _allRoles.Keys)
                {
                    if (!_originalIds.Contains(id))
                    {
                        yield return $"d:{id}:{_allRoles[id].Description}";
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the file from the chain. Comment blocks and descriptions are appended. Mapping
        /// output is inserted at insertPoint, which stops growing once a description has been
        /// written. Example: [comment, r:A, d:A, comment2, NewRoleBlock with B] gives comment, r:A,
        /// r:B, d:A, comment2.
        /// </summary>
        private async Task CommitHtRoleStoreFileAsync()
        {
            var lines = new List<string>();

            var insertPoint = 0;
            var descriptionWritten = false;

            foreach (var block in _commitChain)
            {
                foreach (var line in block.GetLines())
                {
                    if (block is DescriptionLine || block is NewDescriptionBlock)
                    {
                        //Those blocks are at the end after reorganization, so we don't want to insert after them.
                        lines.Add(line);
                        descriptionWritten = true;
                    }
                    else if (block is LiteralBlock)
                    {
                        lines.Add(line);
                        if (!descriptionWritten)
                        {
                            insertPoint++;
                        }
                    }
                    else
                    {
                        // Before any description, insertPoint equals lines.Count, so this works as
                        // an append.
                        lines.Insert(insertPoint++, line);
                    }
                }
            }

            await _storeFile.WriteAllLinesAsync(lines).ConfigureAwait(false);
        }

        /// <summary>
        /// Only the admins role goes into the JSON file.
        /// </summary>
        private Task CommitJsonStoreFileAsync()
        {
            var admins = GetMappingsFromRole(AdminsRole);
            return WriteRoleMappingsToJsonFile(admins);
        }

        /// <summary>
        /// Builds one entry per admins mapping, each with the "Super User" role. User and
        /// windows-user arguments are looked up by SID and replaced with the account name; other
        /// types keep their argument. Returns an empty list for a null role or null mappings.
        /// </summary>
        private List<AuthMapping> GetMappingsFromRole(Role role)
        {
            List<AuthMapping> roleMappings = new List<AuthMapping>();
            if (role == null || role.Mappings == null) return roleMappings;

            foreach (var mapping in role.Mappings)
            {
                var mappingArg = mapping.MappingArg;
                MappingType mappingType = mapping.MappingType;
                if (mappingArg == "admin" && mappingType == MappingType.User)
                {
                    // Special case for "admin" user since they don't actually have a sid and we don't want to write that to file.
                    continue;
                }
                if (mappingType == MappingType.User || mappingType == MappingType.WindowsUser)
                {
                    mappingArg = GetAssociatedWindowsAccountName(mapping.MappingArg);
                }

                // There are some rare case where this will end up as null and we'll get a SererAdmin with an empty MappingArg.
                if (!String.IsNullOrEmpty(mappingArg))
                {
                    AuthMappingSelector selector = new AuthMappingSelector(mappingType, mappingArg);
                    AuthMapping authMapping = new AuthMapping(mappingType, selector, ServerAdministratorRoleName);
                    roleMappings.Add(authMapping);
                }
            }

            return roleMappings;
        }

        /// <summary>
        /// The factory's result is used directly, and only its Name is read.
        /// </summary>
        private string GetAssociatedWindowsAccountName(string sid)
        {
            WindowsObject adObject = _windowsObjectFactory.GetObjectFromSid(sid);
            return adObject.Name;
        }

        private Task WriteRoleMappingsToJsonFile(List<AuthMapping> authMappings)
        {
            string serializedRoleMappings = GetSerializedAuthMappings(authMappings);
            return WriteToDestinationFile(serializedRoleMappings);
        }

        /// <summary>
        /// Produces an indented object holding only the "authMappings" array, with property names
        /// in camel case. For an empty list the array is empty.
        /// </summary>
        private string GetSerializedAuthMappings(List<AuthMapping> authMappings)
        {
            Dictionary<string, List<AuthMapping>> dataToWriteToFile = new Dictionary<string, List<AuthMapping>>();
            dataToWriteToFile[RoleMappingsJsonKey] = authMappings;

            DefaultContractResolver contractResolver = new DefaultContractResolver
            {
                NamingStrategy = new CamelCaseNamingStrategy()
            };

            return JsonConvert.SerializeObject(dataToWriteToFile, new JsonSerializerSettings()
            {
                ContractResolver = contractResolver,
                Formatting = Formatting.Indented
            });
        }

        /// <summary>
        /// The whole JSON text is written as one element.
        /// </summary>
        private Task WriteToDestinationFile(string serializedValue)
        {
            return _storeJsonFile.WriteAllLinesAsync(new string[]{serializedValue});
        }

        /// <summary>
        /// Reports a missing Load as a faulted task rather than throwing. The two files are written
        /// concurrently, and the returned task faults if either write fails.
        /// </summary>
        public Task CommitAsync()
        {
            if (!_loaded)
            {
                return Task.FromException(new InvalidOperationException(
                    string.Format(Resources.InternalErrorException_Message,
                        $"{nameof(HtRoleStore)} must first be loaded with {nameof(Load)}() before calling Commit()"))
                    );
            }

            return Task.WhenAll(CommitHtRoleStoreFileAsync(), CommitJsonStoreFileAsync());
        }

        /// <summary>
        /// Copies the defaults file over the store file when one was given, and always writes an
        /// empty JSON mapping list. Roles in memory are not reset.
        /// </summary>
        public Task CommitDefaultsAsync()
        {
            if (_defaultsFile == null)
            {
                return CommitDefaultJsonRoleMappingsAsync();
            }

            return Task.WhenAll(_storeFile.CopyLinesFromAsync(_defaultsFile), CommitDefaultJsonRoleMappingsAsync());
        }

        private Task CommitDefaultJsonRoleMappingsAsync()
        {
            var emptyAuthMappings = new List<AuthMapping>();
            return WriteRoleMappingsToJsonFile(emptyAuthMappings);
        }
        #endregion

        public IDictionary<string, Role> Roles
        {
            get
            {
                // Throws instead of returning the empty dictionary, because the built-in roles
                // exist only after Load.
                if (!_loaded)
                {
                    throw new InvalidOperationException(string.Format(Resources.InternalErrorException_Message,
                        $"HtPrivStore must be loaded with {nameof(Load)}() before accessing it"));
                }
                return _roles;
            }
        }

        /// <summary>
        /// These go through Roles, so they also throw before Load, and the indexer throws
        /// KeyNotFoundException if a caller removed the role.
        /// </summary>
        public Role AdminsRole { get { return Roles[AdminsRoleName]; } }
        public Role EveryoneRole { get { return Roles[EveryoneRoleName]; } }
        public Role UsersRole { get { return Roles[UsersRoleName]; } }
    }
}
