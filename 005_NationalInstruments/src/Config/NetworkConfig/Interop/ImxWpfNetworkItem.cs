/*
 * Declares an IUnknown-based COM interface, identified by its GUID, that reports the number of
 * network adapters and returns native pointers to per-adapter property bags and to a new bag for
 * saving.
 */
using NationalInstruments.Config.NetworkConfig.Interop;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace NationalInstruments.Config.NetworkConfig.Interop
{
    /// <summary>
    /// COM interfaces for interop with the native shared library.  These are implemented by ImxWpfNetworkItemNative.dll.
    /// </summary>

    [ComImport, Guid("336A004A-603E-4A09-8C7A-CE6182D309D8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ImxWpfNetworkItem
    {
        /// <summary>
        /// For an IUnknown-based interface the declaration order sets the vtable slots, so these
        /// three methods must keep this order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetNetworkAdapterCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.SysInt)]
        IntPtr GetNetworkPropertyBag(int adapterIndex);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.SysInt)]
        IntPtr CreateNetworkBagForSave();
    }
}
