using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace App
{
    /// <summary>
    /// One HID device interface, known by its path. ReaderScanner fills the attributes and caps of
    /// its controller; requests handed out by OpenRequest share one handle and one exclusive lock.
    /// </summary>
    public class ChannelBase
    {
        internal readonly PortController Controller = new PortController();
        private readonly string path;
        private readonly SemaphoreSlim gate = new SemaphoreSlim(1, 1);
        private readonly List<PendingRequest> requests = new List<PendingRequest>();
        private SafeFileHandle handle;

        public ChannelBase(string path)
        {
            this.path = path;
        }

        public string GetDisplayName()
        {
            return this.path;
        }

        /// <summary>
        /// First when the device opens for reading and writing, FirstAlt when it does not.
        /// </summary>
        public Option GetState()
        {
            using (SafeFileHandle probe = this.Open())
            {
                return probe.IsInvalid ? Option.FirstAlt : Option.First;
            }
        }

        internal SafeFileHandle Open()
        {
            return NativeMethods.CreateFile(this.path, NativeMethods.GenericRead | NativeMethods.GenericWrite, NativeMethods.FileShareRead | NativeMethods.FileShareWrite, IntPtr.Zero, NativeMethods.OpenExisting, 0, IntPtr.Zero);
        }

        /// <summary>
        /// Product name of the caps that the last scan read.
        /// </summary>
        public string GetProductName()
        {
            return this.Controller.GetProductName(this.Controller.Capabilities);
        }

        /// <summary>
        /// Opens the device on the first request; each request must be disposed, which unregisters
        /// it.
        /// </summary>
        public PendingRequest OpenRequest()
        {
            if (this.handle == null)
            {
                SafeFileHandle opened = this.Open();
                if (opened.IsInvalid)
                {
                    throw new Win32Exception();
                }
                this.handle = opened;
            }
            PendingRequest request = new FeatureRequest(this, this.handle, this.Controller.Capabilities.FeatureReportByteLength);
            this.requests.Add(request);
            return request;
        }

        /// <summary>
        /// Drops a request; the handle is closed once no request is left.
        /// </summary>
        public void Unregister(PendingRequest request)
        {
            this.requests.Remove(request);
            if (this.requests.Count == 0 && this.handle != null)
            {
                this.handle.Close();
                this.handle = null;
            }
        }

        /// <summary>
        /// Takes the lock, or throws a TimeoutException when it is not free within the timeout.
        /// </summary>
        public void Wait(int timeout)
        {
            if (!this.TryWait(timeout))
            {
                throw new TimeoutException();
            }
        }

        public bool TryWait(int timeout)
        {
            return this.gate.Wait(timeout);
        }

        public void Unlock()
        {
            this.gate.Release();
        }
    }
}
