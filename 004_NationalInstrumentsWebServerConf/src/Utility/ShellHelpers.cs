using System;
using System.Runtime.InteropServices;

namespace NationalInstruments.Web.ServerConfiguration.Utility
{
    /// <summary>
    /// Provides helper methods for running ShellExecute operations.
    /// <para />
    /// See https://msdn.microsoft.com/en-us/library/cc144180(v=VS.85).aspx
    /// </summary>
    internal static class ShellHelpers
    {
        // See https://msdn.microsoft.com/en-us/library/dd941273(v=VS.85).aspx
        private static readonly Guid IID_IShellBrowser = new Guid("000214E2-0000-0000-C000-000000000046");

        // Normally we would get this from System.Runtime.InteropServices.ComTypes.IDispatch.
        // But we don't need the rest of the interface, so we specify the type and IID directly.
        private static readonly Guid IID_IDispatch = new Guid("00020400-0000-0000-C000-000000000046");

        // See https://msdn.microsoft.com/en-us/library/windows/desktop/cc144113(v=vs.85).aspx
        private static readonly Guid CLSID_ShellWindows = new Guid("9ba05972-f6a8-11cf-a442-00a0c90a8f39");

        // See https://msdn.microsoft.com/en-us/library/aa969257(v=VS.85).aspx
        private static readonly Guid SID_STopLevelBrowser = new Guid("4C96BE40-915C-11CF-99D3-00AA004AE837");

        /// <summary>
        /// Calls ShellExecute on a file, and optionally overrides the default
        /// operation for the file.
        /// <para />
        /// See https://msdn.microsoft.com/en-us/library/cc144180(v=VS.85).aspx
        /// </summary>
        /// <param name="file">The URL or file path that ShellExecute should open.</param>
        /// <param name="operation">If not null, this is the verb that will
        /// override any default verb. Relevant verbs for this version of
        /// Windows include "edit", "explore", "find", "open" (the overridden
        /// default verb), "print".</param>
        public static void ShellExecuteFile(
            string file,
            string operation = null,
            ShellExecuteShow? show = null)
        {
            // A COM API parameter must be castable to VARIANT.
            // This includes casting to VARIANT of type VT_ERROR with
            // parameter value DISP_E_PARAMNOTFOUND.
            object emptyObject = new object();

            // Get the shell object. This is a Visual Studio term. The actual class is named "Shell.Windows".
            // This object is (at least theoretically) associated with the Windows shell and the desktop icons.
            // See https://msdn.microsoft.com/en-us/library/cc144181(v=vs.85).aspx
            // To do that, get shell folder objects (desktop), then shell windows, and then call ShellExecute on
            // the folder view object.
            using (var shellWindows = ComObject<IShellWindows>.CreateInstance(CLSID_ShellWindows))
            using (var serviceProvider = shellWindows.CallQI<IServiceProvider>(o =>
            {
                // Most COM specifications specify passing by reference. We can't use references in lambdas, which
                // in this case is OK, since the value is ignored.
                int dummy;
                // The DESKTOP class with NEEDDISPATCH asks for the desktop window's dispatch
                // object, which is then queried for IServiceProvider.
                return o.FindWindowSW(
                    ref emptyObject,
                    IntPtr.Zero,
                    ShellWindowTypeConstants.DESKTOP,
                    out dummy,
                    ShellWindowFindWindowOptions.NEEDDISPATCH);
            }))
            using (var shellBrowser = serviceProvider.CallQI<IShellBrowser>(o =>
            {
                // The top-level browser service gives the desktop's IShellBrowser, from which the
                // active view is reached.
                return o.QueryService(
                    SID_STopLevelBrowser,
                    IID_IShellBrowser);
            }))
            using (var shellView = shellBrowser.CallQI<IShellView>(o => o.QueryActiveShellView()))
            using (var dispatch = shellView.CallQI<IShellFolderViewDual>(o => o.GetItemObject(SVGIO.BACKGROUND, IID_IDispatch)))
            using (var shellDispatch = dispatch.CallQI<IShellDispatch2>(o => o.Application)) {
                // Now that we have a reference to the COM object implementing IShellDispatch2, we can call ShellExecute.
                // See https://msdn.microsoft.com/en-us/library/cc144166(v=VS.85).aspx
                shellDispatch.Object.ShellExecute(
                    file,
                    vArgs: null,
                    vDir: null,
                    vOperation: operation,
                    vShow: show);
            }
        }

