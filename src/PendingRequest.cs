/*
 * Abstract base for a request bound to a ChannelBase and a path string, giving derived classes
 * shared 16-bit word access, device locking and disposal. WriteWord and ReadWord are built on the
 * abstract buffer methods, so a subclass only implements the byte and buffer operations and
 * GetValueType. Disposing, directly or through Close, unregisters the request from its device
 * once. The finalizer skips that step.
 */
using System;
using StringTables;

namespace App
{
    public abstract class PendingRequest : IDisposable
    {
        protected ChannelBase Device;
        protected bool IsOpen;
        protected bool Blocking;
        private bool disposed;
        /// <summary>
        /// The constructor always overwrites this initial value with its path argument.
        /// </summary>
        protected string Path = StringTable.CachedText000();

        public PendingRequest(ChannelBase device, string path)
        {
            this.Device = device;
            this.Path = path;
        }

        ~PendingRequest()
        {
            this.ReleaseResources(false);
        }

        public virtual string GetPath()
        {
            return this.Path;
        }

        public virtual void SetPath(string path)
        {
            this.Path = path;
        }

        public ChannelBase GetDevice()
        {
            return this.Device;
        }

        public virtual void WriteWord(uint offset, ushort value)
        {
            // Splits value into two bytes, low byte first, so 0x1234 is written as 0x34 then 0x12
            // starting at offset.
            byte[] buffer = new byte[] { (byte)value, (byte)(value >> 8), };
            this.WriteBuffer(offset, 2, buffer);
        }

        public virtual ushort ReadWord(uint offset)
        {
            byte[] buffer = new byte[2];
            this.ReadBuffer(offset, 2, ref buffer);
            // Reassembles the low-first pair, so bytes 0x34, 0x12 give 0x34 + (0x12 << 8) =
            // 0x1234. This relies on ReadBuffer filling both bytes.
            return (ushort)(buffer[0] + (buffer[1] << 8));
        }

        /// <summary>
        /// Lock, TryLock and Refresh pass straight through to the device's Wait, TryWait and
        /// Unlock, so a Lock or a successful TryLock pairs with a later Refresh.
        /// </summary>
        public void Lock(int timeout)
        {
            this.Device.Wait(timeout);
        }

        public bool TryLock(int timeout)
        {
            return this.Device.TryWait(timeout);
        }

        public void Refresh()
        {
            this.Device.Unlock();
        }

        public bool IsBlocking()
        {
            return this.Blocking;
        }

        public virtual void ShowMessage(System.Windows.Forms.Form owner)
        {
            System.Windows.Forms.MessageBox.Show(StringTable.CachedText001(), StringTable.CachedText002(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        public void Close()
        {
            this.Dispose();
        }

        /// <summary>
        /// The device is unregistered only on an explicit Dispose, and only the first time. From
        /// the finalizer, disposing is false and Device is not touched, because in that case it may
        /// already have been finalized.
        /// </summary>
        protected virtual void ReleaseResources(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.Device.Unregister(this);
                }

            }

            this.disposed = true;
        }

        public void Dispose()
        {
            this.ReleaseResources(true);
            // SuppressFinalize comes after the release so the finalizer never runs later on an
            // object that is already released.
            System.GC.SuppressFinalize(this);
        }

        public abstract System.Type GetValueType();

        public abstract void WriteByte(uint offset, byte value);

        public abstract void WriteBuffer(uint offset, int bufferSize, byte[] buffer);

        public abstract byte ReadByte(uint offset);

        public abstract void ReadBuffer(uint offset, int bufferSize, ref byte[] buffer);
    }
}
