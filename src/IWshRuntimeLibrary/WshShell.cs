/*
 * Declares the Windows Script Host shell COM type, through which a shortcut object is made with
 * CreateShortcut. The runtime's COM interop carries each call, and each member is matched to the COM
 * object by its dispatch id. New WshShell() makes the WScript.Shell object through its CoClass.
 */
namespace IWshRuntimeLibrary
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GUID ties the interface to the COM interface; only the member the install calls is declared.
    /// </summary>
    [ComImport, Guid("41904400-BE18-11D3-A28B-00104BD35090"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWshShell3
    {
        /// <summary>
        /// Returns the shortcut object for the .lnk path, which IWshShortcut reaches.
        /// </summary>
        [DispId(0x3ea)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateShortcut([In, MarshalAs(UnmanagedType.BStr)] string PathLink);
    }

    /// <summary>
    /// CoClass lets the code write new WshShell(), which makes a WshShellClass.
    /// </summary>
    [ComImport, Guid("41904400-BE18-11D3-A28B-00104BD35090"), CoClass(typeof(WshShellClass))]
    public interface WshShell : IWshShell3
    {
    }

    /// <summary>
    /// The GUID is the CLSID of WScript.Shell.
    /// </summary>
    [ComImport, Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8"), ClassInterface(ClassInterfaceType.None)]
    public class WshShellClass
    {
    }
}
