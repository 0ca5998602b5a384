using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brirorio;
// ReSharper disable LocalizableElement

namespace GnuPGK
{
    public class frmKeyDetails : Form
    {
        private IContainer components = null;
        private Label lblId;
        private Label lblType;
        private Label lblSize;
        private Label lblTrust;
        private Button btnOk;
        private Label lblKeyId;
        private Label lblKeyType;
        private Label lblKeySize;
        private Label lblKeyTrust;
        private Label lblKeyFingerprint;
        private Label lblFingerprint;
        private TextBox txtKeyDetails;
        private Label lblKeyCipher;
        private Label lblKeyExpires;
        private Label lblKeyCreated;
        private Label lblCipher;
        private Label lblExpires;
        private Label lblCreated;
        private Label lblKeyCapability;
        private Label lblCapability;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout numbers are hex. Field names sit at x 15 and 0xde (222), values at 0x57 (87) and
        /// 0x126 (294). Rows run from y 0x5b (91) to 0xb5 (181).
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmKeyDetails));
            this.lblId = new Label();
            this.lblType = new Label();
            this.lblSize = new Label();
            this.lblTrust = new Label();
            this.btnOk = new Button();
            this.lblKeyId = new Label();
            this.lblKeyType = new Label();
            this.lblKeySize = new Label();
            this.lblKeyTrust = new Label();
            this.lblKeyFingerprint = new Label();
            this.lblFingerprint = new Label();
            this.txtKeyDetails = new TextBox();
            this.lblKeyCipher = new Label();
            this.lblKeyExpires = new Label();
            this.lblKeyCreated = new Label();
            this.lblCipher = new Label();
            this.lblExpires = new Label();
            this.lblCreated = new Label();
            this.lblKeyCapability = new Label();
            this.lblCapability = new Label();
            base.SuspendLayout();
            this.lblId.AutoSize = true;
            this.lblId.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblId.Location = new Point(15, 0x5b);
            this.lblId.Name = "lblId";
            this.lblId.Size = new Size(0x18, 13);
            this.lblId.TabIndex = 0x15;
            this.lblId.Text = "ID:";
            this.lblType.AutoSize = true;
            this.lblType.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblType.Location = new Point(15, 0x71);
            this.lblType.Name = "lblType";
            this.lblType.Size = new Size(0x27, 13);
            this.lblType.TabIndex = 0x16;
            this.lblType.Text = "Type:";
            this.lblSize.AutoSize = true;
            this.lblSize.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblSize.Location = new Point(15, 0x88);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new Size(0x23, 13);
            this.lblSize.TabIndex = 0x17;
            this.lblSize.Text = "Size:";
            this.lblTrust.AutoSize = true;
            this.lblTrust.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblTrust.Location = new Point(15, 0x9f);
            this.lblTrust.Name = "lblTrust";
            this.lblTrust.Size = new Size(40, 13);
            this.lblTrust.TabIndex = 0x18;
            this.lblTrust.Text = "Trust:";
            this.btnOk.Location = new Point(150, 0xe8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(0x4b, 0x17);
            this.btnOk.TabIndex = 0x1c;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.lblKeyId.AutoSize = true;
            this.lblKeyId.Location = new Point(0x57, 0x5b);
            this.lblKeyId.Name = "lblKeyId";
            this.lblKeyId.Size = new Size(0x1f, 13);
            this.lblKeyId.TabIndex = 0x1d;
            this.lblKeyId.Text = "none";
            this.lblKeyType.AutoSize = true;
            this.lblKeyType.Location = new Point(0x57, 0x71);
            this.lblKeyType.Name = "lblKeyType";
            this.lblKeyType.Size = new Size(0x1f, 13);
            this.lblKeyType.TabIndex = 30;
            this.lblKeyType.Text = "none";
            this.lblKeySize.AutoSize = true;
            this.lblKeySize.Location = new Point(0x57, 0x88);
            this.lblKeySize.Name = "lblKeySize";
            this.lblKeySize.Size = new Size(0x1f, 13);
            this.lblKeySize.TabIndex = 0x1f;
            this.lblKeySize.Text = "none";
            this.lblKeyTrust.AutoSize = true;
            this.lblKeyTrust.Location = new Point(0x57, 0x9f);
            this.lblKeyTrust.Name = "lblKeyTrust";
            this.lblKeyTrust.Size = new Size(0x1f, 13);
            this.lblKeyTrust.TabIndex = 0x20;
            this.lblKeyTrust.Text = "none";
            this.lblKeyFingerprint.AutoSize = true;
            this.lblKeyFingerprint.Location = new Point(0x57, 0xb5);
            this.lblKeyFingerprint.Name = "lblKeyFingerprint";
            this.lblKeyFingerprint.Size = new Size(0x1f, 13);
            this.lblKeyFingerprint.TabIndex = 0x25;
            this.lblKeyFingerprint.Text = "none";
            this.lblFingerprint.AutoSize = true;
            this.lblFingerprint.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblFingerprint.Location = new Point(15, 0xb5);
            this.lblFingerprint.Name = "lblFingerprint";
            this.lblFingerprint.Size = new Size(0x47, 13);
            this.lblFingerprint.TabIndex = 0x24;
            this.lblFingerprint.Text = "Fingerprint:";
            this.txtKeyDetails.BorderStyle = BorderStyle.None;
            this.txtKeyDetails.Font = new Font("Tahoma", 11.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtKeyDetails.Location = new Point(0x12, 12);
            this.txtKeyDetails.Multiline = true;
            this.txtKeyDetails.Name = "txtKeyDetails";
            this.txtKeyDetails.ReadOnly = true;
            this.txtKeyDetails.Size = new Size(0x15a, 0x3b);
            this.txtKeyDetails.TabIndex = 0x26;
            this.txtKeyDetails.Text = "Key Details";
            this.txtKeyDetails.TextAlign = HorizontalAlignment.Center;
            this.lblKeyCipher.AutoSize = true;
            this.lblKeyCipher.Location = new Point(0x126, 0x9f);
            this.lblKeyCipher.Name = "lblKeyCipher";
            this.lblKeyCipher.Size = new Size(0x1f, 13);
            this.lblKeyCipher.TabIndex = 0x2c;
            this.lblKeyCipher.Text = "none";
            this.lblKeyExpires.AutoSize = true;
            this.lblKeyExpires.Location = new Point(0x126, 0x87);
            this.lblKeyExpires.Name = "lblKeyExpires";
            this.lblKeyExpires.Size = new Size(0x1f, 13);
            this.lblKeyExpires.TabIndex = 0x2b;
            this.lblKeyExpires.Text = "none";
            this.lblKeyCreated.AutoSize = true;
            this.lblKeyCreated.Location = new Point(0x126, 0x71);
            this.lblKeyCreated.Name = "lblKeyCreated";
            this.lblKeyCreated.Size = new Size(0x1f, 13);
            this.lblKeyCreated.TabIndex = 0x2a;
            this.lblKeyCreated.Text = "none";
            this.lblCipher.AutoSize = true;
            this.lblCipher.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblCipher.Location = new Point(0xde, 0x9f);
            this.lblCipher.Name = "lblCipher";
            this.lblCipher.Size = new Size(0x2f, 13);
            this.lblCipher.TabIndex = 0x29;
            this.lblCipher.Text = "Cipher:";
            this.lblExpires.AutoSize = true;
            this.lblExpires.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblExpires.Location = new Point(0xde, 0x87);
            this.lblExpires.Name = "lblExpires";
            this.lblExpires.Size = new Size(0x34, 13);
            this.lblExpires.TabIndex = 40;
            this.lblExpires.Text = "Expires:";
            this.lblCreated.AutoSize = true;
            this.lblCreated.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblCreated.Location = new Point(0xde, 0x71);
            this.lblCreated.Name = "lblCreated";
            this.lblCreated.Size = new Size(0x37, 13);
            this.lblCreated.TabIndex = 0x27;
            this.lblCreated.Text = "Created:";
            this.lblKeyCapability.AutoSize = true;
            this.lblKeyCapability.Location = new Point(0x126, 0x5b);
            this.lblKeyCapability.Name = "lblKeyCapability";
            this.lblKeyCapability.Size = new Size(0x1f, 13);
            this.lblKeyCapability.TabIndex = 0x2e;
            this.lblKeyCapability.Text = "none";
            this.lblCapability.AutoSize = true;
            this.lblCapability.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblCapability.Location = new Point(0xde, 0x5b);
            this.lblCapability.Name = "lblCapability";
            this.lblCapability.Size = new Size(0x42, 13);
            this.lblCapability.TabIndex = 0x2d;
            this.lblCapability.Text = "Capability:";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(0x178, 0x10b);
            this.Controls.Add(this.lblKeyCapability);
            this.Controls.Add(this.lblCapability);
            this.Controls.Add(this.lblKeyCipher);
            this.Controls.Add(this.lblKeyExpires);
            this.Controls.Add(this.lblKeyCreated);
            this.Controls.Add(this.lblCipher);
            this.Controls.Add(this.lblExpires);
            this.Controls.Add(this.lblCreated);
            this.Controls.Add(this.txtKeyDetails);
            this.Controls.Add(this.lblKeyFingerprint);
            this.Controls.Add(this.lblFingerprint);
            this.Controls.Add(this.lblKeyTrust);
            this.Controls.Add(this.lblKeySize);
            this.Controls.Add(this.lblKeyType);
            this.Controls.Add(this.lblKeyId);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblTrust);
            this.Controls.Add(this.lblSize);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.lblId);
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.Name = "frmKeyDetails";
            this.Text = "Key Details";
            base.Load += new EventHandler(this.frmKeyDetails_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// pgpKey must not be null, since every field is read from it unchecked.
        /// </summary>
        public frmKeyDetails(PGPKey pgpKey)
        {
            // Must run first, because the labels and text box are created there.
            this.InitializeComponent();
            // The read-only text box lets the user ID be selected and copied.
            this.txtKeyDetails.Text = pgpKey.UserId;
            this.lblKeyCipher.Text = pgpKey.Cipher;
            this.lblKeyCreated.Text = pgpKey.DateCreated;
            this.lblKeyExpires.Text = pgpKey.ExpireDate;
            this.lblKeyId.Text = pgpKey.KeyId;
            this.lblKeySize.Text = pgpKey.Size;
            this.lblKeyTrust.Text = pgpKey.Trust;
            this.lblKeyType.Text = pgpKey.Type;
            this.lblKeyFingerprint.Text = pgpKey.Fingerprint;
            this.lblKeyCapability.Text = pgpKey.Capability;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void frmKeyDetails_Load(object sender, EventArgs e)
        {
        }
    }
}
