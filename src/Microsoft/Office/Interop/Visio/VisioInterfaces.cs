/*
 * Declares a local COM interop view of the Visio application interface and of one window event
 * delegate. TypeIdentifier marks both so the runtime treats them as equivalent to the matching
 * Visio type-library types. Only the members listed here can be called through this interface, and
 * the runtime implements each getter and method by dispatching to the COM object.
 */
namespace Microsoft.Office.Interop.Visio
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("000D0700-0000-0000-C000-000000000046"), TypeIdentifier, DefaultMember("ActiveDocument")]
    public interface IVApplication
    {
        /// <summary>
        /// DispId 0 together with DefaultMember makes ActiveDocument the default property, and the
        /// result is marshalled as a COM interface.
        /// </summary>
        [DispId(0)]
        Document ActiveDocument { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// The command identifier is a 16-bit value passed in only, and nothing is returned.
        /// </summary>
        [DispId(0x2b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DoCmd([In] short CommandID);
        [DispId(3)]
        Application Application { [return: MarshalAs(UnmanagedType.Interface)] [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(4)]
        Documents Documents { [return: MarshalAs(UnmanagedType.Interface)] [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x6002008b)]
        ApplicationSettings Settings { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x6002008b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }

    /// <summary>
    /// The GUID and full type name pair let this delegate match the embedded event handler type,
    /// which receives the Window as a COM interface.
    /// </summary>
    [TypeIdentifier("00021a98-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Visio.EWindow_SelectionChangedEventHandler")]
    public delegate void EWindow_SelectionChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Window Window);
}
