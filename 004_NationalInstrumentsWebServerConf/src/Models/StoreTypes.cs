using System;

namespace NationalInstruments.Web.ServerConfiguration.Models
{
    /// <summary>
    /// Groups of stores that are saved together.
    /// </summary>
    [Flags]
    public enum StoreTypes
    {
        None = 0,
        Settings = 1,
        Certificates = 2,
        Roles = 4,
        Users = 8,
        Privileges = 16,
        SystemSettings = 32,
        All = 63
    }
}
