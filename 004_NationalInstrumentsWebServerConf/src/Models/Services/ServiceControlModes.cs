/*
 * Flags for ControlAsync; StopOrTerminateThenStart is 1 | 2 | 4 = 7, so it sets all three.
 */
using System;

namespace NationalInstruments.Web.ServerConfiguration.Models.Services
{
    [Flags]
    public enum ServiceControlModes
    {
        StopServer = 1,
        StartServer = 2,
        Force = 4,
        StopOrTerminateThenStart = 7
    }
}
