using System;
using System.Drawing;
using System.Windows.Forms;

namespace GnuPGK
{
    /// <summary>
    /// A text box whose text is encrypted or decrypted in place through frmEncrypt and frmDecrypt
    /// in their text mode.
    /// </summary>
    public class frmEncryptDecryptText : Form
    {
        public TextBox txtText;
        public Button btnEncrypt;
        public Button btnDecrypt;
        public Button btnClose;

        public frmEncryptDecryptText()
        {
            InitializeComponent();
        }

        private void btnEncrypt_Click(object sender, EventArgs e)
        {
            // The text and the result pass through globalVar, not through the child form. Clearing
            // the result first stops a previous run's result from being copied back when this run
            // is cancelled.
            globalVar.StrTextToEncryptDecrypt = txtText.Text;
            globalVar.StrEncryptDecryptResult = "";
            frmEncrypt frmEncrypt = new frmEncrypt();
            frmEncrypt.blnEncryptFile = false;
            // Text output is forced on and locked, so the result lands in globalVar and not in a
            // file.
            frmEncrypt.chkTextOutput.Checked = true;
            frmEncrypt.chkTextOutput.Enabled = false;
            frmEncrypt.blnCloseOnFin = false;
            // The handler is attached before Show. Show is modeless, so this form stays usable
            // while the child is open.
            frmEncrypt.FormClosed += new FormClosedEventHandler(encryptDecrypt_FormClosed);
            frmEncrypt.Show();
        }

        private void btnDecrypt_Click(object sender, EventArgs e)
        {
            globalVar.StrTextToEncryptDecrypt = txtText.Text;
            globalVar.StrEncryptDecryptResult = "";
            frmDecrypt frmDecrypt = new frmDecrypt();
            frmDecrypt.blnDecryptFile = false;
            frmDecrypt.blnCloseOnFin = false;
            // The output file controls are filled and disabled because text mode writes no file.
            frmDecrypt.txtOutputFile.Text = "NA";
            frmDecrypt.txtOutputFile.Enabled = false;
            frmDecrypt.btnBrowse.Enabled = false;
            frmDecrypt.FormClosed += new FormClosedEventHandler(encryptDecrypt_FormClosed);
            frmDecrypt.Show();
        }

        private void encryptDecrypt_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A cancelled or failed run leaves the result empty and the text as it was.
            if (globalVar.StrEncryptDecryptResult != "")
            {
                txtText.Text = globalVar.StrEncryptDecryptResult;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.txtText = new TextBox();
            this.btnEncrypt = new Button();
            this.btnDecrypt = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();
            this.txtText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtText.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtText.Location = new Point(12, 12);
            this.txtText.Multiline = true;
            this.txtText.ScrollBars = ScrollBars.Both;
            this.txtText.Size = new Size(510, 300);
            this.txtText.TabIndex = 0;
            this.btnEncrypt.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnEncrypt.Location = new Point(285, 322);
            this.btnEncrypt.Size = new Size(75, 23);
            this.btnEncrypt.TabIndex = 1;
            this.btnEncrypt.Text = "Encrypt";
            this.btnEncrypt.Click += new EventHandler(this.btnEncrypt_Click);
            this.btnDecrypt.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnDecrypt.Location = new Point(366, 322);
            this.btnDecrypt.Size = new Size(75, 23);
            this.btnDecrypt.TabIndex = 2;
            this.btnDecrypt.Text = "Decrypt";
            this.btnDecrypt.Click += new EventHandler(this.btnDecrypt_Click);
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.Location = new Point(447, 322);
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ClientSize = new Size(534, 357);
            this.Controls.AddRange(new Control[] { this.txtText, this.btnEncrypt, this.btnDecrypt, this.btnClose });
            this.Font = new Font("Verdana", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "frmEncryptDecryptText";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Encrypt/Decrypt Plain Text";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
