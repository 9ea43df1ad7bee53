/*
 * Tests MainForm2 as a user would see it: the title and the log at start, the device labels, the
 * Retrieve button, toggling the log, saving the log, the About box and Exit. Each test points
 * HID_DEVICES at a fresh folder through Devices, shows the form, and reads its private controls by
 * field name.
 */
using System;
using System.IO;
using System.Windows.Forms;
using StringTables;
using Xunit;

namespace App.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void StartWritesTheTitleToTheLogAndShowsTheDevice()
        {
            Devices.Folder("keyboard", Devices.Keyboard);
            using (MainForm2 form = Devices.StartedForm())
            {
                // The title is the string table text followed by the version, and the log's last
                // line repeats it.
                Assert.Equal(StringTable.CachedText261() + "1.0.0", form.Text);
                Assert.EndsWith(form.Text + Environment.NewLine, Devices.Text(form, "logTextBox"));
                Assert.Equal(StringTable.CachedText272(), Devices.Get<ToolStripStatusLabel>(form, "statusLabel").Text);
                Assert.Equal(StringTable.CachedText009(), Devices.Text(form, "deviceNameLabel"));
                // Product 0x2A5C shows as four hex digits. Version 0x0100 shows as its high and
                // low bytes, 01 and 00, joined by a dot.
                Assert.Equal("2A5C", Devices.Text(form, "primaryCodeLabel"));
                Assert.Equal("01.00", Devices.Text(form, "secondaryCodeLabel"));
            }
        }

        [Fact]
        public void RetrieveShowsAChangedDevice()
        {
            string folder = Devices.Folder("keyboard", Devices.Keyboard);
            using (MainForm2 form = Devices.StartedForm())
            {
                // Changing the version to 0x0203 on disk and clicking Retrieve must show 02.03, so
                // the labels come from a new read of the device.
                File.WriteAllText(Path.Combine(folder, "keyboard"), Devices.Keyboard.Replace("0x0100", "0x0203"));
                Devices.Get<Button>(form, "retrieveButton").PerformClick();
                Assert.Equal("02.03", Devices.Text(form, "secondaryCodeLabel"));
            }
        }

        [Fact]
        public void TheButtonAndTheMenuItemHideAndShowTheLog()
        {
            Devices.Folder();
            using (MainForm2 form = Devices.StartedForm())
            {
                SplitContainer workSplit = Devices.Get<SplitContainer>(form, "workSplit");
                ToolStripButton showLogButton = Devices.Get<ToolStripButton>(form, "showLogButton");
                // The button and the menu item act on the same state: the button collapses the log
                // and unchecks itself, and the menu item brings the log back and checks the button
                // again.
                showLogButton.PerformClick();
                Assert.True(workSplit.Panel2Collapsed);
                Assert.False(showLogButton.Checked);
                Devices.Get<ToolStripMenuItem>(form, "showLogMenuItem").PerformClick();
                Assert.False(workSplit.Panel2Collapsed);
                Assert.True(showLogButton.Checked);
            }
        }

        [Fact]
        public void SavedLogHoldsTheLogText()
        {
            Devices.Folder();
            using (MainForm2 form = Devices.StartedForm())
            {
                // GetTempFileName creates an empty file, which SaveToPath then writes over.
                string path = Path.GetTempFileName();
                Devices.Get<ILogger>(form, "logger").SaveToPath(path);
                Assert.Equal(Devices.Text(form, "logTextBox"), File.ReadAllText(path));
            }
        }

        [Fact]
        public void AboutShowsTheAssemblyAttributes()
        {
            using (AboutForm about = new AboutForm())
            {
                Assert.Equal(String.Format(StringTable.CachedText030(), "App"), about.Text);
                Assert.Equal("App", Devices.Text(about, "labelProductName"));
                Assert.Equal(String.Format(StringTable.CachedText031(), "1.0.0.0"), Devices.Text(about, "labelVersion"));
                Assert.StartsWith("Copyright", Devices.Text(about, "labelCopyright"));
                Assert.Equal("App developers", Devices.Text(about, "labelCompanyName"));
                Assert.Contains("HID device", Devices.Text(about, "textBoxDescription"));
            }
        }

        [Fact]
        public void ExitClosesTheProgram()
        {
            Devices.Folder();
            // The form is not in a using block because Exit disposes it, and IsDisposed confirms
            // that.
            MainForm2 form = Devices.StartedForm();
            Devices.Get<ToolStripMenuItem>(form, "exitMenuItem").PerformClick();
            Assert.True(form.IsDisposed);
        }
    }
}
