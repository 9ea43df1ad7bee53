using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace App
{
    /// <summary>
    /// Lists the HID device interfaces that are present, one channel for each device path.
    /// </summary>
    public class ChannelRegistry
    {
        private List<ChannelBase> channels = new List<ChannelBase>();

        /// <summary>
        /// Replaces the channel list with the interfaces SetupDi reports for the HID class. A
        /// device set that cannot be had is thrown as a Win32Exception.
        /// </summary>
        public void Load()
        {
            Guid hidGuid = Guid.Empty;
            PortController.GetHidGuid(ref hidGuid);
            IntPtr deviceInfoSet = NativeMethods.SetupDiGetClassDevs(ref hidGuid, IntPtr.Zero, IntPtr.Zero, NativeMethods.DigcfPresent | NativeMethods.DigcfDeviceInterface);
            if (deviceInfoSet == new IntPtr(-1))
            {
                throw new Win32Exception();
            }
            List<ChannelBase> found = new List<ChannelBase>();
            try
            {
                NativeMethods.DeviceInterfaceData interfaceData = new NativeMethods.DeviceInterfaceData();
                interfaceData.Size = Marshal.SizeOf(interfaceData);
                for (int index = 0; NativeMethods.SetupDiEnumDeviceInterfaces(deviceInfoSet, IntPtr.Zero, ref hidGuid, index, ref interfaceData); index++)
                {
                    int requiredSize = 0;
                    NativeMethods.SetupDiGetDeviceInterfaceDetail(deviceInfoSet, ref interfaceData, IntPtr.Zero, 0, ref requiredSize, IntPtr.Zero);
                    IntPtr detail = Marshal.AllocHGlobal(requiredSize);
                    try
                    {
                        // The detail structure's size: 8 on 64-bit Windows, else the Int32 and one character.
                        Marshal.WriteInt32(detail, IntPtr.Size == 8 ? 8 : 4 + Marshal.SystemDefaultCharSize);
                        if (NativeMethods.SetupDiGetDeviceInterfaceDetail(deviceInfoSet, ref interfaceData, detail, requiredSize, ref requiredSize, IntPtr.Zero))
                        {
                            found.Add(new ChannelBase(Marshal.PtrToStringAuto(new IntPtr(detail.ToInt64() + 4))));
                        }
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(detail);
                    }
                }
            }
            finally
            {
                NativeMethods.SetupDiDestroyDeviceInfoList(deviceInfoSet);
            }
            this.channels = found;
        }

        /// <summary>
        /// Load asks only for present interfaces, so every channel it holds is present.
        /// </summary>
        public List<ChannelBase> GetChannels(bool presentOnly)
        {
            return this.channels;
        }
    }
}
