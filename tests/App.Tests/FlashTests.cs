/*
 * Tests flashing scripts through ScriptFileReader and single-word access through PendingRequest,
 * then reads the keyboard's memory file, keyboard.mem, in the device folder to see what was
 * stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using StringTables;
using Xunit;

namespace App.Tests
{
    public class FlashTests
    {
        /// <summary>
        /// Scans afresh on each call, so it sees whatever folder HID_DEVICES names at that moment.
        /// </summary>
        private static CommandMatcher Keyboard()
        {
            DeviceScanner scanner = new DeviceScanner(new ILogger());
            scanner.Scan();
            return scanner.GetFirstMatch();
        }

        private static byte[] Memory(string folder)
        {
            return File.ReadAllBytes(Path.Combine(folder, "keyboard.mem"));
        }

        [Fact]
        public void FlashWritesTheBlocksBetweenTheNoticesAndKeepsOtherBytes()
        {
            string folder = Devices.Folder("keyboard", Devices.Keyboard);
            ScriptFileReader reader = new ScriptFileReader(new ILogger());
            List<string> notices = new List<string>();
            // Writes 24 bytes, 0x01 to 0x18, starting at 0x0002. They land at 0x02 to 0x19, so
            // memory[0x19] is 0x18 and bytes 0 to 3 read 0, 0, 1, 2.
            reader.Load(Devices.Script("2A5C\n01.00\n0002: 01 02 03 04 05 06 07 08 09 0A 0B 0C 0D 0E 0F 10 11 12 13 14 15 16 17 18\n"));
            Assert.True(reader.ExecuteScript(Keyboard(), () => notices.Add("first"), () => notices.Add("second")));
            // The first action runs before the writes and the second after the read-back.
            Assert.Equal(new[] { "first", "second" }, notices);
            // A second script on the same device must leave the first block in place and the
            // memory at 512 bytes.
            reader.Load(Devices.Script("2A5C\n01.00\n0130: AA BB\n"));
            Assert.True(reader.ExecuteScript(Keyboard(), () => { }, () => { }));
            byte[] memory = Memory(folder);
            Assert.Equal(512, memory.Length);
            Assert.Equal(new byte[] { 0, 0, 1, 2 }, new ArraySegment<byte>(memory, 0, 4));
            Assert.Equal(0x18, memory[0x19]);
            Assert.Equal(new byte[] { 0xAA, 0xBB }, new ArraySegment<byte>(memory, 0x130, 2));
        }

        [Fact]
        public void ABlockThatReadsBackDifferentFailsTheFlash()
        {
            Devices.Folder("keyboard", Devices.Keyboard);
            ScriptFileReader reader = new ScriptFileReader(new ILogger());
            // Every block is written before any is read back. FF overwrites byte 1, so the first
            // block reads back as 01 FF instead of 01 02.
            reader.Load(Devices.Script("2A5C\n01.00\n0000: 01 02\n0001: FF\n"));
            Assert.False(reader.ExecuteScript(Keyboard(), () => { }, () => { }));
        }

        [Fact]
        public void ARefusedWriteIsLoggedAndFailsTheFlash()
        {
            Devices.Folder("keyboard", Devices.Keyboard);
            TextBox log = new TextBox();
            ScriptFileReader reader = new ScriptFileReader(new ILogger(log));
            // Two bytes from 0x01FF reach 0x0200, one past the 512-byte memory.
            reader.Load(Devices.Script("2A5C\n01.00\n01FF: 01 02\n"));
            bool secondShown = false;
            // The thrown write skips the second action, and the message is logged instead.
            Assert.False(reader.ExecuteScript(Keyboard(), () => { }, () => secondShown = true));
            Assert.False(secondShown);
            Assert.Contains(StringTable.CachedText033(), log.Text);
        }

        [Fact]
        public void WordsAreStoredLittleEndian()
        {
            string folder = Devices.Folder("keyboard", Devices.Keyboard);
            ChannelBase channel = Keyboard().GetChannel();
            using (PendingRequest request = channel.OpenRequest())
            {
                request.WriteWord(4, 0x1234);
                Assert.Equal(0x1234, request.ReadWord(4));
            }
            // Read after the using block, where disposing the only request closes the channel's
            // handle.
            Assert.Equal(new byte[] { 0x34, 0x12 }, new ArraySegment<byte>(Memory(folder), 4, 2));
        }
    }
}
