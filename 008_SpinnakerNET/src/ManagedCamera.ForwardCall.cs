namespace SpinnakerNET
{
    /// <summary>
    /// Managed version of the camera class
    /// Inherits from ManagedCameraBase
    /// </summary>
    public partial class ManagedCamera : ManagedCameraBase, IManagedCamera
    {
        /// <summary>
        /// Private parameterless helper whose only action is calling coc.
        /// </summary>
        private void ForwardCall()
        {
            coc();
        }
    }
}
