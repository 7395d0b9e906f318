using System.Collections.Generic;

namespace NationalInstruments.Web.ServerConfiguration.Models.Tls
{
    /// <summary>
    /// The chain a certificate was built with: the certificates between it and its root, and the
    /// root, as DER bytes.
    /// </summary>
    public interface ICertificateChain
    {
        bool AreIntermediariesInFile { get; }

        IReadOnlyList<byte[]> Intermediaries { get; }

        byte[] RootData { get; }

        string RootName { get; }
    }
}
