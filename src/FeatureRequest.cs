using System;
using System.ComponentModel;
using Microsoft.Win32.SafeHandles;

namespace App
{
    /// <summary>
    /// Reads and writes the device's memory with feature reports. A report is report id 0, then 1
    /// to write or 2 to read, the offset low and high, the count and, to write, the bytes. After a
    /// read request the device's feature report holds the report id and then the bytes.
    /// </summary>
    internal class FeatureRequest : PendingRequest
    {
        private const byte WriteCommand = 1;
        private const byte ReadCommand = 2;
        private const int HeaderLength = 5;
        private SafeFileHandle handle;
        private int reportLength;

        public FeatureRequest(ChannelBase device, SafeFileHandle handle, int reportLength)
            : base(device, device.GetDisplayName())
        {
            this.handle = handle;
            this.reportLength = reportLength;
        }

        public override Type GetValueType()
        {
            return typeof(Byte);
        }

        public override void WriteByte(uint offset, byte value)
        {
            this.WriteBuffer(offset, 1, new byte[] { value });
        }

        public override byte ReadByte(uint offset)
        {
            byte[] buffer = new byte[1];
            this.ReadBuffer(offset, 1, ref buffer);
            return buffer[0];
        }

        /// <summary>
        /// Sends as many reports as the buffer needs; a report the device refuses is thrown as a
        /// Win32Exception.
        /// </summary>
        public override void WriteBuffer(uint offset, int bufferSize, byte[] buffer)
        {
            for (int done = 0, count; done < bufferSize; done += count)
            {
                count = this.ChunkLength(bufferSize - done);
                byte[] report = this.Request(WriteCommand, offset + (uint)done, count);
                Array.Copy(buffer, done, report, HeaderLength, count);
                this.Send(report);
            }
        }

        public override void ReadBuffer(uint offset, int bufferSize, ref byte[] buffer)
        {
            for (int done = 0, count; done < bufferSize; done += count)
            {
                count = this.ChunkLength(bufferSize - done);
                this.Send(this.Request(ReadCommand, offset + (uint)done, count));
                byte[] report = new byte[this.reportLength];
                bool deviceDetected = true;
                bool success = false;
                new PortController.FeatureReadStrategy().Read(this.handle, this.handle, this.handle, ref deviceDetected, ref report, ref success);
                if (!success)
                {
                    throw new Win32Exception();
                }
                Array.Copy(report, 1, buffer, done, count);
            }
        }

        private void Send(byte[] report)
        {
            if (!new PortController.FeatureWriteStrategy().Write(report, this.handle))
            {
                throw new Win32Exception();
            }
        }

        /// <summary>
        /// Bytes that one report carries of what is left: the count must fit one byte.
        /// </summary>
        private int ChunkLength(int left)
        {
            return Math.Min(left, Math.Min(Byte.MaxValue, this.reportLength - HeaderLength));
        }

        private byte[] Request(byte command, uint offset, int count)
        {
            byte[] report = new byte[this.reportLength];
            report[1] = command;
            report[2] = (byte)offset;
            report[3] = (byte)(offset >> 8);
            report[4] = (byte)count;
            return report;
        }
    }
}
