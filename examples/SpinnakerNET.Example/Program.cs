using System;
using SpinnakerNET;

namespace SpinnakerNET.Example
{
    /// <summary>
    /// Lists the cameras, sets the first camera's width and reads it back.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            using (var system = new ManagedSystem())
            {
                ManagedCameraList cameras = system.GetCameras();
                Console.WriteLine("Cameras: " + cameras.Count);
                var camera = (ManagedCamera)cameras[0];
                Console.WriteLine("Serial: " + camera.TLDevice.DeviceSerialNumber.Value);
                long width = camera.Width.Value;
                camera.Width.Value = 320;
                Console.WriteLine("Width: " + width + " -> " + camera.Width.Value);
                camera.DeInit();
            }
        }
    }
}
