using System;
using System.Drawing;
using System.Windows.Forms;
using Brirorio;

namespace GnuPGK
{
    /// <summary>
    /// Asks for the owner trust of the key selected in the Key Manager.
    /// </summary>
    public class frmChangeTrust : Form
    {
        public ComboBox cmbTrust;
        public Button btnOk;
        public Button btnCancel;
        private Label lblTrust;

        public frmChangeTrust()
        {
            InitializeComponent();
            // Items are added in Enum.GetValues order, with underscores shown as spaces.
            // btnOk_Click maps the selected index back by that same order.
            foreach (KeyTrusts trust in Enum.GetValues(typeof(KeyTrusts)))
            {
                cmbTrust.Items.Add(trust.ToString().Replace("_", " "));
            }
            // Because the list is DropDownList, starting at index 0 means OK always has a
            // selection.
            cmbTrust.SelectedIndex = 0;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Changing the item order without changing this lookup would set a different trust
            // than the one shown.
            GnuPGKKeyManager.staticVar.changeTrust((int)Enum.GetValues(typeof(KeyTrusts)).GetValue(cmbTrust.SelectedIndex));
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frmChangeTrust_FormClosed(object sender, FormClosedEventArgs e)
        {
            GnuPGKKeyManager.staticVar.guiAble(true);
        }

        private void InitializeComponent()
        {
            this.lblTrust = new Label();
            this.cmbTrust = new ComboBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblTrust.Location = new Point(12, 15);
            this.lblTrust.Size = new Size(80, 13);
            this.lblTrust.Text = "Trust:";
            this.cmbTrust.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTrust.Location = new Point(100, 12);
            this.cmbTrust.Size = new Size(160, 21);
            this.cmbTrust.TabIndex = 0;
            this.btnOk.Location = new Point(104, 45);
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.Location = new Point(185, 45);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(274, 80);
            this.Controls.AddRange(new Control[] { this.lblTrust, this.cmbTrust, this.btnOk, this.btnCancel });
            this.Font = new Font("Verdana", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChangeTrust";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Change Trust";
            this.FormClosed += new FormClosedEventHandler(this.frmChangeTrust_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
