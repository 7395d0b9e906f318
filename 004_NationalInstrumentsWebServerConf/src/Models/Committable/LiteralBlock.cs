using System.Collections.Generic;

namespace NationalInstruments.Web.ServerConfiguration.Models.Committable
{
    /// <summary>
    /// A configurable that renders a series of literal lines.
    /// </summary>
    internal class LiteralBlock : ICommittable
    {
        private readonly List<string> _lines;

        /// <summary>
        /// Initializes a new instance of the <see cref="LiteralBlock"/> class.
        /// </summary>
        public LiteralBlock()
        {
            _lines = new List<string>();
        }

        /// <summary>
        /// Adds a line to the config.
        /// </summary>
        /// <param name="line">The line to add.</param>
        public void AddLine(string line)
        {
            // Lines are emitted verbatim in insertion order, with no escaping or comment handling.
            _lines.Add(line);
        }

        /// <inheritdoc />
        public IEnumerable<string> GetLines()
        {
            // Returns the live list, so lines added later also appear in earlier results.
            return _lines;
        }
    }
}
