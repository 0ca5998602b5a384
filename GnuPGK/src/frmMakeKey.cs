using System;
using System.Drawing;
using System.Windows.Forms;
using Brirorio;

namespace GnuPGK
{
    /// <summary>
    /// Asks for a new key pair's fields and hands them to the Key Manager's bwMakeKey.
    /// </summary>
    public class frmMakeKey : Form
    {
        public TextBox txtRealName;
        public TextBox txtEmail;
        public ComboBox cmbKeyType;
        public ComboBox cmbKeyLength;
        public TextBox txtPassphrase;
        public TextBox txtConfirmPassphrase;
        public TextBox txtExpireDate;
        public Button btnOk;
        public Button btnCancel;
        private Label lblRealName;
        private Label lblEmail;
        private Label lblKeyType;
        private Label lblKeyLength;
        private Label lblPassphrase;
        private Label lblConfirmPassphrase;
        private Label lblExpireDate;
        /// <summary>
        /// True once the worker has started. It decides whether FormClosed re-enables the Key
        /// Manager.
        /// </summary>
        private bool blnStarted = false;

        public frmMakeKey()
        {
            InitializeComponent();
            // Lengths are listed as the enum's numbers, in enum order. Index 1 picks the second
            // value as the default.
            foreach (KeyGenLengths length in Enum.GetValues(typeof(KeyGenLengths)))
            {
                cmbKeyLength.Items.Add((int)length);
            }
            // The key type is sent as its display text, not as an index, so renaming an item
            // changes what the worker receives.
            cmbKeyType.SelectedIndex = 0;
            cmbKeyLength.SelectedIndex = 1;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // All five fields are required. The expire date starts as "never", so it passes unless
            // cleared. Its format is not checked here.
            if (txtRealName.Text != "" && txtEmail.Text != "" && txtPassphrase.Text != "" && txtConfirmPassphrase.Text != "" && txtExpireDate.Text != "")
            {
                // A mismatch keeps the form open and starts nothing, so blnStarted stays false.
                if (txtPassphrase.Text != txtConfirmPassphrase.Text)
                {
                    MessageBox.Show("The passphrase and its confirmation differ!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The fields go in the order bwMakeKey_DoWork reads them: name, email, key type,
                // key length, passphrase, confirmation, expire date.
                blnStarted = true;
                GnuPGKKeyManager.staticVar.tslblStatus.Text = "Making Key...";
                GnuPGKKeyManager.staticVar.bwMakeKey.RunWorkerAsync(new string[] { txtRealName.Text, txtEmail.Text, cmbKeyType.Text,
                    cmbKeyLength.Text, txtPassphrase.Text, txtConfirmPassphrase.Text, txtExpireDate.Text });
                // Closing after the start leaves the Key Manager disabled, because FormClosed sees
                // blnStarted set.
                this.Close();
            }
            else
            {
                MessageBox.Show("Please Fill out all fields!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmMakeKey_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Without a started worker nothing else gives the Key Manager back.
            if (!blnStarted)
            {
                GnuPGKKeyManager.staticVar.guiAble(true);
            }
        }

        private void InitializeComponent()
        {
            this.lblRealName = new Label();
            this.txtRealName = new TextBox();
            this.lblEmail = new Label();
            this.txtEmail = new TextBox();
            this.lblKeyType = new Label();
            this.cmbKeyType = new ComboBox();
            this.lblKeyLength = new Label();
            this.cmbKeyLength = new ComboBox();
            this.lblPassphrase = new Label();
            this.txtPassphrase = new TextBox();
            this.lblConfirmPassphrase = new Label();
            this.txtConfirmPassphrase = new TextBox();
            this.lblExpireDate = new Label();
            this.txtExpireDate = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblRealName.Location = new Point(12, 15);
            this.lblRealName.Size = new Size(120, 13);
            this.lblRealName.Text = "Real Name:";
            this.txtRealName.Location = new Point(140, 12);
            this.txtRealName.Size = new Size(220, 20);
            this.txtRealName.TabIndex = 0;
            this.lblEmail.Location = new Point(12, 41);
            this.lblEmail.Size = new Size(120, 13);
            this.lblEmail.Text = "Email:";
            this.txtEmail.Location = new Point(140, 38);
            this.txtEmail.Size = new Size(220, 20);
            this.txtEmail.TabIndex = 1;
            this.lblKeyType.Location = new Point(12, 67);
            this.lblKeyType.Size = new Size(120, 13);
            this.lblKeyType.Text = "Key Type:";
            this.cmbKeyType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbKeyType.Items.AddRange(new object[] { "RSA and RSA (recommended)", "DSA and Elgamal", "DSA (sign only)", "RSA (sign only)" });
            this.cmbKeyType.Location = new Point(140, 64);
            this.cmbKeyType.Size = new Size(220, 21);
            this.cmbKeyType.TabIndex = 2;
            this.lblKeyLength.Location = new Point(12, 94);
            this.lblKeyLength.Size = new Size(120, 13);
            this.lblKeyLength.Text = "Key Length:";
            this.cmbKeyLength.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbKeyLength.Location = new Point(140, 91);
            this.cmbKeyLength.Size = new Size(220, 21);
            this.cmbKeyLength.TabIndex = 3;
            this.lblPassphrase.Location = new Point(12, 121);
            this.lblPassphrase.Size = new Size(120, 13);
            this.lblPassphrase.Text = "Passphrase:";
            this.txtPassphrase.Location = new Point(140, 118);
            this.txtPassphrase.PasswordChar = '*';
            this.txtPassphrase.Size = new Size(220, 20);
            this.txtPassphrase.TabIndex = 4;
            this.lblConfirmPassphrase.Location = new Point(12, 147);
            this.lblConfirmPassphrase.Size = new Size(120, 13);
            this.lblConfirmPassphrase.Text = "Confirm Passphrase:";
            this.txtConfirmPassphrase.Location = new Point(140, 144);
            this.txtConfirmPassphrase.PasswordChar = '*';
            this.txtConfirmPassphrase.Size = new Size(220, 20);
            this.txtConfirmPassphrase.TabIndex = 5;
            this.lblExpireDate.Location = new Point(12, 173);
            this.lblExpireDate.Size = new Size(120, 13);
            this.lblExpireDate.Text = "Expires (yyyy-mm-dd):";
            this.txtExpireDate.Location = new Point(140, 170);
            this.txtExpireDate.Size = new Size(220, 20);
            this.txtExpireDate.TabIndex = 6;
            this.txtExpireDate.Text = "never";
            this.btnOk.Location = new Point(204, 203);
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 7;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(285, 203);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(374, 238);
            this.Controls.AddRange(new Control[] { this.lblRealName, this.txtRealName, this.lblEmail, this.txtEmail, this.lblKeyType, this.cmbKeyType,
                this.lblKeyLength, this.cmbKeyLength, this.lblPassphrase, this.txtPassphrase, this.lblConfirmPassphrase, this.txtConfirmPassphrase,
                this.lblExpireDate, this.txtExpireDate, this.btnOk, this.btnCancel });
            this.Font = new Font("Verdana", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMakeKey";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Make New Key Pair";
            this.FormClosed += new FormClosedEventHandler(this.frmMakeKey_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
