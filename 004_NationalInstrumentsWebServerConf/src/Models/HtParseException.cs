using System;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    /// <summary>
    /// A load error of a configuration file, with the file, the 1-based line (0 for the whole file)
    /// and the way to resolve it.
    /// </summary>
    public class HtParseException : Exception, ILoadError
    {
        public HtParseException(string message, Exception inner = null, string resolution = null, IConfFile file = null)
            : base(message, inner)
        {
            Resolution = resolution;
            FilePath = file?.Path;
        }

        public HtParseException(IConfFile file, int line, string message, string resolution)
            : this(file, line, message, null, resolution)
        {
        }

        public HtParseException(IConfFile file, int line, string message, Exception inner, string resolution)
            : this(message, inner, resolution, file)
        {
            LineNumber = line;
        }

        public string Resolution { get; }

        public string FilePath { get; }

        public int LineNumber { get; }
    }
}
