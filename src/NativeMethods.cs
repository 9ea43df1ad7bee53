/*
 * Declares the Win32 calls, flags and structure for two jobs: listing HID interfaces through
 * SetupDi and opening a device path with CreateFile. The SetupDi calls go in a fixed order:
 * SetupDiGetClassDevs yields a device set, SetupDiEnumDeviceInterfaces steps through it by index,
 * SetupDiGetDeviceInterfaceDetail gives each path, and SetupDiDestroyDeviceInfoList frees the set.
 * SetLastError on every import lets a caller's parameterless Win32Exception pick up the failing
 * call's error code.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace App
{
    /// <summary>
    /// kernel32.dll and setupapi.dll imports used by PortController's strategies and by
    /// ChannelRegistry and ChannelBase.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Load ORs these into 0x12, so the set holds only devices present now, listed by interface
        /// class.
        /// </summary>
        internal const Int32 DigcfPresent = 0x02;
        internal const Int32 DigcfDeviceInterface = 0x10;
        /// <summary>
        /// ChannelBase.Open ORs these into 0xC0000000 for read and write. The high bit is why they
        /// are UInt32.
        /// </summary>
        internal const UInt32 GenericRead = 0x80000000;
        internal const UInt32 GenericWrite = 0x40000000;
        /// <summary>
        /// ORed to 3, so other handles to the same device may read and write alongside this one.
        /// </summary>
        internal const Int32 FileShareRead = 1;
        internal const Int32 FileShareWrite = 2;
        /// <summary>
        /// CreateFile fails instead of creating anything, and the failure comes back as an invalid
        /// SafeFileHandle, which GetState and OpenRequest test.
        /// </summary>
        internal const Int32 OpenExisting = 3;

        /// <summary>
        /// Managed layout of SP_DEVICE_INTERFACE_DATA. Size must be set to the structure's size
        /// before the structure is passed in.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct DeviceInterfaceData
        {
            public Int32 Size;
            public Guid InterfaceClassGuid;
            public Int32 Flags;
            /// <summary>
            /// Because Reserved is pointer-sized, Marshal.SizeOf gives 28 bytes in a 32-bit process
            /// and 32 in a 64-bit one, with padding before Reserved.
            /// </summary>
            public IntPtr Reserved;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern Boolean CancelIo(SafeFileHandle file);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern Boolean CloseHandle(IntPtr handle);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr CreateEvent(IntPtr eventAttributes, Boolean manualReset, Boolean initialState, String name);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern SafeFileHandle CreateFile(String fileName, UInt32 desiredAccess, Int32 shareMode, IntPtr securityAttributes, Int32 creationDisposition, Int32 flagsAndAttributes, IntPtr templateFile);

        /// <summary>
        /// The OVERLAPPED block is passed as a raw pointer, so it must stay at one address until
        /// the operation ends.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern Boolean GetOverlappedResult(SafeFileHandle file, IntPtr overlapped, ref Int32 numberOfBytesTransferred, Boolean wait);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern Boolean ReadFile(SafeFileHandle file, IntPtr buffer, Int32 numberOfBytesToRead, ref Int32 numberOfBytesRead, IntPtr overlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern Int32 WaitForSingleObject(IntPtr handle, Int32 milliseconds);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern Boolean WriteFile(SafeFileHandle file, Byte[] buffer, Int32 numberOfBytesToWrite, ref Int32 numberOfBytesWritten, IntPtr overlapped);

        /// <summary>
        /// Must follow every SetupDiGetClassDevs that succeeds; Load calls it in a finally block.
        /// </summary>
        [DllImport("setupapi.dll", SetLastError = true)]
        internal static extern Boolean SetupDiDestroyDeviceInfoList(IntPtr deviceInfoSet);

        /// <summary>
        /// Returns false once memberIndex passes the last interface, and that false is what ends
        /// Load's loop.
        /// </summary>
        [DllImport("setupapi.dll", SetLastError = true)]
        internal static extern Boolean SetupDiEnumDeviceInterfaces(IntPtr deviceInfoSet, IntPtr deviceInfoData, ref Guid interfaceClassGuid, Int32 memberIndex, ref DeviceInterfaceData deviceInterfaceData);

        /// <summary>
        /// Gives -1 (INVALID_HANDLE_VALUE) on failure, which Load checks before using the set.
        /// </summary>
        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr SetupDiGetClassDevs(ref Guid classGuid, IntPtr enumerator, IntPtr parentWindow, Int32 flags);

        /// <summary>
        /// Called twice: once with no buffer to learn the required size, then with a buffer of
        /// that size whose first four bytes hold the detail structure's size.
        /// </summary>
        [DllImport("setupapi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern Boolean SetupDiGetDeviceInterfaceDetail(IntPtr deviceInfoSet, ref DeviceInterfaceData deviceInterfaceData, IntPtr deviceInterfaceDetailData, Int32 deviceInterfaceDetailDataSize, ref Int32 requiredSize, IntPtr deviceInfoData);
    }
}
