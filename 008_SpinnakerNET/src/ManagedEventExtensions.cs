namespace SpinnakerNET
{
    /// <summary>
    /// Native accessors of the given Spinnaker.Event struct.
    /// </summary>
    internal static unsafe class ManagedEventExtensions
    {
        /// <summary>
        /// The device event message being delivered, as EventName::description.
        /// </summary>
        internal static sbyte* GetDeviceEventMessage(this ref Spinnaker.Event e)
        {
            fixed (Spinnaker.Event* p = &e)
            {
                return Spinnaker.Events.Message(p);
            }
        }
    }
}
