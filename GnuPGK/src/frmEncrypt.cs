/*
 * A dialog that encrypts either the current working file or text held in globalVar to one or more
 * recipient keys, optionally signing with a key that has a secret part. The form load fills a
 * checkable key list and a signing combo from gpgLib.PGPKC. On OK, btnOk_Click gathers the choices
 * into a DoEncryptObj. In file mode that object goes to bwEncrypt, which starts the
 * bwEncryptProgress poller and then blocks in gpgLib.encryptFile while the poller pushes the
 * output file's growing size and the elapsed time to the labels through updateProgress. When
 * bwEncrypt finishes it cancels the poller and closes the form; in text mode the form encrypts
 * synchronously and closes at once.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using Brirorio;

namespace GnuPGK
{
    public class frmEncrypt : System.Windows.Forms.Form
    {
        /// <summary>
        /// Start time of the current encryption, shared between the encrypting worker that sets it
        /// and the UI thread that subtracts it from the current time.
        /// </summary>
        public System.DateTime dtTimeStarted;
        public System.Windows.Forms.TableLayoutPanel tblpKeyManager;
        public System.Windows.Forms.ListView lstKeys;
        public System.Windows.Forms.ColumnHeader colUserId;
        private System.Windows.Forms.ColumnHeader colKeyId;
        private System.Windows.Forms.ColumnHeader colSize;
        private System.Windows.Forms.ColumnHeader colCipher;
        private System.Windows.Forms.ColumnHeader colTrust;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox cmbSigningKeys;
        private System.Windows.Forms.CheckBox chkSign;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox grpOptions;
        private System.Windows.Forms.Label lblPassphrase;
        private System.Windows.Forms.TextBox txtPassphrase;
        private System.Windows.Forms.Panel panel2;
        private System.ComponentModel.BackgroundWorker bwEncrypt;
        private System.ComponentModel.BackgroundWorker bwEncryptProgress;
        public System.Windows.Forms.CheckBox chkTextOutput;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.Label lblOrigFileSizeLabel;
        public System.Windows.Forms.Label lblOrigFileSize;
        public System.Windows.Forms.Label lblTimeElapsed;
        public System.Windows.Forms.Label lblEncryptedSoFar;
        public System.Windows.Forms.Label lblTimeElapsedLabel;
        public System.Windows.Forms.Label lblEncryptedSoFarLabel;
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern Int32 GetFileSize(IntPtr hFile, out Int64 lpFileSizeHigh);
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern IntPtr GetStdHandle(Int32 nStdHandle);
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern Boolean CloseHandle(IntPtr handle);
        /// <summary>
        /// Matches updateProgress's signature so that Invoke can call the same method again on the
        /// UI thread.
        /// </summary>
        private delegate void updateProgressDelegate(Int64 intValue);
        public string _outputString = "";
        public string _errorString = "";
        /// <summary>
        /// Defaults to true, so closing the dialog for any reason ends the application; a caller
        /// must set it to false before showing the form to keep the program running.
        /// </summary>
        public bool blnCloseOnFin = true;
        /// <summary>
        /// True selects file mode, which writes an output file on a background worker. False
        /// selects text mode, which encrypts globalVar.StrTextToEncryptDecrypt on the UI thread and
        /// stores the result back in globalVar.
        /// </summary>
        public bool blnEncryptFile = true;
        /// <summary>
        /// Built when the form is constructed, from globalVar.GpgHome. Its PGPKC collection feeds
        /// both key lists and the signing-key lookup, and its PRCGPG process is what Cancel kills.
        /// </summary>
        public gpgKLib gpgLib = new gpgKLib(globalVar.GpgHome);
        private System.ComponentModel.IContainer components = null;
        
        public frmEncrypt()
        {
            // The title takes the working file path with any double quotes removed, since the path
            // may arrive quoted.
            this.InitializeComponent();

            this.Text = "Encrypt - " + globalVar.CurrentWorkingFile.Replace("\"", "");
        }

        private void frmEncrypt_Load(object sender, System.EventArgs e)
        {
            // The key list must be filled before the user can tick recipients, so it is built on
            // Load.
            this.listKeys();
        }

        /// <summary>
        /// Only lstKeys is cleared here; cmbSigningKeys keeps entries from any earlier call and new
        /// ones are appended. A single key can appear in both the recipient list and the signing
        /// combo.
        /// </summary>
        public void listKeys()
        {
            this.lstKeys.Items.Clear();
            ListViewItem lstItem;
            ListViewItem.ListViewSubItem lstSubItem1;
            ListViewItem.ListViewSubItem lstSubItem2;
            ListViewItem.ListViewSubItem lstSubItem3;
            ListViewItem.ListViewSubItem lstSubItem4;
            foreach (PGPKey curKey in gpgLib.PGPKC)
            {
                // Only keys whose capability string contains "e" in any case are offered as
                // recipients.
                if (curKey.Capability.ToLower().Contains("e"))
                {
                    // Subitems are added in column order (Key ID, Size, Cipher, Trust), and each
                    // subitem's Name equals its text. The Tag holds the PGPKey object that
                    // btnOk_Click reads back.
                    lstItem = new ListViewItem(curKey.UserId);
                    lstSubItem1 = new ListViewItem.ListViewSubItem();
                    lstSubItem1.Name = curKey.KeyId;
                    lstSubItem1.Text = curKey.KeyId;
                    lstSubItem2 = new ListViewItem.ListViewSubItem();
                    lstSubItem2.Name = curKey.Size;
                    lstSubItem2.Text = curKey.Size;
                    lstSubItem3 = new ListViewItem.ListViewSubItem();
                    lstSubItem3.Name = curKey.Cipher;
                    lstSubItem3.Text = curKey.Cipher;
                    lstSubItem4 = new ListViewItem.ListViewSubItem();
                    lstSubItem4.Name = curKey.Trust;
                    lstSubItem4.Text = curKey.Trust;
                    lstItem.SubItems.Add(lstSubItem1);
                    lstItem.SubItems.Add(lstSubItem2);
                    lstItem.SubItems.Add(lstSubItem3);
                    lstItem.SubItems.Add(lstSubItem4);
                    lstItem.Tag = curKey;
                    this.lstKeys.Items.Add(lstItem);
                    // Re-selects the first row each time a key is added; selection is separate
                    // from the check boxes that btnOk_Click reads.
                    this.lstKeys.Items[0].Selected = true;
                }
                //has the secret key and the capability says this key is for signing or subkey is for signing
                if ((curKey.HasSecret & curKey.Capability.Contains("s")) || (curKey.SubKeys.Count > 0 && curKey.SubKeys[0].Capability.Contains("s")))
                {
                    // The "-->" separator is what btnOk_Click splits on to recover the key id, so
                    // a user id containing "-->" yields the wrong lookup key.
                    cmbSigningKeys.Items.Add(curKey.UserId + "-->" + curKey.KeyId);
                    // Setting Text on a DropDownList combo selects the matching item, so after the
                    // loop the first signing key is the one shown.
                    cmbSigningKeys.Text = cmbSigningKeys.Items[0].ToString();
                }
            }
        }

        /// <summary>
        /// btnCancel is left out, so Cancel stays usable while encryption runs with the rest of the
        /// dialog disabled.
        /// </summary>
        public void guiAble(bool enable)
        {
            lstKeys.Enabled = enable;
            btnOk.Enabled = enable;
            grpOptions.Enabled = enable;
        }

        /// <summary>
        /// Recipients are the rows whose check boxes are ticked, not the highlighted row. No check
        /// is made here that at least one row is ticked, so an empty list can be passed on.
        /// </summary>
        private void btnOk_Click(System.Object sender, System.EventArgs e)
        {
            List<PGPKey> keysToEncryptWith = new List<PGPKey>();
            foreach (ListViewItem item in lstKeys.CheckedItems)
            {
                keysToEncryptWith.Add((PGPKey)item.Tag);
            }

            DoEncryptObj enObj = new DoEncryptObj();
            enObj.FileToEncrypt = globalVar.CurrentWorkingFile;
            // CurrentWorkingFile may carry surrounding quotes; FileToEncrypt keeps them while the
            // output path strips them.
            enObj.OutputFile = globalVar.CurrentWorkingFile.Replace("\"", "") + ".pgp";
            enObj.KeysToEncryptWith = keysToEncryptWith;
            // Signing stays null unless chkSign is ticked, but the passphrase is copied
            // regardless; chkSign_CheckedChanged clears it when signing is turned off.
            enObj.KeyToSignWith = null;
            enObj.signingKeyPassphrase = txtPassphrase.Text;
            if (chkSign.Checked)
            {
                // Index 1 is the key id after the "-->" separator added in listKeys; with no
                // entries there is no key to sign with.
                if (cmbSigningKeys.Items.Count == 0)
                {
                    globalVar.ErrorMsg("No key to sign with!");
                    return;
                }
                // Example: a combo text of "Name-->1234ABCD" splits into "Name" and "1234ABCD",
                // and the second part indexes PGPKC.
                enObj.KeyToSignWith = gpgLib.PGPKC[Regex.Split(cmbSigningKeys.Text, "-->")[1]];
            }

            if (blnEncryptFile)
            {
                // The filter is built from description|pattern pairs, and the first pair becomes
                // the dialog's default type.
                string outfilter = "OpenPGP Encrypted File (*.pgp)|*.pgp|ASCII Armored File (*.asc)|*.asc|All files (*.*)|*.*";

                if (chkTextOutput.Checked)
                {
                    // Armored output switches the default extension to .asc and lists the .asc
                    // filter first in the save dialog.
                    enObj.OutputFile = globalVar.CurrentWorkingFile.Replace("\"", "") + ".asc";
                    outfilter = "ASCII Armored File (*.asc)|*.asc|OpenPGP Encrypted File (*.pgp)|*.pgp|All files (*.*)|*.*";
                }
                // Only the default output name is tested here. A name picked in the SaveFileDialog
                // gets that dialog's own overwrite prompt, which is on by default.
                if (File.Exists(enObj.OutputFile))
                {
                    DialogResult result = MessageBox.Show("File " + enObj.OutputFile + " exists do you want to overwrite it?"
                        , "File Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Hand);

                    if (result == DialogResult.Yes)
                    {
                        // The worker is started before the controls are disabled. Both calls
                        // happen on the UI thread, so the completion handler cannot re-enable the
                        // controls in between.
                        bwEncrypt.RunWorkerAsync(enObj);
                        guiAble(false);
                    }
                    else
                    {
                        SaveFileDialog sfd = new SaveFileDialog();
                        sfd.AddExtension = true;
                        sfd.Title = "Please Choose a new location for the encrypted file.";
                        sfd.Filter = outfilter;
                        // The dialog result is not checked; an empty FileNames after Cancel is
                        // what prevents encryption from starting.
                        sfd.ShowDialog();
                        if (sfd.FileNames.Length > 0)
                        {
                            enObj.OutputFile = sfd.FileName;
                            bwEncrypt.RunWorkerAsync(enObj);
                            guiAble(false);
                        }
                    }

                }
                else
                {
                    bwEncrypt.RunWorkerAsync(enObj);
                    guiAble(false);
                }
            }
            else
            {
                //Encrypt the text do not save it to file.
                //The encryptText will throw an error if the user does not enter the correct password.
                //catch this error and keep the gui open so they can enter the new password
                try
                {
                    // On success the form closes, which with blnCloseOnFin set also exits the
                    // application. On an exception the dialog stays open with its controls as they
                    // were, so the user can correct the passphrase and press OK again.
                    globalVar.StrEncryptDecryptResult = gpgLib.encryptText(globalVar.StrTextToEncryptDecrypt, enObj.KeysToEncryptWith,
                        true, enObj.KeyToSignWith, enObj.signingKeyPassphrase);
                    this.Close();
                }
                catch (Exception error)
                {
                    globalVar.ErrorMsg(error.Message);
                }   
               
            }
        }

        private void btnCancel_Click(System.Object sender, System.EventArgs e)
        {
            // Killing the gpg process ends encryptFile, but Close still runs, and with
            // blnCloseOnFin set the closed handler exits the application.
            if (bwEncrypt.IsBusy == true)
            {
                try
                {
                    // PRCGPG may not be running or may already have exited; any exception from
                    // Kill is ignored so that Cancel always reaches Close.
                    gpgLib.PRCGPG.Kill();
                }
                catch { }
                globalVar.ErrorMsg("Encryption Canceled!");
                this.guiAble(true);

            }
            this.Close();
        }

        private void chkSign_CheckedChanged(object sender, System.EventArgs e)
        {

            if (chkSign.Checked == true)
            {
                cmbSigningKeys.Enabled = true;
                txtPassphrase.Enabled = true;
            }
            else
            {
                cmbSigningKeys.Enabled = false;
                txtPassphrase.Text = "";
                txtPassphrase.Enabled = false;
            }
        }
       
        /// <summary>
        /// Raised on every close path: after success, after the completion handler, after Cancel
        /// and after the text-mode result.
        /// </summary>
        private void frmEncrypt_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // When this form is the whole application session, closing it, whether after success,
            // error or cancel, ends the program.
            if (blnCloseOnFin == true)
            {
                globalVar.ApplicationExit();
            }

        }

        /// <summary>
        /// Marshals onto the UI thread when called from the poller; exceptions from Invoke, such as
        /// after the form has closed, are dropped.
        /// </summary>
        private void updateProgress(Int64 intValue)
        {
            if (this.InvokeRequired == true)
            {
                
                try
                {
                    this.Invoke(new updateProgressDelegate(this.updateProgress), intValue);
                }
                catch
                {
                }
            }
            else
            {
                // Both sizes go through FileSizeFormatProvider with the custom "fs" format
                // specifier.
                lblEncryptedSoFar.Text = String.Format(new FileSizeFormatProvider(), "{0:fs}", intValue);
               
                // The original size is re-read from disk on every tick, using the path with quotes
                // removed.
                lblOrigFileSize.Text = String.Format(new FileSizeFormatProvider(), "{0:fs}", 
                    new System.IO.FileInfo(globalVar.CurrentWorkingFile.Replace("\"", "")).Length);

                // Example: 3 minutes 7 seconds after dtTimeStarted, the parts are "0", "3" and
                // "7". Padding turns them into "00:03:07".
                TimeSpan tsTimeElapsed = System.DateTime.Now - dtTimeStarted;
                // Days are folded into hours so runs longer than a day still show, e.g. 1 day 2 h
                // 5 min 9 s gives 26:05:09.
                string strHours = (tsTimeElapsed.Days * 24 + tsTimeElapsed.Hours).ToString();
                string strMinutes = tsTimeElapsed.Minutes.ToString();
                string strSeconds = tsTimeElapsed.Seconds.ToString();

                // Pads each part to two digits; hours of 100 or more are shown unpadded at full
                // width.
                if (strHours.Length < 2)
                {
                    strHours = "0" + strHours;
                }
                if (strMinutes.Length < 2)
                {strMinutes = "0" + strMinutes;}
                if (strSeconds.Length < 2)
                {strSeconds = "0" + strSeconds;}
                string strTimeElapsed = strHours + ":" + strMinutes + ":" + strSeconds;
                lblTimeElapsed.Text = strTimeElapsed;
            }
        }

        /// <summary>
        /// Polls the output file roughly every 100 ms and pushes its current length to the labels
        /// until bwEncryptProgress is cancelled, which happens only in
        /// bwEncrypt_RunWorkerCompleted.
        /// </summary>
        private void bwEncryptProgress_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The poller receives the same DoEncryptObj as the encrypting worker, so both use the
            // same OutputFile.
            DoEncryptObj workerArgs = (DoEncryptObj)e.Argument;

            string strOutputFile = workerArgs.OutputFile;
            long lngOrigFileSize = new System.IO.FileInfo(workerArgs.FileToEncrypt.Replace("\"", "")).Length;
            long lngEncryptedSoFar = 0;


            IntPtr f;
            do
            {
                try
                {
                    Application.DoEvents();
                    // Cancellation is checked both here and in the loop condition, so a cancel
                    // request made during the sleep ends the loop after one more poll.
                    if (bwEncryptProgress.CancellationPending == true)
                    {
                        break;
                    }

                    System.Threading.Thread.Sleep(100);
                    // The handle comes from the standard input slot and the size read into
                    // lngEncryptedSoFar is overwritten just below, so the size shown always comes
                    // from FileInfo on the output file. The handle is the process's own and stays open.
                    f = GetStdHandle(-10);
                    GetFileSize(f, out lngEncryptedSoFar);
                    // The output file may not exist yet in the first polls; the exception is
                    // swallowed by the empty catch and the loop simply tries again after the next
                    // sleep.
                    lngEncryptedSoFar = new System.IO.FileInfo(strOutputFile.Replace("\"", "")).Length;
                    updateProgress(lngEncryptedSoFar);
                
                }
                catch
                {

                }
            }
            while (bwEncryptProgress.CancellationPending == false);
           
        }

        /// <summary>
        /// Armoring is taken from chkTextOutput at run time rather than from DoEncryptObj, while
        /// the signing choice and passphrase come from the object.
        /// </summary>
        private void bwEncrypt_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // dtTimeStarted is written on the worker thread and read by updateProgress on the UI
            // thread; the elapsed time is measured from this point, not from the OK click.
            dtTimeStarted = System.DateTime.Now;
            DoEncryptObj workerArgs = (DoEncryptObj)e.Argument;


            //Encrypt File .. 
            try
            {
                // The progress poller starts before encryptFile because encryptFile blocks this
                // worker until the whole file is written.
                bwEncryptProgress.RunWorkerAsync(workerArgs);
                gpgLib.encryptFile(workerArgs.FileToEncrypt, workerArgs.OutputFile,
                      workerArgs.KeysToEncryptWith, true, true,
                      chkTextOutput.Checked,
                      workerArgs.KeyToSignWith,
                      workerArgs.signingKeyPassphrase);
            }
            catch (Exception error)
            {
                // The error is reported and swallowed here, so RunWorkerCompleted sees no Error
                // and closes the form just as it does on success.
                globalVar.ErrorMsg(error.Message);
            }

        }

        /// <summary>
        /// Runs even when encryptFile threw, since bwEncrypt_DoWork catches and only reports the
        /// error; the poller is cancelled before the form closes.
        /// </summary>
        private void bwEncrypt_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // The poller is only asked to stop; Close does not wait for its loop to end.
            guiAble(true);
            bwEncryptProgress.CancelAsync();
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when called from Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout is a three-row table: the key list takes the remaining height, options take
        /// 110 px and progress takes 134 px. lstKeys shows check boxes, which btnOk_Click depends
        /// on. cmbSigningKeys and txtPassphrase start disabled to match the unticked chkSign. OK is
        /// the AcceptButton, so Enter starts encryption. Only bwEncrypt has a completion handler;
        /// progress comes from the second worker rather than from ReportProgress.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEncrypt));
            this.tblpKeyManager = new System.Windows.Forms.TableLayoutPanel();
            this.lstKeys = new System.Windows.Forms.ListView();
            this.colUserId = new System.Windows.Forms.ColumnHeader();
            this.colKeyId = new System.Windows.Forms.ColumnHeader();
            this.colSize = new System.Windows.Forms.ColumnHeader();
            this.colCipher = new System.Windows.Forms.ColumnHeader();
            this.colTrust = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.grpOptions = new System.Windows.Forms.GroupBox();
            this.lblPassphrase = new System.Windows.Forms.Label();
            this.txtPassphrase = new System.Windows.Forms.TextBox();
            this.chkTextOutput = new System.Windows.Forms.CheckBox();
            this.chkSign = new System.Windows.Forms.CheckBox();
            this.cmbSigningKeys = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblOrigFileSizeLabel = new System.Windows.Forms.Label();
            this.lblOrigFileSize = new System.Windows.Forms.Label();
            this.lblTimeElapsed = new System.Windows.Forms.Label();
            this.lblEncryptedSoFar = new System.Windows.Forms.Label();
            this.lblTimeElapsedLabel = new System.Windows.Forms.Label();
            this.lblEncryptedSoFarLabel = new System.Windows.Forms.Label();
            this.bwEncrypt = new System.ComponentModel.BackgroundWorker();
            this.bwEncryptProgress = new System.ComponentModel.BackgroundWorker();
            this.tblpKeyManager.SuspendLayout();
            this.panel1.SuspendLayout();
            this.grpOptions.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblpKeyManager
            // 
            this.tblpKeyManager.ColumnCount = 1;
            this.tblpKeyManager.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblpKeyManager.Controls.Add(this.lstKeys, 0, 0);
            this.tblpKeyManager.Controls.Add(this.panel1, 0, 1);
            this.tblpKeyManager.Controls.Add(this.panel2, 0, 2);
            this.tblpKeyManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblpKeyManager.Location = new System.Drawing.Point(0, 0);
            this.tblpKeyManager.Name = "tblpKeyManager";
            this.tblpKeyManager.RowCount = 3;
            this.tblpKeyManager.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblpKeyManager.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tblpKeyManager.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 134F));
            this.tblpKeyManager.Size = new System.Drawing.Size(535, 376);
            this.tblpKeyManager.TabIndex = 2;
            // 
            // lstKeys
            // 
            this.lstKeys.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstKeys.CheckBoxes = true;
            this.lstKeys.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colUserId,
            this.colKeyId,
            this.colSize,
            this.colCipher,
            this.colTrust});
            this.lstKeys.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstKeys.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstKeys.FullRowSelect = true;
            this.lstKeys.GridLines = true;
            this.lstKeys.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstKeys.HideSelection = false;
            this.lstKeys.Location = new System.Drawing.Point(3, 3);
            this.lstKeys.Name = "lstKeys";
            this.lstKeys.ShowGroups = false;
            this.lstKeys.ShowItemToolTips = true;
            this.lstKeys.Size = new System.Drawing.Size(529, 126);
            this.lstKeys.TabIndex = 0;
            this.lstKeys.UseCompatibleStateImageBehavior = false;
            this.lstKeys.View = System.Windows.Forms.View.Details;
            // 
            // colUserId
            // 
            this.colUserId.Text = "User ID";
            this.colUserId.Width = 223;
            // 
            // colKeyId
            // 
            this.colKeyId.Text = "Key ID";
            this.colKeyId.Width = 100;
            // 
            // colSize
            // 
            this.colSize.Text = "Size";
            // 
            // colCipher
            // 
            this.colCipher.Text = "Cipher";
            // 
            // colTrust
            // 
            this.colTrust.Text = "Trust";
            this.colTrust.Width = 80;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.grpOptions);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 135);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(529, 104);
            this.panel1.TabIndex = 1;
            // 
            // grpOptions
            // 
            this.grpOptions.Controls.Add(this.lblPassphrase);
            this.grpOptions.Controls.Add(this.txtPassphrase);
            this.grpOptions.Controls.Add(this.chkTextOutput);
            this.grpOptions.Controls.Add(this.chkSign);
            this.grpOptions.Controls.Add(this.cmbSigningKeys);
            this.grpOptions.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpOptions.Location = new System.Drawing.Point(8, 7);
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Size = new System.Drawing.Size(433, 92);
            this.grpOptions.TabIndex = 5;
            this.grpOptions.TabStop = false;
            this.grpOptions.Text = "Options";
            // 
            // lblPassphrase
            // 
            this.lblPassphrase.AutoSize = true;
            this.lblPassphrase.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPassphrase.Location = new System.Drawing.Point(61, 69);
            this.lblPassphrase.Name = "lblPassphrase";
            this.lblPassphrase.Size = new System.Drawing.Size(176, 12);
            this.lblPassphrase.TabIndex = 6;
            this.lblPassphrase.Text = "Enter Passphrase for Signing Key:";
            // 
            // txtPassphrase
            // 
            this.txtPassphrase.Enabled = false;
            this.txtPassphrase.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPassphrase.Location = new System.Drawing.Point(270, 66);
            this.txtPassphrase.Name = "txtPassphrase";
            this.txtPassphrase.PasswordChar = '*';
            this.txtPassphrase.Size = new System.Drawing.Size(139, 21);
            this.txtPassphrase.TabIndex = 5;
            // 
            // chkTextOutput
            // 
            this.chkTextOutput.AutoSize = true;
            this.chkTextOutput.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkTextOutput.Location = new System.Drawing.Point(9, 16);
            this.chkTextOutput.Name = "chkTextOutput";
            this.chkTextOutput.Size = new System.Drawing.Size(85, 16);
            this.chkTextOutput.TabIndex = 3;
            this.chkTextOutput.Text = "Text Output";
            this.chkTextOutput.UseVisualStyleBackColor = true;
            // 
            // chkSign
            // 
            this.chkSign.AutoSize = true;
            this.chkSign.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkSign.Location = new System.Drawing.Point(135, 16);
            this.chkSign.Name = "chkSign";
            this.chkSign.Size = new System.Drawing.Size(134, 16);
            this.chkSign.TabIndex = 2;
            this.chkSign.Text = "Select Key for Signing";
            this.chkSign.UseVisualStyleBackColor = true;
            this.chkSign.CheckedChanged += new System.EventHandler(this.chkSign_CheckedChanged);
            // 
            // cmbSigningKeys
            // 
            this.cmbSigningKeys.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSigningKeys.Enabled = false;
            this.cmbSigningKeys.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbSigningKeys.FormattingEnabled = true;
            this.cmbSigningKeys.Location = new System.Drawing.Point(135, 39);
            this.cmbSigningKeys.Name = "cmbSigningKeys";
            this.cmbSigningKeys.Size = new System.Drawing.Size(274, 20);
            this.cmbSigningKeys.TabIndex = 4;
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.Location = new System.Drawing.Point(447, 33);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(447, 73);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 245);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(529, 128);
            this.panel2.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblOrigFileSizeLabel);
            this.groupBox1.Controls.Add(this.lblOrigFileSize);
            this.groupBox1.Controls.Add(this.lblTimeElapsed);
            this.groupBox1.Controls.Add(this.lblEncryptedSoFar);
            this.groupBox1.Controls.Add(this.lblTimeElapsedLabel);
            this.groupBox1.Controls.Add(this.lblEncryptedSoFarLabel);
            this.groupBox1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(8, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(512, 102);
            this.groupBox1.TabIndex = 30;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Encrypting Progress Info";
            // 
            // lblOrigFileSizeLabel
            // 
            this.lblOrigFileSizeLabel.AutoSize = true;
            this.lblOrigFileSizeLabel.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOrigFileSizeLabel.Location = new System.Drawing.Point(13, 26);
            this.lblOrigFileSizeLabel.Name = "lblOrigFileSizeLabel";
            this.lblOrigFileSizeLabel.Size = new System.Drawing.Size(94, 12);
            this.lblOrigFileSizeLabel.TabIndex = 31;
            this.lblOrigFileSizeLabel.Text = "Original File Size:";
            // 
            // lblOrigFileSize
            // 
            this.lblOrigFileSize.AutoSize = true;
            this.lblOrigFileSize.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOrigFileSize.Location = new System.Drawing.Point(202, 26);
            this.lblOrigFileSize.Name = "lblOrigFileSize";
            this.lblOrigFileSize.Size = new System.Drawing.Size(29, 12);
            this.lblOrigFileSize.TabIndex = 30;
            this.lblOrigFileSize.Text = "0 KB";
            // 
            // lblTimeElapsed
            // 
            this.lblTimeElapsed.AutoSize = true;
            this.lblTimeElapsed.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTimeElapsed.Location = new System.Drawing.Point(202, 76);
            this.lblTimeElapsed.Name = "lblTimeElapsed";
            this.lblTimeElapsed.Size = new System.Drawing.Size(55, 12);
            this.lblTimeElapsed.TabIndex = 29;
            this.lblTimeElapsed.Text = "00:00:00";
            // 
            // lblEncryptedSoFar
            // 
            this.lblEncryptedSoFar.AutoSize = true;
            this.lblEncryptedSoFar.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEncryptedSoFar.Location = new System.Drawing.Point(202, 50);
            this.lblEncryptedSoFar.Name = "lblEncryptedSoFar";
            this.lblEncryptedSoFar.Size = new System.Drawing.Size(29, 12);
            this.lblEncryptedSoFar.TabIndex = 28;
            this.lblEncryptedSoFar.Text = "0 KB";
            // 
            // lblTimeElapsedLabel
            // 
            this.lblTimeElapsedLabel.AutoSize = true;
            this.lblTimeElapsedLabel.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTimeElapsedLabel.Location = new System.Drawing.Point(13, 76);
            this.lblTimeElapsedLabel.Name = "lblTimeElapsedLabel";
            this.lblTimeElapsedLabel.Size = new System.Drawing.Size(77, 12);
            this.lblTimeElapsedLabel.TabIndex = 27;
            this.lblTimeElapsedLabel.Text = "Time Elapsed:";
            // 
            // lblEncryptedSoFarLabel
            // 
            this.lblEncryptedSoFarLabel.AutoSize = true;
            this.lblEncryptedSoFarLabel.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEncryptedSoFarLabel.Location = new System.Drawing.Point(13, 51);
            this.lblEncryptedSoFarLabel.Name = "lblEncryptedSoFarLabel";
            this.lblEncryptedSoFarLabel.Size = new System.Drawing.Size(95, 12);
            this.lblEncryptedSoFarLabel.TabIndex = 17;
            this.lblEncryptedSoFarLabel.Text = "Encrypted So Far:";
            // 
            // bwEncrypt
            // 
            this.bwEncrypt.WorkerSupportsCancellation = true;
            this.bwEncrypt.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwEncrypt_DoWork);
            this.bwEncrypt.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwEncrypt_RunWorkerCompleted);
            // 
            // bwEncryptProgress
            // 
            this.bwEncryptProgress.WorkerSupportsCancellation = true;
            this.bwEncryptProgress.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwEncryptProgress_DoWork);
            // 
            // frmEncrypt
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(535, 376);
            this.Controls.Add(this.tblpKeyManager);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEncrypt";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Encrypt";
            this.Load += new System.EventHandler(this.frmEncrypt_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmEncrypt_FormClosed);
            this.tblpKeyManager.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.grpOptions.ResumeLayout(false);
            this.grpOptions.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }


    /// <summary>
    /// Carries the choices made in btnOk_Click to the background workers so they need not read the
    /// dialog's controls.
    /// </summary>
    public class DoEncryptObj
    {
        /// <summary>
        /// Holds the PGPKey objects taken from the ticked rows; this list may be empty.
        /// </summary>
        private List<PGPKey> _KeysToEncryptWith;
        /// <summary>
        /// Null unless signing was chosen and a combo entry was resolved through PGPKC.
        /// </summary>
        private PGPKey _KeyToSignWith;
        private string _signingKeyPassphrase;
        /// <summary>
        /// Kept exactly as in globalVar.CurrentWorkingFile, possibly quoted. Code that needs a real
        /// path, such as FileInfo, strips the quotes first.
        /// </summary>
        private string _FileToEncrypt;
        /// <summary>
        /// Either the unquoted working path plus .pgp or .asc, or the name chosen in the
        /// SaveFileDialog. The poller reads this file's length to show progress.
        /// </summary>
        private string _OutputFile;

        public List<PGPKey> KeysToEncryptWith
        {
            get { return _KeysToEncryptWith; }
            set { _KeysToEncryptWith = value; }
        }

        public PGPKey KeyToSignWith
        {
            get { return _KeyToSignWith; }
            set { _KeyToSignWith = value; }
        }

        public string signingKeyPassphrase
        {
            get { return _signingKeyPassphrase; }
            set { _signingKeyPassphrase = value; }
        }

        public string FileToEncrypt
        {
            get { return _FileToEncrypt; }
            set { _FileToEncrypt = value; }
        }

        public string OutputFile
        {
            get { return _OutputFile; }
            set { _OutputFile = value; }
        }
    }
}
