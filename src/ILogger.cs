/*
 * Writes timestamped log lines to a WinForms TextBox, or to the console when constructed with
 * noLog true, and can save the TextBox contents to a file. The constructor used fixes the mode.
 * With noLog set, lines go to the console and every save method does nothing. With neither a
 * TextBox nor noLog, Write discards its input and saving writes nothing. WriteBlankLine and
 * WriteError both route through Write, so they follow the same rules.
 */
using System;
using System.Windows.Forms;
using System.IO;
using StringTables;

namespace App
{
    internal class ILogger
    {
        private TextBox logBox;
        private bool noLog;

        public ILogger() 
        { }

        public ILogger(bool noLog)
        {
            this.noLog = noLog;
        }

        public ILogger(TextBox logBox)
        {
            this.logBox = logBox;
        }

        public void Write(string s)
        {
            if (noLog)
            {
                Console.WriteLine(s);
                return;
            }

            if (logBox != null)
            {
                // Appends the current time, a StringTable separator and the message as one new
                // line. The caret then moves to the end and scrolls there so the newest line stays
                // visible. Like any TextBox access, this has to run on the thread that created the
                // control.
                logBox.Text = logBox.Text + DateTime.Now.ToString() + StringTable.CachedText032() + s + Environment.NewLine;
                logBox.SelectionStart = logBox.Text.Length;
                logBox.ScrollToCaret();
            }
        }

        public void WriteBlankLine()
        {
            this.Write(StringTable.CachedText006());
        }

        public void WriteError(string s)
        {
            this.Write(StringTable.CachedText033() + s);
        }

        /// <summary>
        /// Opens the dialog in the user's Documents folder. Whether a file was chosen is judged
        /// from FileName alone, which is then passed on to SaveToPath.
        /// </summary>
        public void SaveLog()
        {
            if (!noLog)
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = StringTable.CachedText034();
                saveFileDialog.Title = StringTable.CachedText035();
                saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                saveFileDialog.ShowDialog();
                // If the file name is not an empty string, save the log to it.
                if (saveFileDialog.FileName != StringTable.CachedText006())
                {
                    SaveToPath(saveFileDialog.FileName);
                }
            }
        }

        public void SaveToPath(String outputFilePath)
        {
            if (!noLog && outputFilePath != StringTable.CachedText006())
            {
                SaveToFile(new FileInfo(outputFilePath));
            }
        }

        /// <summary>
        /// Writes the whole TextBox text in one call, replacing any existing file at that path.
        /// </summary>
        public void SaveToFile(FileInfo outputFile)
        {
            if (!noLog && logBox != null)
            {
                File.WriteAllText(outputFile.FullName, logBox.Text);
            }
        }
    }
}
