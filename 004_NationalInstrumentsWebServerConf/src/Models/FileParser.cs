using System;
using System.Collections.Generic;
using NationalInstruments.Web.ServerConfiguration.Models.Committable;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    /// <summary>
    /// Turns a file into a chain of blocks that regenerate it. Lines the tokenizer gives no tokens
    /// for (comments, blanks) stay as literal blocks; the others go to the handler.
    /// </summary>
    internal class FileParser
    {
        private readonly Func<string, string[]> _tokenizer;

        public FileParser(Func<string, string[]> tokenizer)
        {
            _tokenizer = tokenizer;
        }

        public delegate ICommittable ContentHandler(ParsedLine line);

        public LinkedList<ICommittable> ParseFile(IConfFile file, ContentHandler handler)
        {
            var chain = new LinkedList<ICommittable>();
            var lineNumber = 0;
            foreach (var line in file.ReadLines())
            {
                lineNumber++;
                var tokens = _tokenizer(line);
                if (tokens == null)
                {
                    var literal = new LiteralBlock();
                    literal.AddLine(line);
                    chain.AddLast(literal);
                }
                else
                {
                    chain.AddLast(handler(new ParsedLine(tokens, lineNumber, line)));
                }
            }

            return chain;
        }

        /// <summary>
        /// The tokens of one line, with its 1-based number and its text.
        /// </summary>
        public sealed class ParsedLine
        {
            private readonly string[] _elements;

            public ParsedLine(string[] elements, int lineNumber, string line)
            {
                _elements = elements;
                LineNumber = lineNumber;
                Line = line;
            }

            public int Count => _elements.Length;

            public string this[int index] => _elements[index];

            public IEnumerable<string> AllElements => _elements;

            public int LineNumber { get; }

            public string Line { get; }
        }
    }
}
