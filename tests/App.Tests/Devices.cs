/*
 * Helpers shared by the tests. Folder writes device files into a fresh temp folder and points the
 * HID_DEVICES environment variable at it. Script writes a script file. Get, Text and Call reach a
 * form's private fields and methods by name through reflection. HID_DEVICES is one value for the
 * whole process, so the assembly attribute turns off parallel test runs.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests
{
    /// <summary>
    /// Writes device files for the HID host stand-in into a new folder that HID_DEVICES names, and
    /// reaches the form's parts.
    /// </summary>
    internal static class Devices
    {
        public const string Keyboard = "vendor 0x1234\nproduct 0x2A5C\nversion 0x0100\nusage_page 1\nusage 6\nfeature_length 16\nmemory 512\n";
        public const string VendorDevice = "vendor 0x1234\nproduct 0x7001\nversion 0x0200\nusage_page 0xFF00\nusage 1\nfeature_length 16\nmemory 512\n";

        /// <summary>
        /// Each pair is a file name and its text.
        /// </summary>
        public static string Folder(params string[] namesAndTexts)
        {
            // The "N" format gives 32 hex digits with no dashes, so each call gets a new, empty
            // folder.
            string folder = Path.Combine(Path.GetTempPath(), "devices-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Arguments come in name and text pairs. No arguments leave the folder empty; an odd
            // count throws IndexOutOfRangeException on the last name.
            for (int i = 0; i < namesAndTexts.Length; i += 2)
            {
                File.WriteAllText(Path.Combine(folder, namesAndTexts[i]), namesAndTexts[i + 1]);
            }
            // The variable is set only after every file is written.
            Environment.SetEnvironmentVariable("HID_DEVICES", folder);
            return folder;
        }

        public static string Script(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "script-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(path, text);
            return path;
        }

        public static MainForm2 StartedForm()
        {
            MainForm2 form = new MainForm2();
            form.Show();
            return form;
        }

        public static T Get<T>(object owner, string name)
        {
            // Only instance fields that are not public are found; any other name makes GetField
            // return null, so the call throws.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        public static string Text(object owner, string name)
        {
            return Get<Control>(owner, name).Text;
        }

        public static void Call(object owner, string name)
        {
            // Invoke with null arguments fits only methods that take no parameters.
            owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, null);
        }
    }
}
