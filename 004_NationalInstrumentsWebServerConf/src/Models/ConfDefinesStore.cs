/*
 * Reads one Apache-style defines file into a table of named variables and writes it back block by
 * block. Load runs the file through FileParser. ParseDefine turns each well-formed Define or
 * UnDefine line into a Variable, which is itself a committable block, and every other line into a
 * LiteralBlock, so the chain keeps the file's order. Getters and setters change those Variable
 * objects in place, so committing only asks each block for its lines. Load must run before any
 * lookup, since the table starts empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using NationalInstruments.Web.ServerConfiguration.Models.Committable;
using NationalInstruments.Web.ServerConfiguration.Properties;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    /// <summary>
    /// The server variables of one defines file: "Define NAME" (true), "UnDefine NAME" (false) and
    /// "Define NAME VALUE" (a string). Every other line is written back as it was read.
    /// </summary>
    internal class ConfDefinesStore : IServerSettingsStore
    {
        private const string DefineDirective = "Define";
        private const string UnDefineDirective = "UnDefine";

        private readonly IConfFile _conf;
        private readonly IConfFile _defaults;
        private readonly FileParser _parser;
        /// <summary>
        /// Variables by name, filled only by Load; the same objects sit in _commitChain, so a
        /// change made here shows up on commit.
        /// </summary>
        private readonly Dictionary<string, Variable> _variables;
        private LinkedList<ICommittable> _commitChain;

        public ConfDefinesStore(IConfFile conf, IConfFile defaults)
        {
            _conf = conf;
            _defaults = defaults;
            _parser = new FileParser(ApacheTokenizer.ParseLine);
            _variables = new Dictionary<string, Variable>();
            _commitChain = new LinkedList<ICommittable>();
        }

        public bool IsReadOnly => _conf.IsReadOnly;

        public IEnumerable<string> BooleanKeys => KeysOf(VariableKind.Boolean);

        public IEnumerable<string> StringKeys => KeysOf(VariableKind.String);

        public IEnumerable<string> ListKeys => KeysOf(VariableKind.List);

        public bool? GetBoolean(string key)
        {
            // Gives null both for an unknown name and for a variable of another kind; for example,
            // 'Define X a' makes GetBoolean("X") return null.
            return _variables.TryGetValue(key, out var v) && v.Kind == VariableKind.Boolean ? v.Boolean : (bool?)null;
        }

        public string GetString(string key)
        {
            return _variables.TryGetValue(key, out var v) && v.Kind == VariableKind.String ? v.Value : null;
        }

        /// <summary>
        /// Turns a string or boolean variable into a list of its whitespace-separated items for good;
        /// the list is live and is written back as the variable's one value.
        /// </summary>
        public IList<StringBuilder> GetList(string key)
        {
            if (!_variables.TryGetValue(key, out var v))
                return null;
            if (v.Kind != VariableKind.List)
            {
                // Example: a string variable 'a  b c' becomes three builders a, b and c, and Value
                // is reset to 'a b c' as the baseline GetLines compares against; a boolean
                // variable becomes an empty list.
                var items = v.Kind == VariableKind.String && v.Value != null
                    ? v.Value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                    : Array.Empty<string>();
                v.List = items.Select(i => new StringBuilder(i)).ToList();
                v.Value = string.Join(" ", items);
                // Once the kind is List, the variable leaves StringKeys and BooleanKeys, and
                // GetString and GetBoolean return null for it.
                v.Kind = VariableKind.List;
            }

            return v.List;
        }

        public void SetBoolean(string key, bool value)
        {
            // Find throws KeyNotFoundException for an unknown name or a kind mismatch, so setters
            // never add variables; Changed forces the line to be rewritten on commit.
            var v = Find(key, VariableKind.Boolean);
            v.Boolean = value;
            v.Changed = true;
        }

        public void SetString(string key, string value)
        {
            var v = Find(key, VariableKind.String);
            v.Value = value;
            v.Changed = true;
        }

        public IEnumerable<ILoadError> Load()
        {
            // The table is cleared first, so a reload does not report every variable as defined
            // twice.
            _variables.Clear();
            var errors = new List<ILoadError>();
            try
            {
                _commitChain = _parser.ParseFile(_conf, line => ParseDefine(line, errors));
            }
            catch (UnauthorizedAccessException ex) when (_conf.IsReadOnly)
            {
                // A read-only file that cannot be opened loads as empty with a warning; for a
                // writable file the access error propagates.
                _commitChain = new LinkedList<ICommittable>();
                errors.Add(new HtParseException(_conf, 0, Resources.UnableToLoadConfFileWhenReadOnlyWarning, ex,
                    Resources.UnableToLoadConfFileWhenReadOnlyDetails));
            }

            return errors;
        }

        public async Task CommitAsync()
        {
            if (_conf.IsReadOnly)
            {
                throw new InvalidOperationException(Resources.ModifyingReadOnlyConfigurationException);
            }

            await CommitToFileAsync(_conf).ConfigureAwait(false);
        }

        /// <summary>
        /// Writes this store's lines to another file.
        /// </summary>
        public Task CommitToFileAsync(IConfFile target)
        {
            // All lines are collected into a list before the write call, so every block has
            // rendered before the target is opened.
            return target.WriteAllLinesAsync(_commitChain.SelectMany(block => block.GetLines()).ToList());
        }

        public Task CommitDefaultsAsync()
        {
            // Without a defaults file this does nothing; otherwise the defaults replace the file's
            // contents, and the in-memory table is not reloaded.
            return _defaults == null ? Task.CompletedTask : _conf.CopyLinesFromAsync(_defaults);
        }

        private IEnumerable<string> KeysOf(VariableKind kind)
        {
            return _variables.Where(p => p.Value.Kind == kind).Select(p => p.Key).ToList();
        }

        private Variable Find(string key, VariableKind kind)
        {
            if (!_variables.TryGetValue(key, out var v) || v.Kind != kind)
                throw new KeyNotFoundException(string.Format(Resources.InternalErrorException_Message,
                    $"no {kind.ToString().ToLowerInvariant()} variable \"{key}\" exists"));
            return v;
        }

        private ICommittable ParseDefine(FileParser.ParsedLine line, List<ILoadError> errors)
        {
            var isDefine = string.Equals(line[0], DefineDirective, StringComparison.OrdinalIgnoreCase);
            var isUnDefine = string.Equals(line[0], UnDefineDirective, StringComparison.OrdinalIgnoreCase);
            string error = null;
            // line.Count includes the directive: Define needs 2 or 3 tokens (a name and at most
            // one value), and UnDefine exactly 2.
            if (isDefine && (line.Count < 2 || line.Count > 3))
                error = Resources.InvalidDefineLine;
            else if (isUnDefine && line.Count != 2)
                error = Resources.InvalidUnDefineLine;
            else if ((isDefine || isUnDefine) && _variables.ContainsKey(line[1]))
                error = string.Format(Resources.ConfFileVariableDefinedMultipleTimes_Key, line[1]);

            // A malformed or repeated directive is reported and then kept verbatim as a literal,
            // so the first definition of a name wins and the line is written back unchanged.
            if (error != null)
                errors.Add(new HtParseException(_conf, line.LineNumber, error, Resources.InvalidConfFileLineResolution));
            if (error != null || !(isDefine || isUnDefine))
            {
                var literal = new LiteralBlock();
                literal.AddLine(line.Line);
                return literal;
            }

            // Example: 'Define A' is a true boolean, 'UnDefine A' is a false one, and 'Define A x'
            // is a string with Value x; the raw line is kept for an unchanged write-back.
            var variable = new Variable(line.Line, line[1])
            {
                Kind = line.Count == 3 ? VariableKind.String : VariableKind.Boolean,
                Boolean = isDefine,
                Value = line.Count == 3 ? line[2] : null,
            };
            _variables.Add(variable.Name, variable);
            return variable;
        }

        private enum VariableKind
        {
            Boolean,
            String,
            List,
        }

        /// <summary>
        /// One variable's line; it is written back as read until the variable changes.
        /// </summary>
        private sealed class Variable : ICommittable
        {
            private readonly string _line;

            public Variable(string line, string name)
            {
                _line = line;
                Name = name;
            }

            public string Name { get; }

            public VariableKind Kind { get; set; }

            public bool Boolean { get; set; }

            public string Value { get; set; }

            public IList<StringBuilder> List { get; set; }

            public bool Changed { get; set; }

            public IEnumerable<string> GetLines()
            {
                // A list is compared with its items when it was made, since it changes in place.
                if (!Changed && (Kind != VariableKind.List || string.Join(" ", List) == Value))
                {
                    // Example: with the baseline 'a b', appending 'c' to the list joins to 'a b
                    // c', which differs, so a new Define line is written.
                    yield return _line;
                }
                else if (Kind == VariableKind.Boolean)
                {
                    // A changed boolean is written as a bare Define or UnDefine of the name.
                    yield return (Boolean ? DefineDirective : UnDefineDirective) + " " + Name;
                }
                else if (Kind == VariableKind.String)
                {
                    yield return DefineDirective + " " + Name + " " + ApacheTokenizer.Quote(Value);
                }
                else
                {
                    // An emptied list is written as a bare Define, which reads back on the next
                    // Load as a true boolean.
                    yield return List.Count == 0
                        ? DefineDirective + " " + Name
                        : DefineDirective + " " + Name + " " + ApacheTokenizer.Quote(string.Join(" ", List));
                }
            }
        }
    }
}
