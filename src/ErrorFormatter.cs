using System;
using System.Runtime.InteropServices;

namespace App {
  internal sealed class ErrorFormatter { // Win32 facade

    #region Constant

    // Source flag (use WinApi message table)
    internal const Int16 FromSystem = 0x1000;

    #endregion

    #region Method

    /// <summary>Formats message.</summary>
    /// <param name="flags">Flags.</param>
    /// <param name="source">Source.</param>
    /// <param name="messageId">Identifier.</param>
    /// <param name="languageId">Language.</param>
    /// <param name="buffer">Buffer.</param>
    /// <param name="size">Size.</param>
    /// <param name="arguments">Arguments.</param>
    /// <returns>Length of the message, 0 = failed.</returns>
    [DllImport("kernel32.dll", EntryPoint = "FormatMessage", CharSet = CharSet.Auto, SetLastError = true)]
    internal static extern Int32 FormatMessage(
       Int32 flags, ref Int64 source, Int32 messageId,
       Int32 languageId, String buffer, Int32 size, Int32 arguments
    );

    /// <summary>Builds the text of the last Win32 error.</summary>
    /// <param name="text">Leading text.</param>
    /// <returns>Error message text.</returns>
    internal String BuildErrorMessage(String text) {
     Int32 length = 0; // length

     // Buffer of 129 NUL characters. FormatMessage is told it may use 128 of them, which leaves
     // one character spare; only the length it returns is kept.
     String message = new String('\0', 129); // message text

     Int64 source = 0; // source of message

     // Read this before any other call. The code comes from the most recent P/Invoke declared with
     // SetLastError.
     Int32 code = Marshal.GetLastWin32Error(); // get last error code

     // get message
     length = FormatMessage(FromSystem,
      ref source, code, 0, message, message.Length - 1, 0
     );

     // System messages end in CR LF, so those two characters are cut. A length of 0 means
     // FormatMessage failed, and the text is then empty.
     message = message.Substring(0, length); // drop the unused NUL padding
     if (length > 2) { // if have
      message = message.Remove(length - 2, 2); // del CR + LF
     }

     // Message
     message = StringTables.StringTable.CachedText164() + text + StringTables.StringTable.CachedText195() +
      message + StringTables.StringTable.CachedText164();

     return message; // result
    }
    #endregion
  }

}
