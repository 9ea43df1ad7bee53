/*
 * Tests of loading script files into the main form through its ScriptFileReader. Fixtures come
 * from Devices, which creates device folders and script files, starts the form and reads its
 * private controls by name. The first two tests load a script, refresh the view and check the
 * labels, status and buttons. The last test checks that a broken or absent file fails to load and
 * is logged.
 */
using System.IO;
using System.Windows.Forms;
using StringTables;
using Xunit;

namespace App.Tests
{
    public class ScriptFileReaderTests
    {
        /// <summary>
        /// The first two lines are the codes shown in the form, joined by a separator. The blank
        /// line between the data lines must not stop the load.
        /// </summary>
        private const string Script = "2A5C\n01.00\n0000: 01 02 03 04\n\n0010: 0A 0B\n";

        [Fact]
        public void OpenShowsTheScriptAndCloseTakesItAway()
        {
            Devices.Folder("keyboard", Devices.Keyboard);
            string path = Devices.Script(Script);
            using (MainForm2 form = Devices.StartedForm())
            {
                Assert.True(Devices.Get<ScriptFileReader>(form, "scriptReader").Load(path));
                // The view is refreshed by hand after Load before any control is read.
                Devices.Call(form, "UpdateView");
                Assert.Equal(Path.GetFileName(path), Devices.Text(form, "scriptNameLabel"));
                Assert.Equal("2A5C" + StringTable.CachedText077() + "01.00", Devices.Text(form, "scriptCodesLabel"));
                Assert.Equal(StringTable.CachedText271(), Devices.Get<ToolStripStatusLabel>(form, "statusLabel").Text);
                Assert.True(Devices.Get<Button>(form, "flashButton").Enabled);
                ToolStripButton closeButton = Devices.Get<ToolStripButton>(form, "closeButton");
                Assert.True(closeButton.Enabled);
                // Closing resets the name label and disables the close button again.
                closeButton.PerformClick();
                Assert.Equal(StringTable.CachedText236(), Devices.Text(form, "scriptNameLabel"));
                Assert.False(closeButton.Enabled);
                Assert.Equal(StringTable.CachedText272(), Devices.Get<ToolStripStatusLabel>(form, "statusLabel").Text);
            }
        }

        /// <summary>
        /// The cases are, in order: a different version, a different code, and no device folder at
        /// all.
        /// </summary>
        [Theory]
        [InlineData("2A5C\n01.01\n", "keyboard", "270")]
        [InlineData("2A5D\n01.00\n", "keyboard", "269")]
        [InlineData("2A5C\n01.00\n", null, "268")]
        public void TheStatusNamesTheFirstMismatch(string script, string device, string status)
        {
            if (device == null)
            {
                Devices.Folder();
            }
            else
            {
                Devices.Folder(device, Devices.Keyboard);
            }
            using (MainForm2 form = Devices.StartedForm())
            {
                Devices.Get<ScriptFileReader>(form, "scriptReader").Load(Devices.Script(script));
                Devices.Call(form, "UpdateView");
                // The expected text is "CachedText" followed by the case's number.
                Assert.Equal("CachedText" + status, Devices.Get<ToolStripStatusLabel>(form, "statusLabel").Text);
                Assert.False(Devices.Get<Button>(form, "flashButton").Enabled);
            }
        }

        [Theory]
        [InlineData("2A5C\n", "line")]
        [InlineData("2A5C\n01.00\n0000: 01 0G\n", "line 3")]
        [InlineData("2A5C\n01.00\n0000 01 02\n", "line 3")]
        [InlineData("2A5C\n01.00\n0000: 01 1FF\n", "line 3")]
        [InlineData(null, "")]
        public void ABrokenFileIsNotLoadedAndTheLogSaysWhy(string script, string said)
        {
            TextBox log = new TextBox();
            ScriptFileReader reader = new ScriptFileReader(new ILogger(log));
            // A good script is loaded first, so the failed load must also drop it, as IsLoaded
            // shows.
            reader.Load(Devices.Script(Script));
            // A null script stands for a path no script was written to. Its expected text is
            // empty, so only the logged path is checked.
            string path = script == null ? Path.Combine(Path.GetTempPath(), "missing.txt") : Devices.Script(script);
            Assert.False(reader.Load(path));
            Assert.False(reader.IsLoaded());
            Assert.Contains(StringTable.CachedText033() + path, log.Text);
            Assert.Contains(said, log.Text);
        }
    }
}
