using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// Loads a script file and flashes it into a device. The file is plain text: the primary code
    /// as the device label shows it, the secondary code likewise, then one block a line, a hex
    /// offset, a colon and hex bytes ("0000: 01 02 03 04"). Blank lines are passed over.
    /// </summary>
    internal class ScriptFileReader
    {
        private const int LockTimeout = 5000;
        private ILogger logger;
        private string path;
        private string primaryCode;
        private string secondaryCode;
        private List<KeyValuePair<uint, byte[]>> blocks;

        public ScriptFileReader(ILogger logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// Cancelling the dialog changes nothing.
        /// </summary>
        public void BrowseAndLoad()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.Load(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Unloads the current script, then loads the file. A file that cannot be read or breaks
        /// the form is not loaded, and the log says why.
        /// </summary>
        public bool Load(string path)
        {
            this.Unload();
            int lineNumber = 0;
            try
            {
                string[] lines = File.ReadAllLines(path);
                if (lines.Length < 2)
                {
                    throw new FormatException("a script starts with the primary and the secondary code lines");
                }
                List<KeyValuePair<uint, byte[]>> loaded = new List<KeyValuePair<uint, byte[]>>();
                for (lineNumber = 3; lineNumber <= lines.Length; lineNumber++)
                {
                    string[] parts = lines[lineNumber - 1].Split(':');
                    if (parts.Length == 1 && parts[0].Trim().Length == 0)
                    {
                        continue;
                    }
                    if (parts.Length != 2)
                    {
                        throw new FormatException("a block is a hex offset, a colon and hex bytes");
                    }
                    byte[] data = parts[1].Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(text => Convert.ToByte(text, 16)).ToArray();
                    loaded.Add(new KeyValuePair<uint, byte[]>(Convert.ToUInt32(parts[0].Trim(), 16), data));
                }
                this.primaryCode = lines[0].Trim();
                this.secondaryCode = lines[1].Trim();
                this.blocks = loaded;
                this.path = path;
                return true;
            }
            catch (Exception exn)
            {
                this.logger.WriteError(path + (lineNumber > 0 ? ", line " + lineNumber : "") + ": " + exn.Message);
                return false;
            }
        }

        public void Unload()
        {
            this.path = null;
            this.blocks = null;
        }

        public bool IsLoaded()
        {
            return this.path != null;
        }

        public string GetFileName()
        {
            return Path.GetFileName(this.path);
        }

        public string GetPrimaryCodeText()
        {
            return this.primaryCode;
        }

        public string GetSecondaryCodeText()
        {
            return this.secondaryCode;
        }

        /// <summary>
        /// Writes every block, reads each back and compares. True only when all read back equal;
        /// a device error is logged and gives false.
        /// </summary>
        public bool ExecuteScript(CommandMatcher match, Action first, Action second)
        {
            try
            {
                using (PendingRequest request = match.GetChannel().OpenRequest())
                {
                    request.Lock(LockTimeout);
                    try
                    {
                        first();
                        foreach (KeyValuePair<uint, byte[]> block in this.blocks)
                        {
                            request.WriteBuffer(block.Key, block.Value.Length, block.Value);
                        }
                        bool same = true;
                        foreach (KeyValuePair<uint, byte[]> block in this.blocks)
                        {
                            byte[] readBack = new byte[block.Value.Length];
                            request.ReadBuffer(block.Key, readBack.Length, ref readBack);
                            same = same && readBack.SequenceEqual(block.Value);
                        }
                        second();
                        return same;
                    }
                    finally
                    {
                        request.Refresh();
                    }
                }
            }
            catch (Exception exn)
            {
                this.logger.WriteError(exn.Message);
                return false;
            }
        }
    }
}
