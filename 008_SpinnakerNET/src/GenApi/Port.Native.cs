using System;

namespace SpinnakerNET.GenApi
{
    public abstract partial class Port
    {
        /// <summary>
        /// Creates an owned native port whose reads and writes call this object's Read and Write.
        /// </summary>
        protected unsafe Port()
        {
            portHandle = (Spinnaker.GenApi.IPort*)Helper.NativeMethods.@new(24uL);
            Spinnaker.GenApi.IPort.Construct(portHandle, this);
            managed = true;
        }
    }
}
