/*
 * Wraps the Windows HID API in hid.dll with static P/Invoke declarations. Instance helpers read
 * device capabilities, manage the input-buffer count and check the OS version, and nested strategy
 * classes read or write reports in different ways. Every helper sends any exception to LogError,
 * which writes to System.Diagnostics.Trace, and then rethrows it, so callers still see the
 * failure. All read strategies share one signature, so a caller can switch between feature
 * reports, input reports and overlapped ReadFile. Write strategies likewise cover feature reports,
 * output reports and WriteFile. The caller opens every handle, and only FileWriteStrategy ever
 * closes one, on a failed write.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using StringTables;

namespace App
{
    public sealed class PortController
    {
        internal static SharedState Shared = new SharedState();
        /// <summary>
        /// Report type values for GetValueCaps, in the HIDP_REPORT_TYPE order of input, output and
        /// feature.
        /// </summary>
        public const Int16 ReportTypeInput = 0;
        public const Int16 ReportTypeOutput = 1;
        public const Int16 ReportTypeFeature = 2;
        private const String HidPrefix = "Hid";
        /// <summary>
        /// ReadCaps overwrites this field on each call and returns a copy of it.
        /// </summary>
        public PortController.HidpCaps Capabilities;
        public PortController.HidAttributes Attributes;

        /// <summary>
        /// Discards the input reports the HID driver has already queued for this handle.
        /// </summary>
        [DllImport("hid.dll", EntryPoint = "HidD_FlushQueue", SetLastError = true)]
        public static extern Boolean FlushQueue
                (
                    SafeFileHandle hidDeviceObject
                );

        /// <summary>
        /// Releases the block returned by GetPreparsedData; each successful GetPreparsedData needs
        /// exactly one matching call.
        /// </summary>
        [DllImport("hid.dll", EntryPoint = "HidD_FreePreparsedData", SetLastError = true)]
        public static extern Boolean FreePreparsedData
                (
                    IntPtr preparsedData
                );

        /// <summary>
        /// Fills VendorId, ProductId and VersionNumber. The Size field of the structure is expected
        /// to hold its own size before the call.
        /// </summary>
        [DllImport("hid.dll", EntryPoint = "HidD_GetAttributes", SetLastError = true)]
        public static extern Boolean GetAttributes
                (
                    SafeFileHandle hidDeviceObject,
                    ref HidAttributes attributes
                );

        /// <summary>
        /// GetFeature, GetInputReport, SetFeature and SetOutputReport all move one report over the
        /// control channel. The report ID goes in the first byte of reportBuffer, and the length
        /// normally comes from the matching HidpCaps report length.
        /// </summary>
        [DllImport("hid.dll", EntryPoint = "HidD_GetFeature", SetLastError = true)]
        public static extern Boolean GetFeature
                (
                    SafeFileHandle hidDeviceObject,
                    Byte[] reportBuffer,
                    Int32 reportBufferLength
                );

        [DllImport("hid.dll", EntryPoint = "HidD_GetInputReport", SetLastError = true)]
        public static extern Boolean GetInputReport
                (
                    SafeFileHandle hidDeviceObject,
                    Byte[] reportBuffer,
                    Int32 reportBufferLength
                );

        /// <summary>
        /// Returns the device interface class GUID used to enumerate HID devices; there is no
        /// result to check.
        /// </summary>
        [DllImport("hid.dll", EntryPoint = "HidD_GetHidGuid", SetLastError = true)]
        public static extern void GetHidGuid
                (
                    ref System.Guid hidGuid
                );

        /// <summary>
        /// This and SetNumInputBuffers get or set how many input reports the driver keeps queued
        /// for this handle.
        /// </summary>
        [DllImport("hid.dll", EntryPoint = "HidD_GetNumInputBuffers", SetLastError = true)]
        public static extern Boolean GetNumInputBuffers
                (
                    SafeFileHandle hidDeviceObject,
                    ref Int32 numberBuffers
                );

        /// <summary>
        /// Allocates a parsed form of the device's report descriptor. The caller owns the pointer
        /// and must release it with FreePreparsedData.
        /// </summary>
        [DllImport("hid.dll", EntryPoint = "HidD_GetPreparsedData", SetLastError = true)]
        public static extern Boolean GetPreparsedData
                (
                    SafeFileHandle hidDeviceObject,
                    ref IntPtr preparsedData
                );

        [DllImport("hid.dll", EntryPoint = "HidD_SetFeature", SetLastError = true)]
        public static extern Boolean SetFeature
                (
                    SafeFileHandle hidDeviceObject,
                    Byte[] reportBuffer,
                    Int32 reportBufferLength
                );

        [DllImport("hid.dll", EntryPoint = "HidD_SetNumInputBuffers", SetLastError = true)]
        public static extern Boolean SetNumInputBuffers
                (
                    SafeFileHandle hidDeviceObject,
                    Int32 numberBuffers
                );

        [DllImport("hid.dll", EntryPoint = "HidD_SetOutputReport", SetLastError = true)]
        public static extern Boolean SetOutputReport
                (
                    SafeFileHandle hidDeviceObject,
                    Byte[] reportBuffer,
                    Int32 reportBufferLength
                );

        /// <summary>
        /// Returns a status code rather than a Boolean.
        /// </summary>
        [DllImport("hid.dll", EntryPoint = "HidP_GetCaps", SetLastError = true)]
        public static extern Int32 GetCaps
                (
                    IntPtr preparsedData,
                    ref HidpCaps capabilities
                );

        /// <summary>
        /// valueCapsLength is both input and output: on entry it is the number of entries the
        /// buffer can hold, and on return the number written.
        /// </summary>
        [DllImport("hid.dll", EntryPoint = "HidP_GetValueCaps", SetLastError = true)]
        public static extern Int32 GetValueCaps
                (
                    Int32 reportType,
                    Byte[] valueCaps,
                    ref Int32 valueCapsLength,
                    IntPtr preparsedData
                );

        /// <summary>
        /// Returns false without calling the driver when the handle is invalid or already closed;
        /// otherwise it returns FlushQueue's result.
        /// </summary>
        public Boolean TryFlushQueue(SafeFileHandle hidHandle)
        {
            if (hidHandle.IsInvalid || hidHandle.IsClosed)
                return false;

            try
            {
                return FlushQueue(hidHandle);
            }
            catch (System.Exception exn)
            {
                LogError(StringTable.CachedText007(), exn);
                throw;
            }
        }

        /// <summary>
        /// Gets the preparsed data, decodes it into Capabilities, and frees it in finally, so the
        /// native block is released even when GetCaps throws.
        /// </summary>
        public HidpCaps ReadCaps(SafeFileHandle hidHandle)
        {
            IntPtr preparsedData = default(IntPtr);
            try
            {
                GetPreparsedData(hidHandle, ref preparsedData);
                GetCaps(preparsedData, ref Capabilities);
            }
            catch (System.Exception exn)
            {
                LogError(StringTable.CachedText007(), exn);
                throw;
            }
            finally
            {
                // preparsedData stays zero when GetPreparsedData did not set it, and then there is
                // nothing to free.
                if (preparsedData != IntPtr.Zero)
                    FreePreparsedData(preparsedData);
            }

            return this.Capabilities;
        }

        /// <summary>
        /// Combines the two fields as UsagePage * 256 + Usage, so UsagePage 1 with Usage 2 gives
        /// 258, and UsagePage 1 with Usage 6 gives 262. Only those two sums pick a StringTable
        /// text, and any other keeps the StringTable.CachedText006() default. The sum identifies a
        /// pair uniquely only while Usage stays below 256.
        /// </summary>
        public String GetProductName(HidpCaps capabilities)
        {
            int usage = 0;
            String result = StringTable.CachedText006();

            try
            {
                usage = capabilities.UsagePage * 256 + capabilities.Usage;

                if (usage == 258)
                    result = StringTable.CachedText008();

                if (usage == 262)
                    result = StringTable.CachedText009();
            }
            catch (Exception exn)
            {
                LogError(StringTable.CachedText007(), exn);
                throw;
            }

            return result;
        }

        /// <summary>
        /// On legacy systems the native query is skipped and the count is reported as 2 with
        /// success true. Otherwise the native result and the count it wrote are passed back.
        /// </summary>
        public Boolean TryGetNumInputBuffers
                (
                    SafeFileHandle hidHandle,
                    ref Int32 numberOfInputBuffers
                )
        {
            Boolean success = false;

            try
            {
                if (!this.IsLegacyWindows())
                    success = GetNumInputBuffers(hidHandle, ref numberOfInputBuffers);
                else
                {
                    numberOfInputBuffers = 2;

                    success = true;
                }

                return success;
            }
            catch (System.Exception exn)
            {
                LogError(StringTable.CachedText007(), exn);
                throw;
            }
        }

        /// <summary>
        /// On legacy systems the native call is skipped and false is returned; otherwise the native
        /// call's result is.
        /// </summary>
        public Boolean TrySetNumInputBuffers
                (
                    SafeFileHandle hidHandle,
                    Int32 numberOfInputBuffers
                )
        {
            try
            {
                return !this.IsLegacyWindows() && SetNumInputBuffers(hidHandle, numberOfInputBuffers);
            }
            catch (System.Exception exn)
            {
                LogError(StringTable.CachedText007(), exn);
                throw;
            }
        }

        /// <summary>
        /// Version compares component by component, so 6.1 and 5.1 give true and 5.0 gives false.
        /// </summary>
        public Boolean IsWindowsXPOrLater()
        {
            try
            {
                OperatingSystem version = System.Environment.OSVersion;
                Version windowsXP = new Version(5, 1);

                return version.Version >= windowsXP;
            }
            catch (System.Exception exn)
            {
                LogError(StringTable.CachedText007(), exn);
                throw;
            }
        }

        /// <summary>
        /// True for OS versions below 4.10.2183, for example 4.10.1998. TryGetNumInputBuffers and
        /// TrySetNumInputBuffers use it to skip the native buffer calls.
        /// </summary>
        public Boolean IsLegacyWindows()
        {
            try
            {
                OperatingSystem version = System.Environment.OSVersion;
                Version windows98SecondEdition = new Version(4, 10, 2183);

                return version.Version < windows98SecondEdition;
            }
            catch (System.Exception exn)
            {
                LogError(StringTable.CachedText007(), exn);
                throw;
            }
        }

        /// <summary>
        /// Builds one line by interleaving three StringTable texts with the exception message, the
        /// module name passed in and the name of the method that threw, then writes it to the Trace
        /// listeners. It does not rethrow; each caller does that itself.
        /// </summary>
        public static void LogError
            (
            String moduleName,
            Exception exn
            )
        {
            string[] message =
                    {
                        StringTable.CachedText010(),
                        exn.Message,
                        StringTable.CachedText011(),
                        moduleName,
                        StringTable.CachedText012(),
                        exn.TargetSite.Name
                    };
            System.Diagnostics.Trace.WriteLine(String.Concat(message));
        }

        public PortController()
        {
        }

        /// <summary>
        /// Base for the read strategies. All of them take the same handles and ref flags so they
        /// can be swapped, though each uses only some of them.
        /// </summary>
        public abstract class ReadStrategy
        {
            public abstract void Read
                    (
                        SafeFileHandle hidHandle,
                        SafeFileHandle readHandle,
                        SafeFileHandle writeHandle,
                        ref bool deviceDetected,
                        ref byte[] inputReportBuffer,
                        ref bool success
                    );

            protected ReadStrategy()
            {
            }
        }

        /// <summary>
        /// Reads a feature report into the whole of inputReportBuffer through hidHandle and leaves
        /// readHandle, writeHandle and deviceDetected untouched.
        /// </summary>
        public class FeatureReadStrategy : ReadStrategy
        {
            public override void Read
            (
            SafeFileHandle hidHandle,
            SafeFileHandle readHandle,
            SafeFileHandle writeHandle,
            ref bool deviceDetected,
            ref byte[] inputReportBuffer,
            ref bool success
            )
            {
                try
                {
                    success =
                        PortController.GetFeature(hidHandle, inputReportBuffer, inputReportBuffer.Length);
                }
                catch (System.Exception exn)
                {
                    PortController.LogError(StringTable.CachedText007(), exn);
                    throw;
                }
            }
        }

        /// <summary>
        /// Works like the feature strategy but asks the device for its current input report over
        /// the control channel instead of taking one from the driver's input queue.
        /// </summary>
        public class InputReportReadStrategy : ReadStrategy
        {
            public override void Read(
            SafeFileHandle hidHandle,
            SafeFileHandle readHandle,
            SafeFileHandle writeHandle,
            ref bool deviceDetected,
            ref byte[] inputReportBuffer,
            ref bool success)
            {
                try
                {
                    success = PortController.GetInputReport(hidHandle, inputReportBuffer, inputReportBuffer.Length);
                }
                catch (System.Exception exn)
                {
                    PortController.LogError(StringTable.CachedText007(), exn);
                    throw;
                }
            }
        }

        /// <summary>
        /// Reads input reports with ReadFile on readHandle, using an OVERLAPPED structure and an
        /// event. Read waits up to 3000 ms and ReadNonBlocking not at all; apart from that timeout
        /// the two methods are the same. readHandle is expected to be opened for overlapped I/O.
        /// </summary>
        public class OverlappedReadStrategy : ReadStrategy
        {
            /// <summary>
            /// CancelIo cancels only I/O that the calling thread started on readHandle, so this
            /// must run on the thread that called ReadFile. The other arguments are not used.
            /// </summary>
            public void CancelPendingIo(
                SafeFileHandle hidHandle,
                SafeFileHandle readHandle,
                SafeFileHandle writeHandle,
                IntPtr eventObject
                )
            {
                try
                {
                    NativeMethods.CancelIo(readHandle);
                }
                catch (System.Exception exn)
                {
                    PortController.LogError(StringTable.CachedText007(), exn);
                    throw;
                }
            }

            /// <summary>
            /// Creates an auto-reset event that starts unsignalled and stores it in the overlapped
            /// structure with a zero file offset. The caller owns the returned handle and must
            /// close it.
            /// </summary>
            public void CreateEventHandle(
                ref System.Threading.NativeOverlapped hidOverlapped,
                ref IntPtr eventObject
                )
            {
                try
                {
                    eventObject = NativeMethods.CreateEvent(IntPtr.Zero, false, false, StringTable.CachedText006());
                    hidOverlapped.OffsetLow = 0;
                    hidOverlapped.OffsetHigh = 0;
                    hidOverlapped.EventHandle = eventObject;
                }
                catch (System.Exception exn)
                {
                    PortController.LogError(StringTable.CachedText007(), exn);
                    throw;
                }
            }

            /// <summary>
            /// The report buffer and the overlapped structure live in unmanaged memory because the
            /// driver may finish the read after ReadFile returns, and managed objects can move
            /// during garbage collection. On success the bytes read are copied back into
            /// inputReportBuffer. A timeout or any other wait result cancels the read and clears
            /// deviceDetected.
            /// </summary>
            public override void Read
                (
                    SafeFileHandle hidHandle,
                    SafeFileHandle readHandle,
                    SafeFileHandle writeHandle,
                    ref bool deviceDetected,
                    ref byte[] inputReportBuffer,
                    ref bool success
                )
            {
                IntPtr eventObject = IntPtr.Zero;
                NativeOverlapped hidOverlapped;

                hidOverlapped = default(NativeOverlapped);

                IntPtr nonManagedBuffer = IntPtr.Zero;

                IntPtr nonManagedOverlapped = IntPtr.Zero;

                int numberOfBytesRead = 0;
                int result = 0;
                bool pending = false;

                try
                {
                    this.CreateEventHandle(ref hidOverlapped, ref eventObject);

                    nonManagedBuffer =
                        Marshal.AllocHGlobal(inputReportBuffer.Length);

                    nonManagedOverlapped =
                        Marshal.AllocHGlobal(Marshal.SizeOf(hidOverlapped));

                    // The OS updates this unmanaged copy, not hidOverlapped, which is why every
                    // later call is passed nonManagedOverlapped.
                    Marshal.StructureToPtr(hidOverlapped, nonManagedOverlapped, false);

                    // The read asks for the full buffer length, so inputReportBuffer is expected
                    // to be sized to the device's input report length.
                    success = NativeMethods.ReadFile(readHandle, nonManagedBuffer, inputReportBuffer.Length, ref numberOfBytesRead, nonManagedOverlapped);
                    // 997 is ERROR_IO_PENDING: the read goes on and writes into the buffers later.
                    pending = !success && Marshal.GetLastWin32Error() == 997;

                    if (!success)
                    {
                        // Waits up to 3000 ms for the event: a result of 0 means it was signalled,
                        // and 258 means the time ran out.
                        result = NativeMethods.WaitForSingleObject(eventObject, 3000);

                        switch (result)
                        {
                            case 0:
                                // With bWait false this only fetches the result and the byte count
                                // of the completed read.
                                success = NativeMethods.GetOverlappedResult(readHandle, nonManagedOverlapped, ref numberOfBytesRead, false);
                                break;

                            case 258:
                                // The pending read is cancelled, and finally waits for it to end
                                // before it frees the buffers it was writing into.
                                this.CancelPendingIo(hidHandle, readHandle, writeHandle, eventObject);
                                success = false;
                                deviceDetected = false;
                                break;

                            // Any other wait result, such as a failed wait, is handled the same
                            // way as a timeout.
                            default:
                                this.CancelPendingIo(hidHandle, readHandle, writeHandle, eventObject);
                                success = false;
                                deviceDetected = false;
                                break;
                        }
                    }

                    // Only the bytes actually read are copied, so with a 65-byte buffer and 9
                    // bytes read, the last 56 keep their old contents.
                    if (success)
                        Marshal.Copy(nonManagedBuffer, inputReportBuffer, 0, numberOfBytesRead);
                }
                catch (System.Exception exn)
                {
                    PortController.LogError(StringTable.CachedText007(), exn);
                    throw;
                }
                finally
                {
                    // A cancelled read may still write into the buffers until it has ended.
                    if (pending && !success)
                        NativeMethods.GetOverlappedResult(readHandle, nonManagedOverlapped, ref numberOfBytesRead, true);

                    // The event is closed only after the wait above, because a read still in
                    // progress signals it when it completes.
                    if (eventObject != IntPtr.Zero)
                        NativeMethods.CloseHandle(eventObject);

                    if (nonManagedBuffer != IntPtr.Zero)
                        Marshal.FreeHGlobal(nonManagedBuffer);

                    if (nonManagedOverlapped != IntPtr.Zero)
                        Marshal.FreeHGlobal(nonManagedOverlapped);
                }
            }

            /// <summary>
            /// Follows the same steps as Read but polls the event with a zero timeout, so only a
            /// read finished by the moment of the check returns data. Every other case cancels the
            /// read and sets deviceDetected to false, so a device that simply has no report ready
            /// is also marked as not detected.
            /// </summary>
            public void ReadNonBlocking(
                SafeFileHandle hidHandle,
                SafeFileHandle readHandle,
                SafeFileHandle writeHandle,
                ref bool deviceDetected,
                ref byte[] inputReportBuffer,
                ref bool success
                        )
            {
                IntPtr eventObject = IntPtr.Zero;
                NativeOverlapped hidOverlapped;

                hidOverlapped = default(NativeOverlapped);

                IntPtr nonManagedBuffer = IntPtr.Zero;

                IntPtr nonManagedOverlapped = IntPtr.Zero;

                int numberOfBytesRead = 0;
                int result = 0;
                bool pending = false;

                try
                {
                    this.CreateEventHandle(ref hidOverlapped, ref eventObject);

                    nonManagedBuffer =
                        Marshal.AllocHGlobal(inputReportBuffer.Length);

                    nonManagedOverlapped =
                        Marshal.AllocHGlobal(Marshal.SizeOf(hidOverlapped));

                    Marshal.StructureToPtr(hidOverlapped, nonManagedOverlapped, false);

                    success = NativeMethods.ReadFile(readHandle, nonManagedBuffer, inputReportBuffer.Length, ref numberOfBytesRead, nonManagedOverlapped);
                    // 997 is ERROR_IO_PENDING: the read goes on and writes into the buffers later.
                    pending = !success && Marshal.GetLastWin32Error() == 997;

                    if (!success)
                    {
                        result =
                            NativeMethods.WaitForSingleObject(eventObject, 0);

                        switch (result)
                        {
                            case 0:
                                success = NativeMethods.GetOverlappedResult(readHandle, nonManagedOverlapped, ref numberOfBytesRead, false);
                                break;

                            // With a zero wait, 258 here only means the read had not finished at
                            // the moment of the check.
                            case 258:
                                this.CancelPendingIo(hidHandle, readHandle, writeHandle, eventObject);
                                success = false;
                                deviceDetected = false;
                                break;

                            default:
                                this.CancelPendingIo(hidHandle, readHandle, writeHandle, eventObject);
                                success = false;
                                deviceDetected = false;
                                break;
                        }
                    }

                    if (success)
                        Marshal.Copy(nonManagedBuffer, inputReportBuffer, 0, numberOfBytesRead);
                }
                catch (System.Exception exn)
                {
                    PortController.LogError(StringTable.CachedText007(), exn);
                    throw;
                }
                finally
                {
                    // The same ordering holds as in Read: a cancelled read has to end before the
                    // event and the buffers are released.
                    if (pending && !success)
                        NativeMethods.GetOverlappedResult(readHandle, nonManagedOverlapped, ref numberOfBytesRead, true);

                    if (eventObject != IntPtr.Zero)
                        NativeMethods.CloseHandle(eventObject);

                    if (nonManagedBuffer != IntPtr.Zero)
                        Marshal.FreeHGlobal(nonManagedBuffer);

                    if (nonManagedOverlapped != IntPtr.Zero)
                        Marshal.FreeHGlobal(nonManagedOverlapped);
                }
            }

            public OverlappedReadStrategy()
            {
            }
        }

        /// <summary>
        /// Base for the report writers. Write returns whether the report was accepted, and
        /// reportBuffer.Length is sent as the report length.
        /// </summary>
        public abstract class WriteStrategy
        {
            public abstract bool Write(byte[] reportBuffer, SafeFileHandle writeHandle);

            protected WriteStrategy()
            {
            }
        }

        public class FeatureWriteStrategy : WriteStrategy
        {
            public override bool Write
                    (
                        byte[] reportBuffer,
                        SafeFileHandle writeHandle
                    )
            {
                try
                {
                    return PortController.SetFeature(writeHandle, reportBuffer, reportBuffer.Length);
                }
                catch (System.Exception exn)
                {
                    PortController.LogError(StringTable.CachedText007(), exn);
                    throw;
                }
            }
        }

        /// <summary>
        /// Sends an output report over the control channel rather than through WriteFile.
        /// </summary>
        public class OutputWriteStrategy : WriteStrategy
        {
            public override bool Write(
                byte[] reportBuffer,
                SafeFileHandle writeHandle
            )
            {
                try
                {
                    return PortController.SetOutputReport(writeHandle, reportBuffer, reportBuffer.Length);
                }
                catch (System.Exception exn)
                {
                    PortController.LogError(StringTable.CachedText007(), exn);
                    throw;
                }
            }
        }

        public class FileWriteStrategy : WriteStrategy
        {
            /// <summary>
            /// Writes with WriteFile and no OVERLAPPED structure. On failure it closes writeHandle,
            /// so the caller has to open a new handle before the next write.
            /// </summary>
            public override bool Write(byte[] reportBuffer, SafeFileHandle writeHandle)
            {
                Int32 numberOfBytesWritten = 0;

                Boolean success = false;

                try
                {
                    success = NativeMethods.WriteFile(writeHandle, reportBuffer, reportBuffer.Length, ref numberOfBytesWritten, IntPtr.Zero);

                    // IsInvalid is checked so that a handle which never opened is not closed.
                    if (!success && !writeHandle.IsInvalid)
                        writeHandle.Close();

                    return success;
                }
                catch (System.Exception exn)
                {
                    PortController.LogError(StringTable.CachedText007(), exn);
                    throw;
                }
            }
        }

        /// <summary>
        /// Managed copy of HIDP_CAPS that GetCaps fills. Fields are marshalled in declaration
        /// order, so reordering or resizing any field, including the 17-element Reserved array,
        /// shifts every field after it.
        /// </summary>
        public struct HidpCaps
        {
            public short Usage;
            public short UsagePage;
            /// <summary>
            /// The report byte lengths include the report ID byte, so they can size buffers for the
            /// report calls directly.
            /// </summary>
            public short InputReportByteLength;
            public short OutputReportByteLength;
            public short FeatureReportByteLength;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
            public short[] Reserved;
            public short NumberLinkCollectionNodes;
            public short NumberInputButtonCaps;
            public short NumberInputValueCaps;
            public short NumberInputDataIndices;
            public short NumberOutputButtonCaps;
            public short NumberOutputValueCaps;
            public short NumberOutputDataIndices;
            public short NumberFeatureButtonCaps;
            public short NumberFeatureValueCaps;
            public short NumberFeatureDataIndices;
        }

        /// <summary>
        /// Managed copy of HIDD_ATTRIBUTES. With sequential layout, an int plus three shorts takes
        /// 10 bytes, padded to 12, which is the value Size should hold before GetAttributes.
        /// </summary>
        public struct HidAttributes
        {
            public int Size;
            public short VendorId;
            public short ProductId;
            public short VersionNumber;
        }

        /// <summary>
        /// Fields map in declaration order. GetValueCaps above takes a byte array, not this struct.
        /// </summary>
        public struct HidpValueCaps
        {
            public short UsagePage;
            public byte ReportId;
            public int IsAlias;
            public short BitField;
            public short LinkCollection;
            public short LinkUsage;
            public short LinkUsagePage;
            public int IsRange;
            public int IsStringRange;
            public int IsDesignatorRange;
            public int IsAbsolute;
            public int HasNull;
            public byte ValueFlags;
            public short ReportCount;
            public short Reserved;
            public short UnitExponent;
            public short BitSize;
            public short LogicalMinimum;
            public short LogicalMaximum;
            public short PhysicalMinimum;
            public int PhysicalMaximum;
            public int UsageMinimum;
            public int UsageMaximum;
            public int StringMinimum;
            public short StringMaximum;
            public short DesignatorMinimum;
            public short DesignatorMaximum;
            public short DataIndexMinimum;
            public short DataIndexMaximum;
            public short Units;
            public short Reserved2;
            public short Reserved3;
        }
    }
}
