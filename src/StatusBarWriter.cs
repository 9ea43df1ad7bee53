using System;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// Writes status texts into the status bar label it is given.
    /// </summary>
    internal class StatusBarWriter
    {
        private ToolStripStatusLabel label;

        public StatusBarWriter(ToolStripStatusLabel label)
        {
            this.label = label;
        }

        public void SetText(String text)
        {
            this.label.Text = text;
        }
    }
}
