using System;
using System.Drawing;
using System.Windows.Forms;
using Brirorio;

namespace GnuPGK
{
    /// <summary>
    /// Asks for a subkey of globalVar.SelectedPgpKey and hands it to the Key Manager's bwMakeSubKey.
    /// </summary>
    public class frmMakeSubKey : Form
    {
        public TextBox txtKey;
        public ComboBox cmbKeyType;
        public ComboBox cmbKeyLength;
        public TextBox txtExpireDate;
        public TextBox txtPassphrase;
        public Button btnOk;
        public Button btnCancel;
        private Label lblKey;
        private Label lblKeyType;
        private Label lblKeyLength;
        private Label lblExpireDate;
        private Label lblPassphrase;
        private bool blnStarted = false;

        public frmMakeSubKey()
        {
            InitializeComponent();
            // Reads globalVar.SelectedPgpKey while the form is being built, so a key must already
            // be selected.
            txtKey.Text = globalVar.SelectedPgpKey.UserId + " (" + globalVar.SelectedPgpKey.KeyId + ")";
            // Type names are listed in Enum.GetValues order with underscores shown as spaces.
            // btnOk_Click relies on that order to map the index back.
            foreach (SubKeyGenTypes type in Enum.GetValues(typeof(SubKeyGenTypes)))
            {
                cmbKeyType.Items.Add(type.ToString().Replace("_", " "));
            }
            foreach (KeyGenLengths length in Enum.GetValues(typeof(KeyGenLengths)))
            {
                cmbKeyLength.Items.Add((int)length);
            }
            // The last type is the default and the second length is the default.
            cmbKeyType.SelectedIndex = cmbKeyType.Items.Count - 1;
            cmbKeyLength.SelectedIndex = 1;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Only the passphrase and the expire date are checked. Both combos always have a
            // selection, and there is no confirmation field because the key already exists.
            if (txtPassphrase.Text != "" && txtExpireDate.Text != "")
            {
                // Unlike frmMakeKey, the type is sent as its numeric enum value: the value at the
                // same position as the selected index.
                int intKeyType = (int)Enum.GetValues(typeof(SubKeyGenTypes)).GetValue(cmbKeyType.SelectedIndex);
                // The order bwMakeSubKey_DoWork reads: type number, length number, expire date,
                // passphrase.
                blnStarted = true;
                GnuPGKKeyManager.staticVar.tslblStatus.Text = "Making Sub Key...";
                GnuPGKKeyManager.staticVar.bwMakeSubKey.RunWorkerAsync(new string[] { intKeyType.ToString(), cmbKeyLength.Text, txtExpireDate.Text, txtPassphrase.Text });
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

        private void frmMakeSubKey_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Without a started worker, nothing else re-enables the Key Manager.
            if (!blnStarted)
            {
                GnuPGKKeyManager.staticVar.guiAble(true);
            }
        }

        private void InitializeComponent()
        {
            this.lblKey = new Label();
            this.txtKey = new TextBox();
            this.lblKeyType = new Label();
            this.cmbKeyType = new ComboBox();
            this.lblKeyLength = new Label();
            this.cmbKeyLength = new ComboBox();
            this.lblExpireDate = new Label();
            this.txtExpireDate = new TextBox();
            this.lblPassphrase = new Label();
            this.txtPassphrase = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblKey.Location = new Point(12, 15);
            this.lblKey.Size = new Size(120, 13);
            this.lblKey.Text = "Add To Key:";
            this.txtKey.Location = new Point(140, 12);
            this.txtKey.ReadOnly = true;
            this.txtKey.Size = new Size(220, 20);
            this.txtKey.TabStop = false;
            this.lblKeyType.Location = new Point(12, 41);
            this.lblKeyType.Size = new Size(120, 13);
            this.lblKeyType.Text = "Key Type:";
            this.cmbKeyType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbKeyType.Location = new Point(140, 38);
            this.cmbKeyType.Size = new Size(220, 21);
            this.cmbKeyType.TabIndex = 0;
            this.lblKeyLength.Location = new Point(12, 68);
            this.lblKeyLength.Size = new Size(120, 13);
            this.lblKeyLength.Text = "Key Length:";
            this.cmbKeyLength.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbKeyLength.Location = new Point(140, 65);
            this.cmbKeyLength.Size = new Size(220, 21);
            this.cmbKeyLength.TabIndex = 1;
            this.lblExpireDate.Location = new Point(12, 95);
            this.lblExpireDate.Size = new Size(120, 13);
            this.lblExpireDate.Text = "Expires (yyyy-mm-dd):";
            this.txtExpireDate.Location = new Point(140, 92);
            this.txtExpireDate.Size = new Size(220, 20);
            this.txtExpireDate.TabIndex = 2;
            this.txtExpireDate.Text = "never";
            this.lblPassphrase.Location = new Point(12, 121);
            this.lblPassphrase.Size = new Size(120, 13);
            this.lblPassphrase.Text = "Passphrase:";
            this.txtPassphrase.Location = new Point(140, 118);
            this.txtPassphrase.PasswordChar = '*';
            this.txtPassphrase.Size = new Size(220, 20);
            this.txtPassphrase.TabIndex = 3;
            this.btnOk.Location = new Point(204, 151);
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(285, 151);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(374, 186);
            this.Controls.AddRange(new Control[] { this.lblKey, this.txtKey, this.lblKeyType, this.cmbKeyType, this.lblKeyLength, this.cmbKeyLength,
                this.lblExpireDate, this.txtExpireDate, this.lblPassphrase, this.txtPassphrase, this.btnOk, this.btnCancel });
            this.Font = new Font("Verdana", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMakeSubKey";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Add Sub Key";
            this.FormClosed += new FormClosedEventHandler(this.frmMakeSubKey_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
