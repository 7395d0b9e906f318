using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
    /// <summary>
    /// The firewall's rule collection. Item of a rule that does not exist throws
    /// FileNotFoundException (HRESULT of ERROR_FILE_NOT_FOUND).
    /// </summary>
    [ComImport]
    [Guid("9C4C6277-5027-441E-AFAE-CA1F542DA009")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    internal interface INetFwRules
    {
        [DispId(2)]
        void Add([MarshalAs(UnmanagedType.Interface)] INetFwRule rule);

        [DispId(4)]
        INetFwRule Item([MarshalAs(UnmanagedType.BStr)] string name);
    }
}
