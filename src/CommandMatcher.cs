using System;

namespace App
{
    /// <summary>
    /// A matched device: its channel, and the product id and version number of its attributes.
    /// </summary>
    internal class CommandMatcher
    {
        private ChannelBase channel;
        private PortController.HidAttributes attributes;

        public CommandMatcher(ChannelBase channel, PortController.HidAttributes attributes)
        {
            this.channel = channel;
            this.attributes = attributes;
        }

        public ChannelBase GetChannel()
        {
            return this.channel;
        }

        public short GetProductId()
        {
            return this.attributes.ProductId;
        }

        public short GetVersionNumber()
        {
            return this.attributes.VersionNumber;
        }
    }
}
