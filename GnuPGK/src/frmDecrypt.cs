/*
 * Shows a passphrase dialog that decrypts either the current working file or a block of text held
 * in globalVar, using a gpgKLib instance. On load it looks up the key the input was encrypted
 * with, and it closes if none is found. In file mode the Decrypt button passes the passphrase and
 * output path to bwDecrypt. That worker starts bwDecryptProgress, which polls the growing output
 * file and sends its size and the elapsed time to the labels through updateProgress; when
 * decryption ends, the poller is cancelled and the form closes. In text mode decryption runs on
 * the UI thread, and closing the form exits the application unless blnCloseOnFin is cleared first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

namespace GnuPGK
{
    public partial class frmDecrypt : Form
    {
        
        /// <summary>
        /// GetFileSize returns the low 32 bits of a file's size and writes the high part to the out
        /// parameter.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern Int32 GetFileSize(IntPtr hFile, out long lpFileSizeHigh);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern IntPtr GetStdHandle(Int32 nStdHandle);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern Boolean CloseHandle(IntPtr handle);



        public DateTime dtTimeStarted;

        /// <summary>
        /// When true, closing the form for any reason, including Cancel or a missing key, calls
        /// globalVar.ApplicationExit.
        /// </summary>
        public bool blnCloseOnFin = true;
        public Brirorio.gpgKLib gpgLib = new Brirorio.gpgKLib(globalVar.GpgHome);

        /// <summary>
        /// Chooses the mode: true decrypts globalVar.CurrentWorkingFile to disk in the background,
        /// and false decrypts globalVar.StrTextToEncryptDecrypt synchronously. It must be set
        /// before the form loads, because Load reads it.
        /// </summary>
        public bool blnDecryptFile = true;

        public frmDecrypt()
        {
            InitializeComponent();
        }

        private void frmDecrypt_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (blnCloseOnFin)
            {
                globalVar.ApplicationExit();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // While decryption runs, Cancel kills the process held in gpgLib.PRCGPG and
                // re-enables the inputs; when idle it only closes the form. Any exception here is
                // swallowed.
                if (bwDecrypt.IsBusy)
                {
                    gpgLib.PRCGPG.Kill();
                    MessageBox.Show("Decryption Canceled!");
                    guiAble(true);
                }
                else
                {
                    this.Close();
                }
            }
            catch
            {
            }
            
        }

        private void btnOk_Click(object sender, EventArgs e)
        {

            // Both fields must be non-empty in either mode, even though text mode never uses the
            // output path.
            if (this.txtPassphrase.Text != "" && this.txtOutputFile.Text != "")
            {
                if (blnDecryptFile)
                {
                    // The passphrase and output path travel as an array, so either may hold any
                    // character.
                    bwDecrypt.RunWorkerAsync(new String[] { this.txtPassphrase.Text, this.txtOutputFile.Text });
                    guiAble(false);

                }
                else
                {
                    try
                    {
                        // In text mode the result goes into globalVar.StrEncryptDecryptResult for
                        // the caller to read after the form closes.
                        globalVar.StrEncryptDecryptResult = gpgLib.decryptText(globalVar.StrTextToEncryptDecrypt, this.txtPassphrase.Text);
                        this.Close();
                    }
                    catch (Exception x)
                    {
                        globalVar.ErrorMsg(x.Message);
                    }
                    
                }
            }
            else
            {
                MessageBox.Show("Please Fill out all fields!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        public void guiAble(bool enable)
        {
           this.grpDecrypt.Enabled = enable;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "All files (*.*)|*.*";
            sfd.ShowDialog();
            // A cancelled dialog leaves FileNames empty, so the existing output path is kept.
            if (sfd.FileNames.Length > 0)
            {
                this.txtOutputFile.Text = sfd.FileName;
            }
        }

        private delegate void updateProgressDelegate(long intValue);

        private void updateProgress(long intValue)
        {
            // The poller calls this from a worker thread, so it re-enters itself on the UI thread;
            // a failed Invoke, such as after the form is disposed, is dropped.
            if (this.InvokeRequired)
            {
                try
                {
                    this.Invoke(new updateProgressDelegate(updateProgress), intValue);
                }
                catch
                {
                }
            }
            else
            {
                lblDecryptedSoFar.Text = String.Format(new FileSizeFormatProvider(), "{0:fs}", intValue);
                // The encrypted file's size is read again on each tick, with quotes stripped from
                // the stored path.
                lblEncryptedFileSize.Text = String.Format(new FileSizeFormatProvider(), "{0:fs}", (new FileInfo(globalVar.CurrentWorkingFile.Replace("\"", ""))).Length);
                TimeSpan t = DateTime.Now - this.dtTimeStarted;
                // Days fold into hours so the count keeps going past a day: 1 day 2 h 3 min 4 s
                // shows as 26:03:04. Each part is padded to two digits only, so 100 hours shows
                // three digits.
                String sHours = (t.Days * 24 + t.Hours).ToString();
                String sMin = t.Minutes.ToString();
                String sSec = t.Seconds.ToString();

                if (sHours.Length < 2)
                    sHours = "0" + sHours;

                if (sMin.Length < 2)
                    sMin = "0" + sMin;

                if (sSec.Length < 2)
                    sSec = "0" + sSec;

                String sTime = sHours + ":" + sMin + ":" + sSec;
                lblTimeElapsed.Text = sTime;
            }
        }

        private void bwDecryptProgress_DoWork(object sender, DoWorkEventArgs e)
        {
            // The argument is the output path; splitting on '|' keeps it whole unless the path
            // contains that character.
            String[] args = e.Argument.ToString().Split(Char.Parse("|"));
            String sFileName = args[0];
            long sNewFileSize = 0;
            while (true)
            {
                // Polls every 100 ms until cancelled. Before the output file exists,
                // FileInfo.Length throws and the catch skips that tick, so the labels keep their
                // previous values.
                try
                {
                    Application.DoEvents();
    
                    if (bwDecryptProgress.CancellationPending)
                    {
                        break;
                    }
                    
                    System.Threading.Thread.Sleep(100);
                    // The standard handle is the process's own, and is not closed here.
                    IntPtr f = GetStdHandle(-10);
                    GetFileSize(f, out sNewFileSize);
                    sNewFileSize = new FileInfo(sFileName).Length;
                    //Send the size to updateProgress
                    updateProgress(sNewFileSize);

                }
                catch
                { }

            }
        }
        
        private void bwDecrypt_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The start time is set before the overwrite prompt, so time spent answering it
                // counts as elapsed.
                dtTimeStarted = DateTime.Now;
                String[] Args = (String[])e.Argument;
                String sPassPhrase = Args[0];
                String sOutputFile = Args[1];
                bool blnOverwrite = false;
                if (File.Exists(sOutputFile))
                {
                    // Declining returns before the poller starts, and RunWorkerCompleted still
                    // runs and closes the form.
                    DialogResult result = MessageBox.Show("File Exists! Do you want to overwrite?", "Output File Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                    if (result == DialogResult.Yes)
                    {
                        blnOverwrite = true;
                    }
                    else
                    {
                        blnOverwrite = false;
                        return;
                    }
                }
                // The poller starts only after the overwrite decision, so it watches the final
                // output path; decryptFile then blocks this worker until it returns.
                bwDecryptProgress.RunWorkerAsync(sOutputFile);
                gpgLib.decryptFile(globalVar.CurrentWorkingFile, sOutputFile, sPassPhrase, blnOverwrite);
            }
            catch (Exception x)
            {
                globalVar.ErrorMsg(x.Message);
            }
        }

        private void bwDecrypt_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            guiAble(true);
            // The poller's loop has no other exit, so this cancel is what stops it after each run.
            bwDecryptProgress.CancelAsync();
            this.Close();
        }

        private void frmDecrypt_Load(object sender, EventArgs e)
        {
            Brirorio.gpgKLib gpgLib = new Brirorio.gpgKLib(globalVar.GpgHome);
            try
            {
                String fileKeyForDecrpytion;


                if (blnDecryptFile)
                {
                    fileKeyForDecrpytion = gpgLib.findKeyFileEncryptedWith(globalVar.CurrentWorkingFile);
                    // The default output path drops surrounding quotes and the last four
                    // characters, so a quoted "C:\docs\a.txt.gpg" becomes C:\docs\a.txt. A name
                    // shorter than four characters throws, and the catch closes the form.
                    this.txtOutputFile.Text = globalVar.CurrentWorkingFile.Replace("\"", "").Substring(0, globalVar.CurrentWorkingFile.Replace("\"", "").Length - 4);
                }
                else
                {
                    fileKeyForDecrpytion = gpgLib.findKeyTextEncryptedWith(globalVar.StrTextToEncryptDecrypt);
                }

                // A null result from the lookup closes the form, which also exits the application
                // while blnCloseOnFin is set.
                if (fileKeyForDecrpytion == null)
                {
                    MessageBox.Show("No Secret Key available for decryption!");
                    this.Close();
                }
                else
                {
                    this.txtKeyForDecryption.Text = fileKeyForDecrpytion;
                }

            }
            catch (Exception x)
            {
                globalVar.ErrorMsg(x.Message);
                this.Close();
            }
        }
    }
}
