using System;

namespace SpinnakerNET
{
    /// <summary>
    /// A camera; its features are reached on ManagedCamera.
    /// </summary>
    public interface IManagedCamera : IManagedCameraBase, IDisposable
    {
        void DeInit();
    }
}
