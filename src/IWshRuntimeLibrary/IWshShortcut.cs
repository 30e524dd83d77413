/*
 * Declares the Windows Script Host shortcut COM interface, through which a shortcut file's target,
 * working directory, description and hotkey can be read or set and then written out with Save. The
 * runtime's COM interop carries each call, and each member is matched to the COM object by its
 * dispatch id.
 */
namespace IWshRuntimeLibrary
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GUID ties the interface to the COM interface. TypeIdentifier makes it equivalent to any
    /// other declaration with the same GUID, and DefaultMember makes FullName the default member.
    /// </summary>
    [ComImport, Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B"), DefaultMember("FullName"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWshShortcut
    {
        /// <summary>
        /// Read-only here, because the property declares only a getter.
        /// </summary>
        [DispId(0)]
        string FullName
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        [DispId(0x3e9)]
        string Description
        {
            // The getter and setter use the same dispatch id as their property, so the COM object
            // treats them as one member.
            [DispId(0x3e9)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(0x3e9)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(0x3ea)]
        string Hotkey
        {
            [DispId(0x3ea)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(0x3ea)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(0x3ed)]
        string TargetPath
        {
            [DispId(0x3ed)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(0x3ed)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        [DispId(0x3ef)]
        string WorkingDirectory
        {
            [DispId(0x3ef)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(0x3ef)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        /// <summary>
        /// Changes made through the setters reach the shortcut file only when this is called.
        /// </summary>
        [DispId(0x7d1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Save();
    }
}
