/*
 * Checks DeviceScanner against device folders that Devices.Folder writes. The cases are a known
 * product that matches, an entry that is listed but not matched, an empty folder, and a folder
 * that does not exist.
 */
using System;
using System.IO;
using StringTables;
using Xunit;

namespace App.Tests
{
    public class DeviceScannerTests
    {
        [Fact]
        public void ScanMatchesTheKeyboard()
        {
            // The asserted id 0x2A5C and version 0x0100 come from the keyboard text's product and
            // version lines.
            Devices.Folder("keyboard", Devices.Keyboard, "vendor-device", Devices.VendorDevice);
            DeviceScanner scanner = new DeviceScanner(new ILogger());
            Assert.True(scanner.Scan());
            CommandMatcher match = scanner.GetFirstMatch();
            Assert.Equal(0x2A5C, match.GetProductId());
            Assert.Equal(0x0100, match.GetVersionNumber());
            Assert.Equal(StringTable.CachedText009(), match.GetChannel().GetProductName());
        }

        [Fact]
        public void ADeviceThatCannotBeOpenedIsLeftOutAndAnUnknownOneIsNotMatched()
        {
            // This text holds only a usage line, with no vendor, product or feature length.
            string folder = Devices.Folder("a-broken", "usage 6\n", "vendor-device", Devices.VendorDevice);
            DeviceScanner scanner = new DeviceScanner(new ILogger());
            Assert.True(scanner.Scan());
            Assert.Null(scanner.GetFirstMatch());
            Assert.Equal(Path.Combine(folder, "vendor-device"), scanner.GetFirstEntry().GetPath());
        }

        [Fact]
        public void AnEmptyFolderGivesNoEntryAndAMissingOneFailsTheScan()
        {
            Devices.Folder();
            DeviceScanner scanner = new DeviceScanner(new ILogger());
            Assert.True(scanner.Scan());
            Assert.Null(scanner.GetFirstEntry());
            // The GUID-named path is never created, so this second Scan on the same scanner fails
            // and leaves no entry.
            Environment.SetEnvironmentVariable("HID_DEVICES", Path.Combine(Path.GetTempPath(), "missing-" + Guid.NewGuid().ToString("N")));
            Assert.False(scanner.Scan());
            Assert.Null(scanner.GetFirstEntry());
        }
    }
}
