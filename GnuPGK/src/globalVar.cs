/*
 * Shared static state for the forms, with helpers that show an error box and exit after disposing
 * the key manager's GnuPG object.
 */
using System;
using System.Windows.Forms;

// ReSharper disable CheckNamespace

namespace GnuPGK
// ReSharper restore CheckNamespace
{
    internal class globalVar
    {
        public static string CmdArg;
        public static string CurrentWorkingFile = "none";
        /// <summary>
        /// Quoted so the GPG folder beside the executable stays one argument when its path has
        /// spaces.
        /// </summary>
        public static string GpgHome =  "\"" + System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\GPG" + "\""  ;
        public static string StrTextToEncryptDecrypt = "";
        public static string StrEncryptDecryptResult = "";
        public static Brirorio.PGPKey SelectedPgpKey;

        public static void ErrorMsg(string message)
        {
            MessageBox.Show(message, "GnuPGk Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ApplicationExit()
        {
            try
            {
                // Any exception here is swallowed so a failed dispose never stops the exit below.
                GnuPGKKeyManager.staticVar.noiGnuPG.Dispose();
            }
            catch
            {
                // ignored
            }
            Environment.Exit(Environment.ExitCode);
        }
    }
}
