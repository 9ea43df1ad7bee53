using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using StringTables;

namespace App
{
    /// <summary>
    /// Reads a channel's attributes and caps and matches the devices whose product PortController
    /// knows.
    /// </summary>
    internal class ReaderScanner
    {
        private ChannelRegistry registry;

        public ReaderScanner(ChannelRegistry registry)
        {
            this.registry = registry;
        }

        /// <summary>
        /// One match for a channel with a product name, none for any other. A channel that cannot
        /// be opened or read is thrown as a Win32Exception.
        /// </summary>
        public List<CommandMatcher> FindMatches(ChannelBase channel)
        {
            List<CommandMatcher> matches = new List<CommandMatcher>();
            PortController controller = channel.Controller;
            using (SafeFileHandle handle = channel.Open())
            {
                controller.Attributes.Size = Marshal.SizeOf(controller.Attributes);
                if (handle.IsInvalid || !PortController.GetAttributes(handle, ref controller.Attributes))
                {
                    throw new Win32Exception();
                }
                controller.ReadCaps(handle);
            }
            if (channel.GetProductName() != StringTable.CachedText006())
            {
                matches.Add(new CommandMatcher(channel, controller.Attributes));
            }
            return matches;
        }
    }
}
