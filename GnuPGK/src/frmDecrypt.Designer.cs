namespace GnuPGK
{
    partial class frmDecrypt
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDecrypt));
            this.btnDecrypt = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtPassphrase = new System.Windows.Forms.TextBox();
            this.lblPassphrase = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtKeyForDecryption = new System.Windows.Forms.TextBox();
            this.txtOutputFile = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblOutputFile = new System.Windows.Forms.Label();
            this.bwDecryptProgress = new System.ComponentModel.BackgroundWorker();
            this.bwDecrypt = new System.ComponentModel.BackgroundWorker();
            this.grpDecrypt = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblTimeElapsedLabel = new System.Windows.Forms.Label();
            this.lblDecryptedSoFarLabel = new System.Windows.Forms.Label();
            this.lblDecryptedSoFar = new System.Windows.Forms.Label();
            this.lblTimeElapsed = new System.Windows.Forms.Label();
            this.lblEncryptedFileSize = new System.Windows.Forms.Label();
            this.lblOrigFileSizeLabel = new System.Windows.Forms.Label();
            this.tmrElapsedTime = new System.Windows.Forms.Timer(this.components);
            this.grpDecrypt.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDecrypt
            // 
            this.btnDecrypt.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDecrypt.Location = new System.Drawing.Point(15, 113);
            this.btnDecrypt.Name = "btnDecrypt";
            this.btnDecrypt.Size = new System.Drawing.Size(70, 23);
            this.btnDecrypt.TabIndex = 20;
            this.btnDecrypt.Text = "Decrypt";
            this.btnDecrypt.UseVisualStyleBackColor = true;
            this.btnDecrypt.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(465, 269);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtPassphrase
            // 
            this.txtPassphrase.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPassphrase.Location = new System.Drawing.Point(87, 60);
            this.txtPassphrase.Name = "txtPassphrase";
            this.txtPassphrase.PasswordChar = '*';
            this.txtPassphrase.Size = new System.Drawing.Size(101, 18);
            this.txtPassphrase.TabIndex = 18;
            // 
            // lblPassphrase
            // 
            this.lblPassphrase.AutoSize = true;
            this.lblPassphrase.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPassphrase.Location = new System.Drawing.Point(13, 63);
            this.lblPassphrase.Name = "lblPassphrase";
            this.lblPassphrase.Size = new System.Drawing.Size(68, 12);
            this.lblPassphrase.TabIndex = 17;
            this.lblPassphrase.Text = "Passphrase:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(195, 13);
            this.label1.TabIndex = 21;
            this.label1.Text = "Passphrase needed for the follwing key:";
            // 
            // txtKeyForDecryption
            // 
            this.txtKeyForDecryption.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtKeyForDecryption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtKeyForDecryption.Location = new System.Drawing.Point(204, 26);
            this.txtKeyForDecryption.Multiline = true;
            this.txtKeyForDecryption.Name = "txtKeyForDecryption";
            this.txtKeyForDecryption.ReadOnly = true;
            this.txtKeyForDecryption.Size = new System.Drawing.Size(303, 20);
            this.txtKeyForDecryption.TabIndex = 22;
            // 
            // txtOutputFile
            // 
            this.txtOutputFile.Location = new System.Drawing.Point(87, 84);
            this.txtOutputFile.Name = "txtOutputFile";
            this.txtOutputFile.Size = new System.Drawing.Size(391, 20);
            this.txtOutputFile.TabIndex = 25;
            // 
            // btnBrowse
            // 
            this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnBrowse.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowse.Location = new System.Drawing.Point(484, 85);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(25, 18);
            this.btnBrowse.TabIndex = 26;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblOutputFile
            // 
            this.lblOutputFile.AutoSize = true;
            this.lblOutputFile.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOutputFile.Location = new System.Drawing.Point(13, 88);
            this.lblOutputFile.Name = "lblOutputFile";
            this.lblOutputFile.Size = new System.Drawing.Size(65, 12);
            this.lblOutputFile.TabIndex = 27;
            this.lblOutputFile.Text = "Output File:";
            // 
            // bwDecryptProgress
            // 
            this.bwDecryptProgress.WorkerSupportsCancellation = true;
            this.bwDecryptProgress.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwDecryptProgress_DoWork);
            // 
            // bwDecrypt
            // 
            this.bwDecrypt.WorkerSupportsCancellation = true;
            this.bwDecrypt.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwDecrypt_DoWork);
            this.bwDecrypt.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwDecrypt_RunWorkerCompleted);
            // 
            // grpDecrypt
            // 
            this.grpDecrypt.Controls.Add(this.txtPassphrase);
            this.grpDecrypt.Controls.Add(this.btnBrowse);
            this.grpDecrypt.Controls.Add(this.lblOutputFile);
            this.grpDecrypt.Controls.Add(this.lblPassphrase);
            this.grpDecrypt.Controls.Add(this.btnDecrypt);
            this.grpDecrypt.Controls.Add(this.txtOutputFile);
            this.grpDecrypt.Controls.Add(this.label1);
            this.grpDecrypt.Controls.Add(this.txtKeyForDecryption);
            this.grpDecrypt.Location = new System.Drawing.Point(12, 12);
            this.grpDecrypt.Name = "grpDecrypt";
            this.grpDecrypt.Size = new System.Drawing.Size(528, 143);
            this.grpDecrypt.TabIndex = 28;
            this.grpDecrypt.TabStop = false;
            this.grpDecrypt.Text = "Decrypt File";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblOrigFileSizeLabel);
            this.groupBox1.Controls.Add(this.lblEncryptedFileSize);
            this.groupBox1.Controls.Add(this.lblTimeElapsed);
            this.groupBox1.Controls.Add(this.lblDecryptedSoFar);
            this.groupBox1.Controls.Add(this.lblTimeElapsedLabel);
            this.groupBox1.Controls.Add(this.lblDecryptedSoFarLabel);
            this.groupBox1.Location = new System.Drawing.Point(12, 161);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(528, 102);
            this.groupBox1.TabIndex = 29;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Decrypting Progress Info";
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
            // lblDecryptedSoFarLabel
            // 
            this.lblDecryptedSoFarLabel.AutoSize = true;
            this.lblDecryptedSoFarLabel.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDecryptedSoFarLabel.Location = new System.Drawing.Point(13, 51);
            this.lblDecryptedSoFarLabel.Name = "lblDecryptedSoFarLabel";
            this.lblDecryptedSoFarLabel.Size = new System.Drawing.Size(96, 12);
            this.lblDecryptedSoFarLabel.TabIndex = 17;
            this.lblDecryptedSoFarLabel.Text = "Decrypted So Far:";
            // 
            // lblDecryptedSoFar
            // 
            this.lblDecryptedSoFar.AutoSize = true;
            this.lblDecryptedSoFar.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDecryptedSoFar.Location = new System.Drawing.Point(202, 50);
            this.lblDecryptedSoFar.Name = "lblDecryptedSoFar";
            this.lblDecryptedSoFar.Size = new System.Drawing.Size(29, 12);
            this.lblDecryptedSoFar.TabIndex = 28;
            this.lblDecryptedSoFar.Text = "0 KB";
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
            // lblEncryptedFileSize
            // 
            this.lblEncryptedFileSize.AutoSize = true;
            this.lblEncryptedFileSize.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEncryptedFileSize.Location = new System.Drawing.Point(202, 26);
            this.lblEncryptedFileSize.Name = "lblEncryptedFileSize";
            this.lblEncryptedFileSize.Size = new System.Drawing.Size(29, 12);
            this.lblEncryptedFileSize.TabIndex = 30;
            this.lblEncryptedFileSize.Text = "0 KB";
            // 
            // lblOrigFileSizeLabel
            // 
            this.lblOrigFileSizeLabel.AutoSize = true;
            this.lblOrigFileSizeLabel.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOrigFileSizeLabel.Location = new System.Drawing.Point(13, 26);
            this.lblOrigFileSizeLabel.Name = "lblOrigFileSizeLabel";
            this.lblOrigFileSizeLabel.Size = new System.Drawing.Size(105, 12);
            this.lblOrigFileSizeLabel.TabIndex = 31;
            this.lblOrigFileSizeLabel.Text = "Encrypted File Size:";
            // 
            // tmrElapsedTime
            // 
            this.tmrElapsedTime.Interval = 1000;
            // 
            // frmDecrypt
            // 
            this.AcceptButton = this.btnDecrypt;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(552, 297);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpDecrypt);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDecrypt";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Decrypt File";
            this.Load += new System.EventHandler(this.frmDecrypt_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmDecrypt_FormClosed);
            this.grpDecrypt.ResumeLayout(false);
            this.grpDecrypt.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Button btnDecrypt;
        public System.Windows.Forms.Button btnCancel;
        public System.Windows.Forms.TextBox txtPassphrase;
        public System.Windows.Forms.Label lblPassphrase;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtKeyForDecryption;
        public System.Windows.Forms.Label lblOutputFile;
        private System.ComponentModel.BackgroundWorker bwDecryptProgress;
        private System.ComponentModel.BackgroundWorker bwDecrypt;
        private System.Windows.Forms.GroupBox grpDecrypt;
        public System.Windows.Forms.TextBox txtOutputFile;
        public System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.Label lblOrigFileSizeLabel;
        public System.Windows.Forms.Label lblEncryptedFileSize;
        public System.Windows.Forms.Label lblTimeElapsed;
        public System.Windows.Forms.Label lblDecryptedSoFar;
        public System.Windows.Forms.Label lblTimeElapsedLabel;
        public System.Windows.Forms.Label lblDecryptedSoFarLabel;
        private System.Windows.Forms.Timer tmrElapsedTime;
    }
}
