/*
 * Collects channels from a ChannelRegistry and asks a ReaderScanner for the CommandMatcher list of
 * each channel whose state is neither Option.FirstAlt nor Option.ThirdAlt, wrapping each result in
 * a DeviceEntry. Scan must be called before GetFirstMatch or GetFirstEntry, because the entries
 * list is only created there. Each Scan replaces the previous entries. Errors are logged through
 * the ILogger instead of being thrown: a failed registry load makes Scan return false, and a
 * failed match search leaves that entry with an empty list.
 */
using System;
using System.Collections.Generic;

using StringTables;

namespace App
{
    internal class DeviceScanner
    {
        private ILogger logger;
        private ChannelRegistry registry;
        private ReaderScanner scanner;
        private List<ChannelBase> channels;
        private List<DeviceScanner.DeviceEntry> entries;

        public DeviceScanner(ILogger logger)
        {
            this.logger = logger;
            this.registry = new ChannelRegistry();
            // The scanner is given the same registry instance that Scan later loads.
            this.scanner = new ReaderScanner(this.registry);
        }

        /// <summary>
        /// Returns false only when loading or listing the channels throws. The entries list is then
        /// left empty, so GetFirstMatch and GetFirstEntry return null.
        /// </summary>
        public bool Scan()
        {
            this.entries = new List<DeviceEntry>();
            try
            {
                this.registry.Load();
                this.channels = this.registry.GetChannels(true);
            }
            catch (Exception exn)
            {
                this.channels = new List<ChannelBase>();
                this.logger.WriteError(StringTable.CachedText003() + exn.Message + StringTable.CachedText004() + exn.InnerException);
                return false;
            }
            foreach (ChannelBase current in this.channels)
            {
                // Channels in either excluded state get no entry at all, so they are skipped by
                // both lookup methods below.
                if (current.GetState() != Option.FirstAlt && current.GetState() != Option.ThirdAlt)
                {
                    this.entries.Add(new DeviceScanner.DeviceEntry(current, this.scanner, this.logger));
                }
            }
            return true;
        }

        /// <summary>
        /// Walks the entries in channel order and returns the first match of the first entry that
        /// has one. With entries holding [], [m1, m2] and [m3] it returns m1, and it returns null
        /// when no entry has a match.
        /// </summary>
        public CommandMatcher GetFirstMatch()
        {
            foreach (DeviceEntry current in this.entries)
            {
                if (current.GetFirstMatch() != null)
                {
                    return current.GetFirstMatch();
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first entry whether or not it found any match, or null when the list is
        /// empty.
        /// </summary>
        public DeviceScanner.DeviceEntry GetFirstEntry()
        {
            foreach (DeviceScanner.DeviceEntry current in this.entries)
            {
                return current;
            }
            return null;
        }

        public class DeviceEntry
        {
            private ChannelBase channel;
            private List<CommandMatcher> matches;

            /// <summary>
            /// Match-search failures are caught so that one channel cannot stop the whole Scan; the
            /// exception is logged and matches becomes empty. For a channel in an excluded state,
            /// matches stays null, which GetFirstMatch treats like an empty list.
            /// </summary>
            public DeviceEntry(ChannelBase channel, ReaderScanner scanner, ILogger logger)
            {
                this.channel = channel;
                try
                {
                    if (channel.GetState() != Option.FirstAlt && channel.GetState() != Option.ThirdAlt)
                    {
                        this.matches = scanner.FindMatches(channel);
                    }
                }
                catch (Exception exn)
                {
                    this.matches = new List<CommandMatcher>();
                    logger.WriteError(StringTable.CachedText005() + exn.Message + StringTable.CachedText004() + exn.InnerException);
                }
            }

            public CommandMatcher GetFirstMatch()
            {
                if (this.matches != null && this.matches.Count > 0)
                {
                    return this.matches[0];
                }
                return null;
            }

            /// <summary>
            /// Falls back to StringTable.CachedText006() when the entry was built without a
            /// channel.
            /// </summary>
            public string GetPath()
            {
                if (this.channel != null)
                {
                    return this.channel.GetDisplayName();
                }
                return StringTable.CachedText006();
            }
        }
    }
}
