/*
 * Reads the command line, records each recognised switch and the path after it in globalVar, and
 * opens the matching form: decrypt for -d, encrypt for -e, or the key manager after importing a
 * key for -i. With no arguments the key manager opens. If arguments were given but none matched a
 * switch, a usage message is shown instead.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;


namespace GnuPGK
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Element 0 is the program path, so a length above 1 means at least one user argument,
            // and the switches are looked for from element 1.
            string[] args = Environment.GetCommandLineArgs();

            if (args.Length > 1)
            {
                // The bound stops one short of the end so that args[++x] always has a path to
                // read; a switch given as the last argument is skipped. After a form closes, the
                // loop goes on with any remaining arguments.
                for (int x = 1; x < args.Length - 1; x++)
                {
                    // Matching is by substring, and -d is tested before -e and -i, so an argument
                    // containing "-d" anywhere goes to decryption.
                    if (args[x].Contains("-d"))
                    {
                        //Decrypt
                        globalVar.CmdArg = args[x];
                        // The ++x makes the path the current argument so the loop skips it. The
                        // stored path is wrapped in double quotes, e.g. C:\a b.gpg becomes "C:\a
                        // b.gpg".
                        globalVar.CurrentWorkingFile = ("\"" + args[++x] + "\"");
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);
                        Application.Run(new frmDecrypt());
                    }
                    else if (args[x].Contains("-e"))
                    {
                        //Encrypt
                        globalVar.CmdArg = args[x];
                        globalVar.CurrentWorkingFile = ("\"" + args[++x] + "\"");
                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);
                        Application.Run(new frmEncrypt());
                    }
                    else if (args[x].Contains("-i"))
                    {
                        globalVar.CmdArg = args[x];
                        globalVar.CurrentWorkingFile = ("\"" + args[++x] + "\"");

                        try
                        {
                            Brirorio.gpgKLib Gpg = new Brirorio.gpgKLib(globalVar.GpgHome);

                            Gpg.importKey(globalVar.CurrentWorkingFile);

                            MessageBox.Show("GPG Key imported Successfully!", "GnuPGk Import", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        catch (Exception ex)
                        {
                            // A failed import is reported here, and the key manager below still
                            // opens.
                            globalVar.ErrorMsg(ex.Message);
                        }

                        Application.EnableVisualStyles();
                        Application.SetCompatibleTextRenderingDefault(false);
                        Application.Run(new GnuPGKKeyManager());
                    }
                }

                // CmdArg is set only when a switch matched, so it stays null after the loop when
                // no argument matched.
                if (globalVar.CmdArg == null)
                {
                    //Show Usage
                    showUsageOptions();
                }
            }
            else
            {
                //No Arguments - Display Main Form
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new GnuPGKKeyManager());
            }
        }

        private static void showUsageOptions()
        {
            string strUsageMsg = "See Usage Options Below:" + System.Environment.NewLine + System.Environment.NewLine;
            strUsageMsg = strUsageMsg + "GnuPGk.exe -d  <fileToDecrypt> = Decrypt Specified GPG File" + System.Environment.NewLine;
            strUsageMsg = strUsageMsg + "GnuPGk.exe -e  <fileToEncrypt> = Encrypt Specified File" + System.Environment.NewLine;
            strUsageMsg = strUsageMsg + "GnuPGk.exe -i  <keyFileToImport> = Import Specified Key File" + System.Environment.NewLine;

            MessageBox.Show(strUsageMsg, "GnuPGk Command Usage Options");

        }
    }
}
