using System;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    /// <summary>
    /// A problem found while loading a store: what it is, how to resolve it and where it is.
    /// </summary>
    public interface ILoadError
    {
        string Message { get; }

        string Resolution { get; }

        string FilePath { get; }

        int LineNumber { get; }

        Exception InnerException { get; }
    }
}
