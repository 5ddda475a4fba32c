using System;
using System.Diagnostics;

namespace Rentetix
{
    /// <summary>
    /// A new e-mail message, shown in the user's mail program for the user to complete and send.
    /// </summary>
    public class Email
    {
        /// <summary>
        /// The recipients, separated by ";".
        /// </summary>
        public string To { get; set; }

        /// <summary>
        /// The subject line.
        /// </summary>
        public string Subject { get; set; }

        /// <summary>
        /// Opens the message in the mail program registered for mailto: addresses.
        /// </summary>
        public void Display()
        {
            Process.Start("mailto:" + To + "?subject=" + Uri.EscapeDataString(Subject ?? string.Empty));
        }
    }
}