        /// <summary>
        /// Similar to IOleServiceProvider from olecm.idl. However, we're
        /// marshaling the IServiceProvider interface to C#, rather than
        /// actually implementing IOleServiceProvider in the .idl file.
        /// <para />
        /// (Sort of) see https://msdn.microsoft.com/en-us/library/aa768387(v=vs.85).aspx
        /// </summary>
        [ComImport]
        [Guid("6d5140c1-7436-11ce-8034-00aa006009fa")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IServiceProvider
        {
            /// <summary>
            /// Similar to the `QueryService` method from the IOleServiceProvider interface in olecm.idl.
            /// <para />
            /// See https://msdn.microsoft.com/en-us/library/windows/desktop/ms683958(v=vs.85).aspx
            /// </summary>
            /// <param name="guidService"></param>
            /// <param name="riid"></param>
            /// <returns></returns>
            [return: MarshalAs(UnmanagedType.IUnknown)]
            object QueryService(
                [MarshalAs(UnmanagedType.LPStruct), In] Guid guidService,
                [MarshalAs(UnmanagedType.LPStruct), In] Guid riid);
        }

        /// <summary>
        /// Marshals (sort of) IShellBrowser from comcat.idl to C#.
        /// <para />
        /// See https://msdn.microsoft.com/en-us/library/dd941273(v=VS.85).aspx
        /// </summary>
        // Normally we would use IOleWindow::ContextSensitiveHelp/IOleInPlaceActiveObject::ContextSensitiveHelp,
        // and IShellBrowser::QueryActiveShellView. The methods before QueryActiveShellView fill the vtbl
        // positions covered by the placeholder below. So we don't need to call any of them. Instead
        // of defining these all as `void`, we can simply leave the interface undefined until we get to
        // QueryActiveShellView.
        [ComImport]
        [Guid("000214E2-0000-0000-C000-000000000046")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IShellBrowser
        {
            /// <summary>
            /// Equivalent to `IOleWindow::ContextSensitiveHelp(...)`,
            /// `IOleInPlaceActiveObject::ContextSensitiveHelp(...)`,
            /// `IShellBrowser::InsertMenusSB(...)`,
            /// `IShellBrowser::SetMenuSB(...)`,
            /// `IShellBrowser::RemoveMenusSB(...)`,
            /// `IShellBrowser::SetStatusTextSB(...)`,
            /// `IShellBrowser::EnableModelessSB(...)`,
            /// `IShellBrowser::TranslateAcceleratorSB`,
            /// `IShellBrowser::BrowseObject(...)`,
            /// `IShellBrowser::GetViewStateStream(...)`,
            /// `IShellBrowser::GetControlWindow(...)`,
            /// `IShellBrowser::SendControlMsg(...)`
            /// 
            /// The function parameters are all ignored because they are
            /// inconsequential - this method is just a placeholder to get to
            /// the call to <see cref="QueryActiveShellView"/>.
            /// </summary>
            void _VtblGap0_12();

            /// <summary>
            /// Marshals `QueryActiveShellView` method of `IShellBrowser` interface.
            /// <para />
            /// https://msdn.microsoft.com/en-us/library/dd941275(v=VS.85).aspx
            /// </summary>
            /// <returns></returns>
            [return: MarshalAs(UnmanagedType.IUnknown)]
            object QueryActiveShellView();
        }

        /// <summary>
        /// Represents/marshals the IShellDispatch2 interface from shobjidl.idl to C#.
        /// <para />
        /// https://msdn.microsoft.com/en-us/library/cc144167(v=VS.85).aspx
        /// </summary>
        [ComImport]
        [Guid("A4C6892C-3BA9-11d2-9DEA-00C04FB16162")]
        [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        private interface IShellDispatch2
        {
            /// <summary>
            /// Equivalent to `IShellDispatch::NameSpace`, `IShellDispatch::BrowseForFolder`,
            /// `IShellDispatch::Windows`, `IShellDispatch::Open`, `IShellDispatch::Explore`,
            /// `IShellDispatch::MinimizeAll`, `IShellDispatch::UndoMinimizeAll`,
            /// `IShellDispatch::FileRun`, `IShellDispatch::CascadeWindows`, `IShellDispatch::TileVertically`,
             /// `IShellDispatch::TileHorizontally`, `IShellDispatch::ShutdownWindows`, and
            /// `IShellDispatch2::SuspendWindows`.
            /// 
            /// The function parameters are all ignored because they are
            /// inconsequential - this method is just a placeholder to get to
            /// the call to <see cref="ShellExecute"/>.
            /// </summary>
            void _VtblGap0_24();

            /// <summary>
            /// Marshals the ShellExecute method of IShellDispatch2.
            /// <para />
            /// https://msdn.microsoft.com/en-us/library/cc144166(v=VS.85).aspx
            /// </summary>
            /// <param name="file"></param>
            /// <param name="vArgs"></param>
            /// <param name="vDir"></param>
            /// <param name="vOperation"></param>
            /// <param name="vShow"></param>
            void ShellExecute(
                string file,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vArgs,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vDir,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vOperation,
                [Optional, MarshalAs(UnmanagedType.Struct), In] object vShow);
        }

        /// <summary>
        /// Similar to IShellFolderViewDual from shldisp.tlb. However, we're
        /// marshaling the interface directly to C#.
        /// <para />
        /// (Sort of) see https://msdn.microsoft.com/en-us/library/cc144142(v=VS.85).aspx
        /// </summary>
        [ComImport]
        [Guid("E7A1AF80-4D96-11CF-960C-0080C7F4EE85")]
        [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        private interface IShellFolderViewDual
        {
            /// <summary>
            /// Marshals `Application` property of `IShellFolderViewDual`
            /// interface.
            /// <para />
            /// https://msdn.microsoft.com/en-us/library/cc144171(v=VS.85).aspx
            /// </summary>
            object Application
            {
                // The getter returns the Shell application object as IDispatch, which is then cast
                // to IShellDispatch2.
                [return: MarshalAs(UnmanagedType.IDispatch)]
                get;
            }
        }

        /// <summary>
        /// Marshals IShellView from shobjidl.idl to C#.
        /// <para />
        /// See https://msdn.microsoft.com/en-us/library/cc144179(v=VS.85).aspx
        /// See https://msdn.microsoft.com/en-us/library/windows/desktop/bb761421(v=vs.85).aspx
        /// </summary>
        // Normally we would use IOleWindow::GetWindow, IOleWindow::ContextSensitiveHelp, IShellView::TranslateAccelerator
        // IShellView::EnableModeless, IShellView::UIActivate, and IShellView::Refresh. The methods before GetItemObject
        // fill the vtbl positions covered by the placeholder below. So we don't need to call any of them. Instead
        // of defining these all as `void`, we can simply leave the interface undefined until we get to
        // GetItemObject.
        [ComImport]
        [Guid("000214E3-0000-0000-C000-000000000046")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IShellView
        {
            /// <summary>
            /// Equivalent to `IOleWindow::GetWindow`, `IOleWindow::ContextSensitiveHelp`,
            /// `IShellView::TranslateAcceleratorA`, `IShellView::EnableModeless`,
            /// `IShellView::UIActivate`, and `IShellView::Refresh`
            /// 
            /// The function parameters are all ignored because they are
            /// inconsequential - this method is just a placeholder to get to
            /// the call to GetItemObject.
            /// </summary>
            void _VtblGap0_12();

            /// <summary>
            /// Marshals GetItemObject.
            /// <para />
            /// https://msdn.microsoft.com/en-us/library/cc144181(v=VS.85).aspx
            /// </summary>
            /// <param name="uItem"></param>
            /// <param name="riid"></param>
            /// <returns></returns>
            [return: MarshalAs(UnmanagedType.IUnknown)]
            object GetItemObject(SVGIO uItem, [MarshalAs(UnmanagedType.LPStruct), In] Guid riid);
        }

        /// <summary>
        /// Marshals interface IShellWindows from shobjidl.idl to C#.
        /// </summary>
        // Normally we would use the methods GetIDsOfNames, Invoke, and get_Items. We also would be using transitive
        // inherited methods from IDispatch.
        // However, since this runs out of process, the IDL compiler thinks that it needs to marshal LPVOID's to
        // VARIANT's for type-safety. Marshaling either ways requires knowledge about the lifetime of the objects at
        // compile-time. LPVOID is too crude to resolve this, so we need to manually specify a marshaling direction in
        // C# (shown below). To do that, we need to know stack locations. The methods between IUnknown and
        // FindWindowSW fill the vtbl[0]-[7] stack positions. Those stack positions don't exist in this interface, and
        // filling them can be as easy as an ignored [void] placeholder method.
        // Reference:
        // http://dlang.org/interfaceToC.html#3.2.3_in-proc_ole_32_calling_conventions
        [ComImport]
        [Guid("85CB6900-4D95-11CF-960C-0080C7F4EE85")]
        [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        private interface IShellWindows
        {
            /// <summary>
            /// Equivalent to `IDispatch::GetTypeInfoCount()`,
            /// `IDispatch::GetTypeInfo()`, `IDispatch::GetIDsOfNames()`,
            /// `IDispatch::Invoke()`, and `IShellWindows::get_Item()`
            /// 
            /// The function parameters are all ignored because they are
            /// inconsequential - this method is just a placeholder to get to
            /// the call to <see cref="FindWindowSW"/>.
            /// </summary>
            void _VtblGap0_8();

            /// <summary>
            /// Physically marshals FindWindowSW with tagVariant type marshaling
            /// <para />
            /// See https://msdn.microsoft.com/en-us/library/windows/desktop/cc144057(v=vs.85).aspx#vtbl_index_8
            /// </summary>
            /// <param name="pvarLoc"></param>
            /// <param name="v"></param>
            /// <param name="swClass"></param>
            /// <param name="phwnd"></param>
            /// <param name="swfwOptions"></param>
            /// <returns></returns>
            [return: MarshalAs(UnmanagedType.IDispatch)]
            object FindWindowSW(
                [MarshalAs(UnmanagedType.Struct), In] ref object pvarLoc,
                IntPtr pvarLocRoot,
                ShellWindowTypeConstants swClass,
                out int phwnd,
                ShellWindowFindWindowOptions swfwOptions);
        }

        // See https://msdn.microsoft.com/en-us/library/windows/desktop/ee332367(v=vs.85).aspx
        [Flags]
        private enum SVGIO : uint
        {
            /// <summary>
            /// Equivalent to SVGIO_DESKTOP
            /// </summary>
            BACKGROUND = 0x00000000,

            /// <summary>
            /// Only BACKGROUND is used; the other values mirror the SVGIO constants.
            /// </summary>
            SELECTION = 0x00000001,
            ALLVIEW = 0x00000002,
            CHECKED = 0x00000003,
            FLAG_VIEWORDER = 0x80000000
        }

        // See https://msdn.microsoft.com/en-us/library/windows/desktop/bb774046(v=vs.85).aspx
        [Flags]
        private enum ShellWindowFindWindowOptions
        {
            /// <summary>
            /// NEEDDISPATCH makes FindWindowSW return the window's dispatch object and not just its
            /// handle.
            /// </summary>
            NEEDDISPATCH = 0x00000001,
            INCLUDEPENDING = 0x00000002,
            COOKIEPASSED = 0x00000004
        }

        // See https://msdn.microsoft.com/en-us/library/windows/desktop/cc144057(v=vs.85).aspx
        [Flags]
        private enum ShellWindowTypeConstants
        {
            EXPLORER = 0x00000000,
            BROWSER = 0x00000001,
            THIRDPARTY = 0x00000002,
            CALLBACK = 0x00000004,
            /// <summary>
            /// DESKTOP selects the desktop shell window, whose view hosts the background item
            /// object.
            /// </summary>
            DESKTOP = 0x00000008
        }
    }
}
