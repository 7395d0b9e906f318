using System;

namespace NationalInstruments.Web.ServerConfiguration.ViewModels.Tls
{
    /// <summary>
    /// Kinds of this machine's names put in a self-signed certificate.
    /// </summary>
    [Flags]
    public enum DetectedNameTypes
    {
        None = 0,
        Hostnames = 1,
        Addresses = 2,
        Localhost = 4,
        All = 7
    }
}
