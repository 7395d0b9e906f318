using System;

namespace SpinnakerNET.GenApi
{
    public partial class Category
    {
        /// <summary>
        /// Wraps the native node behind handle; a node of another kind is refused with
        /// DynamicCastException.
        /// </summary>
        internal unsafe Category(NodeMap map, IntPtr handle) : base(map, Cast(handle, Spinnaker.GenApi.NodeKind.Category))
        {
            categoryHandle = (Spinnaker.GenApi.ICategory*)handle.ToPointer();
        }
    }
}
