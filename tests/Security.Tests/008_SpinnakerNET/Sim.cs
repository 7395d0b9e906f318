using System.Collections.Generic;
using System.Linq;
using Spinnaker;
using SpinnakerNET;
using Xunit;

namespace Security.Tests.Spinnaker
{
    /// <summary>Opens a system over the stand-in's layout (interfaces of camera serials; GEV unless given).</summary>
    internal static class Sim
    {
        public static ManagedSystem Open(params string[][] interfaces)
        {
            Control.Layout = interfaces.Length == 0 ? Control.DefaultLayout()
                : interfaces.Select(i => i.Select(s => new KeyValuePair<string, CameraKind>(s, CameraKind.GEV)).ToList()).ToList();
            return new ManagedSystem();
        }

        public static ManagedCamera Camera(ManagedSystem system, int index = 0)
        {
            return (ManagedCamera)system.GetCameras()[index];
        }
    }

    [CollectionDefinition("SpinnakerNET", DisableParallelization = true)]
    public class SpinnakerCollection
    {
    }
}
