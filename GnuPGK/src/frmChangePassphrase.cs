using System;
using System.Drawing;
using System.Windows.Forms;

namespace GnuPGK
{
    /// <summary>
    /// Asks for the old and the new passphrase of the key pair selected in the Key Manager.
    /// </summary>
    public class frmChangePassphrase : Form
    {
        public TextBox txtOldPassphrase;
        public TextBox txtNewPassphrase;
        public TextBox txtConfirmPassphrase;
        public Button btnOk;
        public Button btnCancel;
        private Label lblOldPassphrase;
        private Label lblNewPassphrase;
        private Label lblConfirmPassphrase;

        public frmChangePassphrase()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // All three fields must be non-empty. Any empty field shows the error and leaves the
            // form open.
            if (txtOldPassphrase.Text != "" && txtNewPassphrase.Text != "" && txtConfirmPassphrase.Text != "")
            {
                // A mismatch returns before the change, so the user can correct the fields without
                // retyping the old passphrase.
                if (txtNewPassphrase.Text != txtConfirmPassphrase.Text)
                {
                    MessageBox.Show("The new passphrase and its confirmation differ!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                GnuPGKKeyManager.staticVar.changePassphrase(txtOldPassphrase.Text, txtNewPassphrase.Text);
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

        /// <summary>
        /// FormClosed fires on OK, on Cancel and on the window's own close button, so the Key
        /// Manager is re-enabled on every way out.
        /// </summary>
        private void frmChangePassphrase_FormClosed(object sender, FormClosedEventArgs e)
        {
            GnuPGKKeyManager.staticVar.guiAble(true);
        }

        private void InitializeComponent()
        {
            this.lblOldPassphrase = new Label();
            this.txtOldPassphrase = new TextBox();
            this.lblNewPassphrase = new Label();
            this.txtNewPassphrase = new TextBox();
            this.lblConfirmPassphrase = new Label();
            this.txtConfirmPassphrase = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblOldPassphrase.Location = new Point(12, 15);
            this.lblOldPassphrase.Size = new Size(120, 13);
            this.lblOldPassphrase.Text = "Old Passphrase:";
            this.txtOldPassphrase.Location = new Point(140, 12);
            this.txtOldPassphrase.PasswordChar = '*';
            this.txtOldPassphrase.Size = new Size(180, 20);
            this.txtOldPassphrase.TabIndex = 0;
            this.lblNewPassphrase.Location = new Point(12, 41);
            this.lblNewPassphrase.Size = new Size(120, 13);
            this.lblNewPassphrase.Text = "New Passphrase:";
            this.txtNewPassphrase.Location = new Point(140, 38);
            this.txtNewPassphrase.PasswordChar = '*';
            this.txtNewPassphrase.Size = new Size(180, 20);
            this.txtNewPassphrase.TabIndex = 1;
            this.lblConfirmPassphrase.Location = new Point(12, 67);
            this.lblConfirmPassphrase.Size = new Size(120, 13);
            this.lblConfirmPassphrase.Text = "Confirm Passphrase:";
            this.txtConfirmPassphrase.Location = new Point(140, 64);
            this.txtConfirmPassphrase.PasswordChar = '*';
            this.txtConfirmPassphrase.Size = new Size(180, 20);
            this.txtConfirmPassphrase.TabIndex = 2;
            this.btnOk.Location = new Point(164, 97);
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(245, 97);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(334, 132);
            this.Controls.AddRange(new Control[] { this.lblOldPassphrase, this.txtOldPassphrase, this.lblNewPassphrase, this.txtNewPassphrase,
                this.lblConfirmPassphrase, this.txtConfirmPassphrase, this.btnOk, this.btnCancel });
            this.Font = new Font("Verdana", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChangePassphrase";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Change Passphrase";
            this.FormClosed += new FormClosedEventHandler(this.frmChangePassphrase_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
