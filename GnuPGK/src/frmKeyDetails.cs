/*
 * Shows the details of one PGPKey in a small form. The constructor first builds the controls
 * through InitializeComponent, then copies the key's string properties into the value labels and
 * puts the user ID in the header text box. The Ok button closes the form, and the Load handler
 * does nothing.
 */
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

        /// <summary>
        /// When disposing is true, the components container is released before the base form
        /// disposes its own controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Field names sit at x 15 and 222, values at 87 and 294. Rows run from y 91 to 181.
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
            this.lblId.Location = new Point(15, 91);
            this.lblId.Name = "lblId";
            this.lblId.Size = new Size(24, 13);
            this.lblId.TabIndex = 21;
            this.lblId.Text = "ID:";
            this.lblType.AutoSize = true;
            this.lblType.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblType.Location = new Point(15, 113);
            this.lblType.Name = "lblType";
            this.lblType.Size = new Size(39, 13);
            this.lblType.TabIndex = 22;
            this.lblType.Text = "Type:";
            this.lblSize.AutoSize = true;
            this.lblSize.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblSize.Location = new Point(15, 136);
            this.lblSize.Name = "lblSize";
            this.lblSize.Size = new Size(35, 13);
            this.lblSize.TabIndex = 23;
            this.lblSize.Text = "Size:";
            this.lblTrust.AutoSize = true;
            this.lblTrust.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblTrust.Location = new Point(15, 159);
            this.lblTrust.Name = "lblTrust";
            this.lblTrust.Size = new Size(40, 13);
            this.lblTrust.TabIndex = 24;
            this.lblTrust.Text = "Trust:";
            this.btnOk.Location = new Point(150, 232);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 28;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.lblKeyId.AutoSize = true;
            this.lblKeyId.Location = new Point(87, 91);
            this.lblKeyId.Name = "lblKeyId";
            this.lblKeyId.Size = new Size(31, 13);
            this.lblKeyId.TabIndex = 29;
            this.lblKeyId.Text = "none";
            this.lblKeyType.AutoSize = true;
            this.lblKeyType.Location = new Point(87, 113);
            this.lblKeyType.Name = "lblKeyType";
            this.lblKeyType.Size = new Size(31, 13);
            this.lblKeyType.TabIndex = 30;
            this.lblKeyType.Text = "none";
            this.lblKeySize.AutoSize = true;
            this.lblKeySize.Location = new Point(87, 136);
            this.lblKeySize.Name = "lblKeySize";
            this.lblKeySize.Size = new Size(31, 13);
            this.lblKeySize.TabIndex = 31;
            this.lblKeySize.Text = "none";
            this.lblKeyTrust.AutoSize = true;
            this.lblKeyTrust.Location = new Point(87, 159);
            this.lblKeyTrust.Name = "lblKeyTrust";
            this.lblKeyTrust.Size = new Size(31, 13);
            this.lblKeyTrust.TabIndex = 32;
            this.lblKeyTrust.Text = "none";
            this.lblKeyFingerprint.AutoSize = true;
            this.lblKeyFingerprint.Location = new Point(87, 181);
            this.lblKeyFingerprint.Name = "lblKeyFingerprint";
            this.lblKeyFingerprint.Size = new Size(31, 13);
            this.lblKeyFingerprint.TabIndex = 37;
            this.lblKeyFingerprint.Text = "none";
            this.lblFingerprint.AutoSize = true;
            this.lblFingerprint.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblFingerprint.Location = new Point(15, 181);
            this.lblFingerprint.Name = "lblFingerprint";
            this.lblFingerprint.Size = new Size(71, 13);
            this.lblFingerprint.TabIndex = 36;
            this.lblFingerprint.Text = "Fingerprint:";
            this.txtKeyDetails.BorderStyle = BorderStyle.None;
            this.txtKeyDetails.Font = new Font("Tahoma", 11.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtKeyDetails.Location = new Point(18, 12);
            this.txtKeyDetails.Multiline = true;
            this.txtKeyDetails.Name = "txtKeyDetails";
            this.txtKeyDetails.ReadOnly = true;
            this.txtKeyDetails.Size = new Size(346, 59);
            this.txtKeyDetails.TabIndex = 38;
            this.txtKeyDetails.Text = "Key Details";
            this.txtKeyDetails.TextAlign = HorizontalAlignment.Center;
            this.lblKeyCipher.AutoSize = true;
            this.lblKeyCipher.Location = new Point(294, 159);
            this.lblKeyCipher.Name = "lblKeyCipher";
            this.lblKeyCipher.Size = new Size(31, 13);
            this.lblKeyCipher.TabIndex = 44;
            this.lblKeyCipher.Text = "none";
            this.lblKeyExpires.AutoSize = true;
            this.lblKeyExpires.Location = new Point(294, 135);
            this.lblKeyExpires.Name = "lblKeyExpires";
            this.lblKeyExpires.Size = new Size(31, 13);
            this.lblKeyExpires.TabIndex = 43;
            this.lblKeyExpires.Text = "none";
            this.lblKeyCreated.AutoSize = true;
            this.lblKeyCreated.Location = new Point(294, 113);
            this.lblKeyCreated.Name = "lblKeyCreated";
            this.lblKeyCreated.Size = new Size(31, 13);
            this.lblKeyCreated.TabIndex = 42;
            this.lblKeyCreated.Text = "none";
            this.lblCipher.AutoSize = true;
            this.lblCipher.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblCipher.Location = new Point(222, 159);
            this.lblCipher.Name = "lblCipher";
            this.lblCipher.Size = new Size(47, 13);
            this.lblCipher.TabIndex = 41;
            this.lblCipher.Text = "Cipher:";
            this.lblExpires.AutoSize = true;
            this.lblExpires.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblExpires.Location = new Point(222, 135);
            this.lblExpires.Name = "lblExpires";
            this.lblExpires.Size = new Size(52, 13);
            this.lblExpires.TabIndex = 40;
            this.lblExpires.Text = "Expires:";
            this.lblCreated.AutoSize = true;
            this.lblCreated.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblCreated.Location = new Point(222, 113);
            this.lblCreated.Name = "lblCreated";
            this.lblCreated.Size = new Size(55, 13);
            this.lblCreated.TabIndex = 39;
            this.lblCreated.Text = "Created:";
            this.lblKeyCapability.AutoSize = true;
            this.lblKeyCapability.Location = new Point(294, 91);
            this.lblKeyCapability.Name = "lblKeyCapability";
            this.lblKeyCapability.Size = new Size(31, 13);
            this.lblKeyCapability.TabIndex = 46;
            this.lblKeyCapability.Text = "none";
            this.lblCapability.AutoSize = true;
            this.lblCapability.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblCapability.Location = new Point(222, 91);
            this.lblCapability.Name = "lblCapability";
            this.lblCapability.Size = new Size(66, 13);
            this.lblCapability.TabIndex = 45;
            this.lblCapability.Text = "Capability:";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(376, 267);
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
            // Each assignment replaces the design-time placeholder "none", and AutoSize lets the
            // label widen to fit the text.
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

        /// <summary>
        /// Close raises the form's closing events. A form shown with Show is also disposed by it.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// InitializeComponent subscribes this handler to Load, so removing the method also means
        /// removing that subscription, or the code will not compile.
        /// </summary>
        private void frmKeyDetails_Load(object sender, EventArgs e)
        {
        }
    }
}
