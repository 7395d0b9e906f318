using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
    /// <summary>
    /// The Windows Firewall policy (FirewallAPI.dll type library), as a dispatch interface with the
    /// members called here. Windows only: elsewhere the COM object cannot be created.
    /// </summary>
    [ComImport]
    [Guid("98325047-C671-4174-8D81-DEFCD3F03186")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    internal interface INetFwPolicy2
    {
        [DispId(7)]
        INetFwRules Rules { get; }
    }
}
