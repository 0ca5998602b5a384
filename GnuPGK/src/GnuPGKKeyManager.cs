/*
 * Shows the GnuPG keyring as a tree, with each key as a root row and its subkeys as children, and
 * lets the user create, delete, import and export keys, change trust and passphrases, and encrypt
 * or decrypt files and clipboard text from the menus and the tray icon. Each keyring operation
 * builds a new Brirorio.gpgKLib on globalVar.GpgHome, and most of them finish by calling listKeys,
 * which rebuilds the whole tree. State is shared through globalVar: SelectedPgpKey for the current
 * key, CurrentWorkingFile for file actions, and StrTextToEncryptDecrypt and
 * StrEncryptDecryptResult for clipboard actions. Key and subkey generation run on the bwMakeKey
 * and bwMakeSubKey workers. The GUI is disabled with guiAble(false) when a dialog opens and
 * enabled again in the workers' completed handlers. Closing the window only hides it; the process
 * ends only through the Exit items, which call globalVar.ApplicationExit.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace GnuPGK
{
	// ReSharper disable once InconsistentNaming
	public class GnuPGKKeyManager : Form
	{
		/// <summary>
		/// Container created in InitializeComponent that owns the two context menus, the image list
		/// and the tray icon. Dispose releases it only when it is not null.
		/// </summary>
		private IContainer components = null;
		/// <summary>
		/// Static, so it holds the most recently constructed instance. The worker completion
		/// handlers write the status label through it rather than through this.
		/// </summary>
		public static GnuPGKKeyManager staticVar;

		/// <summary>
		/// When disposing is false, as on a finalizer call, only the base class cleanup runs and
		/// the components are left alone.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				// Disposing the notify icon removes it from the tray right away rather than
				// leaving a stale icon until the mouse passes over it.
				noiGnuPG.Dispose();
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and wires every event handler used below. lstKeys runs in
		/// VirtualMode with OwnerDraw, so its rows come from Roots set in listKeys, not from Items.
		/// The table panel puts the toolbar in a 20-pixel row 0 and lets the list fill row 1.
		/// bwMakeKey supports progress and cancellation; bwMakeSubKey supports cancellation only.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GnuPGKKeyManager));
            this.lstKeys = new BrightIdeasSoftware.TreeListView();
            this.colUserId = new BrightIdeasSoftware.OLVColumn();
            this.colKeyId = new BrightIdeasSoftware.OLVColumn();
            this.colType = new BrightIdeasSoftware.OLVColumn();
            this.colSize = new BrightIdeasSoftware.OLVColumn();
            this.colCipher = new BrightIdeasSoftware.OLVColumn();
            this.colTrust = new BrightIdeasSoftware.OLVColumn();
            this.colCreation = new BrightIdeasSoftware.OLVColumn();
            this.colExpireDate = new BrightIdeasSoftware.OLVColumn();
            this.cmnuLstKeys = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.makeNewKeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addKeyToSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editPassphrToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.detailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ilKeys = new System.Windows.Forms.ImageList(this.components);
            this.tblpKeyManager = new System.Windows.Forms.TableLayoutPanel();
            this.tolKeyManager = new System.Windows.Forms.ToolStrip();
            this.btnNewKey = new System.Windows.Forms.ToolStripButton();
            this.btnDeleteKey = new System.Windows.Forms.ToolStripButton();
            this.btnImportKey = new System.Windows.Forms.ToolStripButton();
            this.btnExport = new System.Windows.Forms.ToolStripButton();
            this.btnChangeTrust = new System.Windows.Forms.ToolStripButton();
            this.btnChangePassphrase = new System.Windows.Forms.ToolStripButton();
            this.btnRefresh = new System.Windows.Forms.ToolStripButton();
            this.mnuKeyManager = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.keyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.makeNewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteKeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeTrustToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changePassphraseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.actionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.encryptDecryptPlainTextToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.encryptClipboardToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.decryptClipboardToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.encryptFileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.decryptFileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.bwMakeKey = new System.ComponentModel.BackgroundWorker();
            this.stStatus = new System.Windows.Forms.StatusStrip();
            this.tslblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.bwMakeSubKey = new System.ComponentModel.BackgroundWorker();
            this.noiGnuPG = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmnuGnuPGNIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.keyManagerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.encryptDecryptPlainTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.encryptClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.decryptClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.encryptFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.decryptFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.lstKeys)).BeginInit();
            this.cmnuLstKeys.SuspendLayout();
            this.tblpKeyManager.SuspendLayout();
            this.tolKeyManager.SuspendLayout();
            this.mnuKeyManager.SuspendLayout();
            this.stStatus.SuspendLayout();
            this.cmnuGnuPGNIcon.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstKeys
            // 
            this.lstKeys.AllColumns.Add(this.colUserId);
            this.lstKeys.AllColumns.Add(this.colKeyId);
            this.lstKeys.AllColumns.Add(this.colType);
            this.lstKeys.AllColumns.Add(this.colSize);
            this.lstKeys.AllColumns.Add(this.colCipher);
            this.lstKeys.AllColumns.Add(this.colTrust);
            this.lstKeys.AllColumns.Add(this.colCreation);
            this.lstKeys.AllColumns.Add(this.colExpireDate);
            this.lstKeys.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lstKeys.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lstKeys.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colUserId,
            this.colKeyId,
            this.colType,
            this.colSize,
            this.colCipher,
            this.colTrust,
            this.colCreation,
            this.colExpireDate});
            this.lstKeys.ContextMenuStrip = this.cmnuLstKeys;
            this.lstKeys.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstKeys.EmptyListMsg = "No GPG Keys have been created yet!";
            this.lstKeys.EmptyListMsgFont = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstKeys.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lstKeys.FullRowSelect = true;
            this.lstKeys.HideSelection = false;
            this.lstKeys.HighlightBackgroundColor = System.Drawing.SystemColors.Highlight;
            this.lstKeys.HighlightForegroundColor = System.Drawing.Color.White;
            this.lstKeys.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lstKeys.ItemRenderer = null;
            this.lstKeys.Location = new System.Drawing.Point(3, 23);
            this.lstKeys.MultiSelect = false;
            this.lstKeys.Name = "lstKeys";
            this.lstKeys.OwnerDraw = true;
            this.lstKeys.ShowGroups = false;
            this.lstKeys.ShowImagesOnSubItems = true;
            this.lstKeys.ShowItemToolTips = true;
            this.lstKeys.Size = new System.Drawing.Size(810, 330);
            this.lstKeys.SmallImageList = this.ilKeys;
            this.lstKeys.TabIndex = 0;
            this.lstKeys.UseCompatibleStateImageBehavior = false;
            this.lstKeys.View = System.Windows.Forms.View.Details;
            this.lstKeys.VirtualMode = true;
            this.lstKeys.ItemActivate += new System.EventHandler(this.lstKeys_ItemActivate);
            this.lstKeys.SelectionChanged += new System.EventHandler(this.lstKeys_SelectionChanged);
            // 
            // colUserId
            // 
            this.colUserId.Text = "User Id";
            this.colUserId.Width = 265;
            // 
            // colKeyId
            // 
            this.colKeyId.Text = "Key Id";
            this.colKeyId.Width = 125;
            // 
            // colType
            // 
            this.colType.Text = "Type";
            this.colType.Width = 61;
            // 
            // colSize
            // 
            this.colSize.Text = "Size";
            // 
            // colCipher
            // 
            this.colCipher.Text = "Cipher";
            this.colCipher.Width = 61;
            // 
            // colTrust
            // 
            this.colTrust.Text = "Trust";
            this.colTrust.Width = 61;
            // 
            // colCreation
            // 
            this.colCreation.Text = "Creation";
            this.colCreation.Width = 78;
            // 
            // colExpireDate
            // 
            this.colExpireDate.Text = "Expires";
            this.colExpireDate.Width = 78;
            // 
            // cmnuLstKeys
            // 
            this.cmnuLstKeys.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.makeNewKeyToolStripMenuItem,
            this.addKeyToSelectedToolStripMenuItem,
            this.editPassphrToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.detailsToolStripMenuItem});
            this.cmnuLstKeys.Name = "cmnuLstKeys";
            this.cmnuLstKeys.Size = new System.Drawing.Size(183, 114);
            // 
            // makeNewKeyToolStripMenuItem
            // 
            this.makeNewKeyToolStripMenuItem.Name = "makeNewKeyToolStripMenuItem";
            this.makeNewKeyToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.makeNewKeyToolStripMenuItem.Text = "Make New";
            this.makeNewKeyToolStripMenuItem.Click += new System.EventHandler(this.makeNewKeyToolStripMenuItem_Click);
            // 
            // addKeyToSelectedToolStripMenuItem
            // 
            this.addKeyToSelectedToolStripMenuItem.Name = "addKeyToSelectedToolStripMenuItem";
            this.addKeyToSelectedToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.addKeyToSelectedToolStripMenuItem.Text = "Add Key To Selected";
            this.addKeyToSelectedToolStripMenuItem.Click += new System.EventHandler(this.addKeyToSelectedToolStripMenuItem_Click);
            // 
            // editPassphrToolStripMenuItem
            // 
            this.editPassphrToolStripMenuItem.Name = "editPassphrToolStripMenuItem";
            this.editPassphrToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.editPassphrToolStripMenuItem.Text = "Edit Passphrase";
            this.editPassphrToolStripMenuItem.Click += new System.EventHandler(this.editPassphrToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.deleteToolStripMenuItem.Text = "Delete Key";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // detailsToolStripMenuItem
            // 
            this.detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
            this.detailsToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.detailsToolStripMenuItem.Text = "Details";
            this.detailsToolStripMenuItem.Click += new System.EventHandler(this.detailsToolStripMenuItem_Click);
            // 
            // ilKeys
            // 
            this.ilKeys.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilKeys.ImageStream")));
            this.ilKeys.TransparentColor = System.Drawing.Color.Transparent;
            this.ilKeys.Images.SetKeyName(0, "1245939624_GnuPG_key3.ico");
            this.ilKeys.Images.SetKeyName(1, "1245940117_GnuPG_key1.ico");
            this.ilKeys.Images.SetKeyName(2, "Key.ico");
            this.ilKeys.Images.SetKeyName(3, "1245939571_GnuPG-key2-kopete.ico");
            // 
            // tblpKeyManager
            // 
            this.tblpKeyManager.ColumnCount = 1;
            this.tblpKeyManager.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblpKeyManager.Controls.Add(this.lstKeys, 0, 1);
            this.tblpKeyManager.Controls.Add(this.tolKeyManager, 0, 0);
            this.tblpKeyManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblpKeyManager.Location = new System.Drawing.Point(0, 24);
            this.tblpKeyManager.Name = "tblpKeyManager";
            this.tblpKeyManager.RowCount = 3;
            this.tblpKeyManager.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblpKeyManager.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblpKeyManager.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblpKeyManager.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblpKeyManager.Size = new System.Drawing.Size(816, 376);
            this.tblpKeyManager.TabIndex = 1;
            // 
            // tolKeyManager
            // 
            this.tolKeyManager.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tolKeyManager.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnNewKey,
            this.btnDeleteKey,
            this.btnImportKey,
            this.btnExport,
            this.btnChangeTrust,
            this.btnChangePassphrase,
            this.btnRefresh});
            this.tolKeyManager.Location = new System.Drawing.Point(0, 0);
            this.tolKeyManager.Name = "tolKeyManager";
            this.tolKeyManager.Size = new System.Drawing.Size(816, 20);
            this.tolKeyManager.TabIndex = 1;
            this.tolKeyManager.Text = "toolStrip1";
            // 
            // btnNewKey
            // 
            this.btnNewKey.Image = ((System.Drawing.Image)(resources.GetObject("btnNewKey.Image")));
            this.btnNewKey.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNewKey.Name = "btnNewKey";
            this.btnNewKey.Size = new System.Drawing.Size(76, 17);
            this.btnNewKey.Text = "Make New";
            this.btnNewKey.Click += new System.EventHandler(this.btnNewKey_Click);
            // 
            // btnDeleteKey
            // 
            this.btnDeleteKey.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteKey.Image")));
            this.btnDeleteKey.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteKey.Name = "btnDeleteKey";
            this.btnDeleteKey.Size = new System.Drawing.Size(58, 17);
            this.btnDeleteKey.Text = "Delete";
            this.btnDeleteKey.Click += new System.EventHandler(this.btnDeleteKey_Click);
            // 
            // btnImportKey
            // 
            this.btnImportKey.Image = ((System.Drawing.Image)(resources.GetObject("btnImportKey.Image")));
            this.btnImportKey.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnImportKey.Name = "btnImportKey";
            this.btnImportKey.Size = new System.Drawing.Size(59, 17);
            this.btnImportKey.Text = "Import";
            this.btnImportKey.Click += new System.EventHandler(this.btnImportKey_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = ((System.Drawing.Image)(resources.GetObject("btnExport.Image")));
            this.btnExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(58, 17);
            this.btnExport.Text = "Export";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnChangeTrust
            // 
            this.btnChangeTrust.Image = ((System.Drawing.Image)(resources.GetObject("btnChangeTrust.Image")));
            this.btnChangeTrust.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnChangeTrust.Name = "btnChangeTrust";
            this.btnChangeTrust.Size = new System.Drawing.Size(93, 17);
            this.btnChangeTrust.Text = "Change Trust";
            this.btnChangeTrust.Click += new System.EventHandler(this.btnChangeTrust_Click);
            // 
            // btnChangePassphrase
            // 
            this.btnChangePassphrase.Image = ((System.Drawing.Image)(resources.GetObject("btnChangePassphrase.Image")));
            this.btnChangePassphrase.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnChangePassphrase.Name = "btnChangePassphrase";
            this.btnChangePassphrase.Size = new System.Drawing.Size(125, 17);
            this.btnChangePassphrase.Text = "Change Passphrase";
            this.btnChangePassphrase.Click += new System.EventHandler(this.btnChangePassphrase_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
            this.btnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(63, 17);
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // mnuKeyManager
            // 
            this.mnuKeyManager.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mnuKeyManager.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.keyToolStripMenuItem,
            this.actionsToolStripMenuItem});
            this.mnuKeyManager.Location = new System.Drawing.Point(0, 0);
            this.mnuKeyManager.Name = "mnuKeyManager";
            this.mnuKeyManager.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.mnuKeyManager.Size = new System.Drawing.Size(816, 24);
            this.mnuKeyManager.TabIndex = 2;
            this.mnuKeyManager.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(90, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // keyToolStripMenuItem
            // 
            this.keyToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.makeNewToolStripMenuItem,
            this.deleteKeyToolStripMenuItem,
            this.importToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.changeTrustToolStripMenuItem,
            this.changePassphraseToolStripMenuItem});
            this.keyToolStripMenuItem.Font = new System.Drawing.Font("Verdana", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.keyToolStripMenuItem.Name = "keyToolStripMenuItem";
            this.keyToolStripMenuItem.Size = new System.Drawing.Size(36, 20);
            this.keyToolStripMenuItem.Text = "Key";
            // 
            // makeNewToolStripMenuItem
            // 
            this.makeNewToolStripMenuItem.Name = "makeNewToolStripMenuItem";
            this.makeNewToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.makeNewToolStripMenuItem.Text = "Make New";
            this.makeNewToolStripMenuItem.Click += new System.EventHandler(this.makeNewToolStripMenuItem_Click);
            // 
            // deleteKeyToolStripMenuItem
            // 
            this.deleteKeyToolStripMenuItem.Name = "deleteKeyToolStripMenuItem";
            this.deleteKeyToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.deleteKeyToolStripMenuItem.Text = "Delete";
            this.deleteKeyToolStripMenuItem.Click += new System.EventHandler(this.deleteKeyToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.importToolStripMenuItem.Text = "Import";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // changeTrustToolStripMenuItem
            // 
            this.changeTrustToolStripMenuItem.Name = "changeTrustToolStripMenuItem";
            this.changeTrustToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.changeTrustToolStripMenuItem.Text = "Change Trust";
            this.changeTrustToolStripMenuItem.Click += new System.EventHandler(this.changeTrustToolStripMenuItem_Click);
            // 
            // changePassphraseToolStripMenuItem
            // 
            this.changePassphraseToolStripMenuItem.Name = "changePassphraseToolStripMenuItem";
            this.changePassphraseToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.changePassphraseToolStripMenuItem.Text = "Change Passphrase";
            this.changePassphraseToolStripMenuItem.Click += new System.EventHandler(this.changePassphraseToolStripMenuItem_Click);
            // 
            // actionsToolStripMenuItem
            // 
            this.actionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.encryptDecryptPlainTextToolStripMenuItem1,
            this.encryptClipboardToolStripMenuItem1,
            this.decryptClipboardToolStripMenuItem1,
            this.encryptFileToolStripMenuItem1,
            this.decryptFileToolStripMenuItem1});
            this.actionsToolStripMenuItem.Name = "actionsToolStripMenuItem";
            this.actionsToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.actionsToolStripMenuItem.Text = "Actions";
            // 
            // encryptDecryptPlainTextToolStripMenuItem1
            // 
            this.encryptDecryptPlainTextToolStripMenuItem1.Name = "encryptDecryptPlainTextToolStripMenuItem1";
            this.encryptDecryptPlainTextToolStripMenuItem1.Size = new System.Drawing.Size(207, 22);
            this.encryptDecryptPlainTextToolStripMenuItem1.Text = "Encrypt/Decrypt Plain Text";
            this.encryptDecryptPlainTextToolStripMenuItem1.Click += new System.EventHandler(this.encryptDecryptPlainTextToolStripMenuItem1_Click);
            // 
            // encryptClipboardToolStripMenuItem1
            // 
            this.encryptClipboardToolStripMenuItem1.Name = "encryptClipboardToolStripMenuItem1";
            this.encryptClipboardToolStripMenuItem1.Size = new System.Drawing.Size(207, 22);
            this.encryptClipboardToolStripMenuItem1.Text = "Encrypt Clipboard";
            this.encryptClipboardToolStripMenuItem1.Click += new System.EventHandler(this.encryptClipboardToolStripMenuItem1_Click);
            // 
            // decryptClipboardToolStripMenuItem1
            // 
            this.decryptClipboardToolStripMenuItem1.Name = "decryptClipboardToolStripMenuItem1";
            this.decryptClipboardToolStripMenuItem1.Size = new System.Drawing.Size(207, 22);
            this.decryptClipboardToolStripMenuItem1.Text = "Decrypt Clipboard";
            this.decryptClipboardToolStripMenuItem1.Click += new System.EventHandler(this.decryptClipboardToolStripMenuItem1_Click);
            // 
            // encryptFileToolStripMenuItem1
            // 
            this.encryptFileToolStripMenuItem1.Name = "encryptFileToolStripMenuItem1";
            this.encryptFileToolStripMenuItem1.Size = new System.Drawing.Size(207, 22);
            this.encryptFileToolStripMenuItem1.Text = "Encrypt File";
            this.encryptFileToolStripMenuItem1.Click += new System.EventHandler(this.encryptFileToolStripMenuItem1_Click);
            // 
            // decryptFileToolStripMenuItem1
            // 
            this.decryptFileToolStripMenuItem1.Name = "decryptFileToolStripMenuItem1";
            this.decryptFileToolStripMenuItem1.Size = new System.Drawing.Size(207, 22);
            this.decryptFileToolStripMenuItem1.Text = "Decrypt File";
            this.decryptFileToolStripMenuItem1.Click += new System.EventHandler(this.decryptFileToolStripMenuItem1_Click);
            // 
            // bwMakeKey
            // 
            this.bwMakeKey.WorkerReportsProgress = true;
            this.bwMakeKey.WorkerSupportsCancellation = true;
            this.bwMakeKey.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwMakeKey_DoWork);
            this.bwMakeKey.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwMakeKey_RunWorkerCompleted);
            // 
            // stStatus
            // 
            this.stStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslblStatus});
            this.stStatus.Location = new System.Drawing.Point(0, 378);
            this.stStatus.Name = "stStatus";
            this.stStatus.Size = new System.Drawing.Size(816, 22);
            this.stStatus.TabIndex = 3;
            this.stStatus.Text = "statusStrip1";
            // 
            // tslblStatus
            // 
            this.tslblStatus.Name = "tslblStatus";
            this.tslblStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // bwMakeSubKey
            // 
            this.bwMakeSubKey.WorkerSupportsCancellation = true;
            this.bwMakeSubKey.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwMakeSubKey_DoWork);
            this.bwMakeSubKey.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwMakeSubKey_RunWorkerCompleted);
            // 
            // noiGnuPG
            // 
            this.noiGnuPG.ContextMenuStrip = this.cmnuGnuPGNIcon;
            this.noiGnuPG.Icon = ((System.Drawing.Icon)(resources.GetObject("noiGnuPG.Icon")));
            this.noiGnuPG.Text = "GnuPGK";
            this.noiGnuPG.Visible = true;
            this.noiGnuPG.DoubleClick += new System.EventHandler(this.NoiGnuPGDoubleClick);
            // 
            // cmnuGnuPGNIcon
            // 
            this.cmnuGnuPGNIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.keyManagerToolStripMenuItem,
            this.encryptDecryptPlainTextToolStripMenuItem,
            this.encryptClipboardToolStripMenuItem,
            this.decryptClipboardToolStripMenuItem,
            this.encryptFileToolStripMenuItem,
            this.decryptFileToolStripMenuItem,
            this.exitToolStripMenuItem1});
            this.cmnuGnuPGNIcon.Name = "cmnuGnuPGNIcon";
            this.cmnuGnuPGNIcon.Size = new System.Drawing.Size(215, 158);
            // 
            // keyManagerToolStripMenuItem
            // 
            this.keyManagerToolStripMenuItem.Name = "keyManagerToolStripMenuItem";
            this.keyManagerToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.keyManagerToolStripMenuItem.Text = "Show Key Manager";
            this.keyManagerToolStripMenuItem.Click += new System.EventHandler(this.keyManagerToolStripMenuItem_Click);
            // 
            // encryptDecryptPlainTextToolStripMenuItem
            // 
            this.encryptDecryptPlainTextToolStripMenuItem.Name = "encryptDecryptPlainTextToolStripMenuItem";
            this.encryptDecryptPlainTextToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.encryptDecryptPlainTextToolStripMenuItem.Text = "Encrypt/Decrypt Plain Text";
            this.encryptDecryptPlainTextToolStripMenuItem.Click += new System.EventHandler(this.encryptDecryptPlainTextToolStripMenuItem_Click);
            // 
            // encryptClipboardToolStripMenuItem
            // 
            this.encryptClipboardToolStripMenuItem.Name = "encryptClipboardToolStripMenuItem";
            this.encryptClipboardToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.encryptClipboardToolStripMenuItem.Text = "Encrypt Clipboard";
            this.encryptClipboardToolStripMenuItem.Click += new System.EventHandler(this.encryptClipboardToolStripMenuItem_Click);
            // 
            // decryptClipboardToolStripMenuItem
            // 
            this.decryptClipboardToolStripMenuItem.Name = "decryptClipboardToolStripMenuItem";
            this.decryptClipboardToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.decryptClipboardToolStripMenuItem.Text = "Decrypt Clipboard";
            this.decryptClipboardToolStripMenuItem.Click += new System.EventHandler(this.decryptClipboardToolStripMenuItem_Click);
            // 
            // encryptFileToolStripMenuItem
            // 
            this.encryptFileToolStripMenuItem.Name = "encryptFileToolStripMenuItem";
            this.encryptFileToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.encryptFileToolStripMenuItem.Text = "Encrypt File";
            this.encryptFileToolStripMenuItem.Click += new System.EventHandler(this.EncryptFileToolStripMenuItemClick);
            // 
            // decryptFileToolStripMenuItem
            // 
            this.decryptFileToolStripMenuItem.Name = "decryptFileToolStripMenuItem";
            this.decryptFileToolStripMenuItem.Size = new System.Drawing.Size(214, 22);
            this.decryptFileToolStripMenuItem.Text = "Decrypt File";
            this.decryptFileToolStripMenuItem.Click += new System.EventHandler(this.DecryptFileToolStripMenuItemClick);
            // 
            // exitToolStripMenuItem1
            // 
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            this.exitToolStripMenuItem1.Size = new System.Drawing.Size(214, 22);
            this.exitToolStripMenuItem1.Text = "Exit";
            this.exitToolStripMenuItem1.Click += new System.EventHandler(this.ExitToolStripMenuItem1Click);
            // 
            // GnuPGKKeyManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(816, 400);
            this.Controls.Add(this.stStatus);
            this.Controls.Add(this.tblpKeyManager);
            this.Controls.Add(this.mnuKeyManager);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mnuKeyManager;
            this.MaximizeBox = false;
            this.Name = "GnuPGKKeyManager";
            this.Text = "GnuPGK Key Manager";
            this.Resize += new System.EventHandler(this.GnuPGKeyManagerResize);
            ((System.ComponentModel.ISupportInitialize)(this.lstKeys)).EndInit();
            this.cmnuLstKeys.ResumeLayout(false);
            this.tblpKeyManager.ResumeLayout(false);
            this.tblpKeyManager.PerformLayout();
            this.tolKeyManager.ResumeLayout(false);
            this.tolKeyManager.PerformLayout();
            this.mnuKeyManager.ResumeLayout(false);
            this.mnuKeyManager.PerformLayout();
            this.stStatus.ResumeLayout(false);
            this.stStatus.PerformLayout();
            this.cmnuGnuPGNIcon.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		/// <summary>
		/// The controls built in InitializeComponent. The public ones can also be reached from
		/// outside the class, for example through staticVar.
		/// </summary>
		public BackgroundWorker bwMakeKey;
		public BrightIdeasSoftware.TreeListView lstKeys;
		public TableLayoutPanel tblpKeyManager;
		public ToolStrip tolKeyManager;
		public ToolStripButton btnNewKey;
		public ToolStripButton btnImportKey;
		public ToolStripButton btnExport;
		public ToolStripButton btnChangeTrust;
		public MenuStrip mnuKeyManager;
		public ToolStripMenuItem fileToolStripMenuItem;
		public ToolStripMenuItem keyToolStripMenuItem;
		public ToolStripMenuItem exitToolStripMenuItem;
		public ToolStripMenuItem makeNewToolStripMenuItem;
		public ToolStripMenuItem exportToolStripMenuItem;
		public ToolStripMenuItem importToolStripMenuItem;
		public ToolStripMenuItem changeTrustToolStripMenuItem;
		public BrightIdeasSoftware.OLVColumn colUserId;
		private BrightIdeasSoftware.OLVColumn colKeyId;
		public ToolStripButton btnDeleteKey;
		private ToolStripMenuItem deleteKeyToolStripMenuItem;
		private StatusStrip stStatus;
		/// <summary>
		/// Holds the status text. Both worker completion handlers set it to "Idle".
		/// </summary>
		public ToolStripStatusLabel tslblStatus;
		public ToolStripButton btnRefresh;
		public ToolStripButton btnChangePassphrase;
		private ToolStripMenuItem changePassphraseToolStripMenuItem;
		private ContextMenuStrip cmnuLstKeys;
		private ToolStripMenuItem addKeyToSelectedToolStripMenuItem;
		private ToolStripMenuItem deleteToolStripMenuItem;
		private ToolStripMenuItem editPassphrToolStripMenuItem;
		private ToolStripMenuItem makeNewKeyToolStripMenuItem;
		private ToolStripMenuItem detailsToolStripMenuItem;
		private BrightIdeasSoftware.OLVColumn colType;
		private BrightIdeasSoftware.OLVColumn colSize;
		private BrightIdeasSoftware.OLVColumn colCipher;
		private BrightIdeasSoftware.OLVColumn colTrust;
		private BrightIdeasSoftware.OLVColumn colCreation;
		private BrightIdeasSoftware.OLVColumn colExpireDate;
		public ImageList ilKeys;
		public BackgroundWorker bwMakeSubKey;
		public NotifyIcon noiGnuPG;
		private ContextMenuStrip cmnuGnuPGNIcon;
		private ToolStripMenuItem keyManagerToolStripMenuItem;
		private ToolStripMenuItem encryptDecryptPlainTextToolStripMenuItem;
		private ToolStripMenuItem encryptClipboardToolStripMenuItem;
		private ToolStripMenuItem decryptClipboardToolStripMenuItem;
		private ToolStripMenuItem encryptFileToolStripMenuItem;
		private ToolStripMenuItem decryptFileToolStripMenuItem;
		private ToolStripMenuItem exitToolStripMenuItem1;
		private ToolStripMenuItem actionsToolStripMenuItem;
		private ToolStripMenuItem encryptDecryptPlainTextToolStripMenuItem1;
		private ToolStripMenuItem encryptClipboardToolStripMenuItem1;
		private ToolStripMenuItem decryptClipboardToolStripMenuItem1;
		private ToolStripMenuItem encryptFileToolStripMenuItem1;
		private ToolStripMenuItem decryptFileToolStripMenuItem1;

		/// <summary>
		/// The order matters. The columns must exist before initializeList attaches getters to
		/// them, and the getters must be in place before listKeys hands rows to the view.
		/// </summary>
		public GnuPGKKeyManager()
		{
			InitializeComponent();
			initializeList();
			listKeys();
			// Other forms and the background worker handlers reach this form through staticVar. It
			// is set only after the list has been built.
			staticVar = this;
		}
		/// <summary>
		/// Has the same signature as getSelectedItem, so that method can pass itself to Invoke.
		/// </summary>
		public delegate void getSelectedItemDelegate();
		/// <summary>
		/// Installs the delegates that TreeListView calls to read each row. Every row object,
		/// whether a root or a child, is cast to Brirorio.PGPKey, so Roots and every SubKeys
		/// collection must hold only that type.
		/// </summary>
		public void initializeList()
		{
			lstKeys.CanExpandGetter = delegate(object x)
									  {
										  Brirorio.PGPKey pgpKey = (Brirorio.PGPKey)x;
										  // Only keys with at least one subkey show an expand
										  // arrow. ChildrenGetter below is then asked for those
										  // subkeys.
										  if (pgpKey.SubKeys.Count > 0)
										  {
											  return true;
										  }
										  else
											  return false;
									  };
			lstKeys.ChildrenGetter = delegate(object x)
										 {
											 Brirorio.PGPKey pgpKey = (Brirorio.PGPKey)x;
											 // A new ArrayList copy of SubKeys is built each time
											 // the view asks for a key's children.
											 return new ArrayList(pgpKey.SubKeys);
										 };
			colUserId.ImageGetter = delegate(object x)//Icon Aspect
									{
										Brirorio.PGPKey rowObject = (Brirorio.PGPKey)x;
										// The return value indexes ilKeys: 0 for secret, 1 for
										// public, 2 for anything else, such as a subkey row. "sec"
										// is checked first because a pair's type holds both words.
										if (rowObject.Type.Contains("sec"))
										{
											return 0;
										}
										else if (rowObject.Type.Contains("pub"))
										{
											return 1;
										}
										else
										{
											return 2;
										}
									};
			// Each AspectGetter returns one PGPKey property unchanged, and the view shows it in
			// that column.
			colUserId.AspectGetter = delegate(object x)
									 {
										 Brirorio.PGPKey rowObject = (Brirorio.PGPKey)x;
										 return rowObject.UserId;
									 };
			colKeyId.AspectGetter = delegate(object x)
									{
										Brirorio.PGPKey rowObject = (Brirorio.PGPKey)x;
										return rowObject.KeyId;
									};
			colType.AspectGetter = delegate(object x)
								   {
									   Brirorio.PGPKey rowObject = (Brirorio.PGPKey)x;
									   return rowObject.Type;
								   };
			colTrust.AspectGetter = delegate(object x)
									{
										Brirorio.PGPKey rowObject = (Brirorio.PGPKey)x;
										return rowObject.Trust;
									};
			colSize.AspectGetter = delegate(object x)
								   {
									   Brirorio.PGPKey rowObject = (Brirorio.PGPKey)x;
									   return rowObject.Size;
								   };
			colCipher.AspectGetter = delegate(object x)
									 {
										 Brirorio.PGPKey rowObject = (Brirorio.PGPKey)x;
										 return rowObject.Cipher;
									 };
			colCreation.AspectGetter = delegate(object x)
									   {
										   Brirorio.PGPKey rowObject = (Brirorio.PGPKey)x;
										   return rowObject.DateCreated;
									   };
			colExpireDate.AspectGetter = delegate(object x)
										 {
											 Brirorio.PGPKey rowObject = (Brirorio.PGPKey)x;
											 return rowObject.ExpireDate;
										 };
		}
		/// <summary>
		/// Flow: a new gpgKLib reads the keyring, every key in PGPKC is collected as a root, the
		/// tree is replaced and the first row is selected. BuildList(true) then redraws the tree
		/// and keeps the selection.
		/// </summary>
		public void listKeys()
		{
			// A new gpgKLib is created for every call, so each refresh reads the keyring under
			// GpgHome fresh.
			Brirorio.gpgKLib gpgLib = new Brirorio.gpgKLib(globalVar.GpgHome);
			lstKeys.Items.Clear();
			ArrayList foundKeys = new ArrayList();
			// Only the top-level keys are added here. Their subkeys reach the view through
			// ChildrenGetter when a row is expanded.
			foreach (Brirorio.PGPKey gpgKey in gpgLib.PGPKC)
			{
				foundKeys.Add(gpgKey);
			}
			// Setting Roots replaces the whole tree. The rows are new objects, so references to
			// old rows do not match them.
			lstKeys.Roots = foundKeys;

            // ReSharper disable UnusedLocal
            try
            {
                // With an empty keyring Items[0] throws. The exception is swallowed, so an empty
                // list just ends up with no selection.
                lstKeys.SelectAll();
                lstKeys.SelectedItem = lstKeys.Items[0];
            }
            catch (Exception exc)
            {

            }
			// ReSharper restore UnusedLocal

			lstKeys.BuildList(true);
		}
		/// <summary>
		/// A row must be selected. The selected row's key object is written to
		/// globalVar.SelectedPgpKey.
		/// </summary>
		public void getSelectedItem()
		{
			// Background workers may call this method. The read of the selected row is marshalled
			// onto the UI thread, because the list may only be touched there.
			if (InvokeRequired)
			{
				// Invoke blocks until the UI thread has run the call, so SelectedPgpKey is already
				// set when control comes back to the worker.
				Invoke(new getSelectedItemDelegate(getSelectedItem));
            }
			else
			{
				BrightIdeasSoftware.OLVListItem selectedItem =
                    (BrightIdeasSoftware.OLVListItem)(lstKeys.SelectedItem);
				globalVar.SelectedPgpKey = (Brirorio.PGPKey)selectedItem.RowObject;
			}
		}
		private void btnNewKey_Click(object sender, EventArgs e)
		{
			// The whole window stays disabled while the key form is open and the worker runs. Only
			// the completion handler turns it back on.
			guiAble(false);
			frmMakeKey frmMakeKey = new frmMakeKey();
			
			frmMakeKey.Show();
		}
		/// <summary>
		/// Turns the toolbar, the main menu, the list and its panel on or off together. The tray
		/// icon menu is not in this set, so it stays usable while the window is disabled.
		/// </summary>
		public void guiAble(bool blnEnable)
		{
			tolKeyManager.Enabled = blnEnable;
			mnuKeyManager.Enabled = blnEnable;
			lstKeys.Enabled = blnEnable;
			tblpKeyManager.Enabled = blnEnable;
		}
		/// <summary>
		/// Runs on the worker thread. The key type is chosen by substring tests in a fixed order:
		/// "recommended" gives RSAandRSA, then "Elg" gives DSAandELG, then "DSA" gives DSA, and
		/// anything else gives RSA. A label containing both "Elg" and "DSA" therefore takes the
		/// DSAandELG branch.
		/// </summary>
		private void bwMakeKey_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				// The worker argument is the fields as an array, so a passphrase may hold any
				// character.
				string[] args = (string[])e.Argument;
				Brirorio.gpgKLib gpgLib = new Brirorio.gpgKLib(globalVar.GpgHome);
				Brirorio.KeyGenTypes genKeyType;
				Brirorio.KeyGenLengths genKeyLength;
				//args(0) = strNameReal
				//args(1) = strNameEmail
				//args(2) = strKeyType
				//args(3) = strKeyLength
				//args(4) = strPassphrase
				//args(5) = strConfirmPassphrase
                //args(6) == Expire Date

				if (args[2].Contains("recommended"))
				{
					genKeyType = Brirorio.KeyGenTypes.RSAandRSA;
					// The length text is parsed and cast straight to the enum, so the caller must
					// send the enum's numeric value.
					genKeyLength = (Brirorio.KeyGenLengths)int.Parse(args[3]);
				}
				else if (args[2].Contains("Elg"))
				{
					genKeyType = Brirorio.KeyGenTypes.DSAandELG;
					// The DSA-based types always use Size_1024, whatever length was chosen.
					genKeyLength = Brirorio.KeyGenLengths.Size_1024;
				}
				else if (args[2].Contains("DSA"))
				{
					genKeyType = Brirorio.KeyGenTypes.DSA;
					genKeyLength = Brirorio.KeyGenLengths.Size_1024;
				}
				else
				{
					genKeyType = Brirorio.KeyGenTypes.RSA;
					genKeyLength = (Brirorio.KeyGenLengths)int.Parse(args[3]);
				}

				// The email is passed before the real name, then the passphrase, type, length and
				// expiry text. args[5] is not used here.
				gpgLib.genNewGPGKey(args[1], args[0], args[4], genKeyType, genKeyLength, args[6], null);
			}
			catch (Exception exc)
			{
				// Errors are shown instead of rethrown, so RunWorkerCompleted still runs and the
				// GUI is enabled again.
				globalVar.ErrorMsg(exc.Message);
			}
		}

		/// <summary>
		/// The form is reached through staticVar, which is this form when only one instance has
		/// been created.
		/// </summary>
		private void bwMakeKey_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// RunWorkerCompleted runs on the UI thread, so the controls can be re-enabled and the
			// list rebuilt here directly.
			guiAble(true);
			staticVar.tslblStatus.Text = "Idle";
			listKeys();
		}
		private void btnRefresh_Click(object sender, EventArgs e)
		{
			listKeys();
		}
		private void btnDeleteKey_Click(object sender, EventArgs e)
		{
			deleteSelectedKey();
		}
		/// <summary>
		/// The toolbar Delete button, the Key menu and the list context menu all call this method.
		/// </summary>
		public void deleteSelectedKey()
		{
			BrightIdeasSoftware.OLVListItem selectedItem =
                (BrightIdeasSoftware.OLVListItem)(lstKeys.SelectedItem);
			// No row is selected in an empty list: there is nothing to delete.
			if (selectedItem == null)
			{
				return;
			}
			// Example: a row of type "sec/pub" takes the pair branch, "pub" the public branch and
			// "sub" the subkey branch. A type that matches none of these shows no prompt, but the
			// list is still rebuilt.
			Brirorio.PGPKey thePGPKey = (Brirorio.PGPKey)selectedItem.RowObject;
			try
			{
				DialogResult dlgr;
				// "sec/pub" must be tested before "pub" because it also contains "pub". A key pair
				// is deleted together with its secret part (true); a public key is deleted alone
				// (false).
				if (thePGPKey.Type.Contains("sec/pub"))
				{
					dlgr = MessageBox.Show("Are you sure you want to delete this Secret Key Pair?",
										   "Delete " + thePGPKey.KeyId + " Key?",
										   MessageBoxButtons.YesNo,
										   MessageBoxIcon.Exclamation);
					if (dlgr == DialogResult.Yes)
					{
						Brirorio.gpgKLib gpgLib = new Brirorio.gpgKLib(globalVar.GpgHome);
						gpgLib.deleteKey(thePGPKey, true);
					}
				}
				else if (thePGPKey.Type.Contains("pub"))
				{
					dlgr = MessageBox.Show("Are you sure you want to delete this Public Key?",
										   "Delete " + thePGPKey.KeyId + " Key?",
										   MessageBoxButtons.YesNo,
										   MessageBoxIcon.Exclamation);
					if (dlgr == DialogResult.Yes)
					{
						Brirorio.gpgKLib gpgLib = new Brirorio.gpgKLib(globalVar.GpgHome);
						gpgLib.deleteKey(thePGPKey, false);
					}
				}
				else if (thePGPKey.Type.Contains("sub"))
				{
					// Subkeys take their own path, which reads the selected row again inside
					// deleteSubKey.
					dlgr = MessageBox.Show("Are you sure you want to delete this subkey?",
										   "Delete " + thePGPKey.KeyId + " Key?",
										   MessageBoxButtons.YesNo,
										   MessageBoxIcon.Exclamation);
					if (dlgr == DialogResult.Yes)
					{
						deleteSubKey();
					}
				}
			}
			catch (Exception exc)
			{
				globalVar.ErrorMsg(exc.Message);
			}
			// The list is rebuilt even when the user answered No or the delete failed, so the view
			// always matches the keyring.
			listKeys();
		}
		/// <summary>
		/// Expects a selected subkey row and hands that row's object to gpgLib.deleteSubKey. It
		/// does not refresh the list itself; deleteSelectedKey rebuilds it after this returns.
		/// </summary>
		public void deleteSubKey()
		{
			BrightIdeasSoftware.OLVListItem selectedItem =
                (BrightIdeasSoftware.OLVListItem)(lstKeys.SelectedItem);
			Brirorio.PGPKey thePGPKey = (Brirorio.PGPKey)selectedItem.RowObject;
            try
			{
				Brirorio.gpgKLib gpgLib = new Brirorio.gpgKLib(globalVar.GpgHome);
				gpgLib.deleteSubKey(thePGPKey);
			}
			catch (Exception exc)
			{
				globalVar.ErrorMsg(exc.Message);
			}
		}
		private void btnImportKey_Click(object sender, EventArgs e)
		{
            importKey();
        }
		private void btnExport_Click(object sender, EventArgs e)
		{
			exportKey();
		}
		/// <summary>
		/// The trust form is shown first and the window is then disabled. The toolbar button and
		/// the Key menu item do the same thing.
		/// </summary>
		private void btnChangeTrust_Click(object sender, EventArgs e)
		{
			frmChangeTrust frmChangeTrust = new frmChangeTrust();
			frmChangeTrust.Show();
			guiAble(false);
		}
		/// <summary>
		/// Returns without doing anything when no row is selected. Example: intTrustLevel 3 becomes
		/// (KeyTrusts)3, whichever member has that numeric value. The list is then rebuilt so the
		/// Trust column shows the new value.
		/// </summary>
		public void changeTrust(int intTrustLevel)
		{
			BrightIdeasSoftware.OLVListItem selectedItem =
                (BrightIdeasSoftware.OLVListItem)(lstKeys.SelectedItem);
			if (selectedItem == null)
			{
				return;
			}
			Brirorio.PGPKey thePGPKey = (Brirorio.PGPKey)selectedItem.RowObject;
			// The trust level number from the trust form is cast straight to KeyTrusts, so it must
			// match that enum's values.
			Brirorio.KeyTrusts kTrust = (Brirorio.KeyTrusts)intTrustLevel;
            try
			{
				Brirorio.gpgKLib gpgLib = new Brirorio.gpgKLib(globalVar.GpgHome);
				gpgLib.changeTrust(thePGPKey, kTrust);
			}
			catch (Exception exc)
			{
				globalVar.ErrorMsg(exc.Message);
			}
			listKeys();
		}
		private void btnChangePassphrase_Click(object sender, EventArgs e)
		{
            
			frmChangePassphrase change = new frmChangePassphrase();
			change.Show();
			guiAble(false);
		}
		/// <summary>
		/// Returns without doing anything when no row is selected. Errors from gpgKLib are shown
		/// through ErrorMsg. Unlike changeTrust, this method does not rebuild the list afterwards.
		/// </summary>
		public void changePassphrase(string strOldPass, string strNewPass)
		{
			BrightIdeasSoftware.OLVListItem selectedItem =
                (BrightIdeasSoftware.OLVListItem)(lstKeys.SelectedItem);
			if (selectedItem == null)
			{
				return;
			}
			Brirorio.PGPKey thePGPKey = (Brirorio.PGPKey)selectedItem.RowObject;
			try
			{
				Brirorio.gpgKLib gpgLib = new Brirorio.gpgKLib(globalVar.GpgHome);
				gpgLib.changePassphrase(thePGPKey, strOldPass, strNewPass);
			}
			catch (Exception exc)
			{
				globalVar.ErrorMsg(exc.Message);
			}
		}
		private void makeNewToolStripMenuItem_Click(object sender, EventArgs e)
		{
			guiAble(false);
			frmMakeKey frmMakeKey = new frmMakeKey();
			frmMakeKey.Show();
		}

		/// <summary>
		/// The GUI is disabled first and enabled again at once if no row is selected. Otherwise it
		/// stays disabled; within this class, only bwMakeSubKey_RunWorkerCompleted calls
		/// guiAble(true) on this path.
		/// </summary>
		private void addKeyToSelectedToolStripMenuItem_Click(object sender, EventArgs e)
		{
			guiAble(false);
			BrightIdeasSoftware.OLVListItem selectedItem =
                (BrightIdeasSoftware.OLVListItem)(lstKeys.SelectedItem);
			if (selectedItem == null)
			{
				guiAble(true);
				return;
			}
			Brirorio.PGPKey thePGPKey = (Brirorio.PGPKey)selectedItem.RowObject;
			// The subkey form and bwMakeSubKey_DoWork both read the parent key from
			// globalVar.SelectedPgpKey, not from the list.
			globalVar.SelectedPgpKey = thePGPKey;
			frmMakeSubKey frmMakeSubKey = new frmMakeSubKey();
			frmMakeSubKey.Show();
		}

		/// <summary>
		/// The key details form opens with whatever globalVar.SelectedPgpKey currently holds.
		/// </summary>
		private void detailsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Details shows the key last stored in globalVar.SelectedPgpKey by a selection change
			// or the subkey menu; with an empty keyring none has been yet.
			if (globalVar.SelectedPgpKey == null)
			{
				return;
			}
			frmKeyDetails frmKeyDetails = new frmKeyDetails(globalVar.SelectedPgpKey);
			frmKeyDetails.Show();
		}

		/// <summary>
		/// Activating a row, for example by double-clicking it, expands or collapses that key's
		/// subkeys.
		/// </summary>
		private void lstKeys_ItemActivate(object sender, EventArgs e)
		{
			object selectedItem = lstKeys.SelectedObject;
			if (selectedItem != null)
			{
				lstKeys.ToggleExpansion(selectedItem);
			}
		}

		private void editPassphrToolStripMenuItem_Click(object sender, EventArgs e)
		{

			frmChangePassphrase change = new frmChangePassphrase();
			change.Show();
			guiAble(false);
		}

		private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			deleteSelectedKey();
		}

		private void makeNewKeyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			guiAble(false);
			frmMakeKey frmMakeKey = new frmMakeKey();
			frmMakeKey.Show();
		}

		/// <summary>
		/// Runs on the worker thread. The new subkey is attached to globalVar.SelectedPgpKey, which
		/// addKeyToSelectedToolStripMenuItem_Click stored earlier. Note that args[3], the
		/// passphrase, is passed before args[2], the expiry. Example: args[0] "2" becomes
		/// (SubKeyGenTypes)2.
		/// </summary>
		private void bwMakeSubKey_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				// Field order: type number, length number, expiry, passphrase. The first two are
				// cast straight to enums.
				string[] args = (string[])e.Argument;
				Brirorio.gpgKLib gpgLib = new Brirorio.gpgKLib(globalVar.GpgHome);
				//args(0) = intkeytype
				//args(1) = keylength
				//args(2) = expireDate
				//args(3) = strPassphrase
				gpgLib.genNewSubKey(globalVar.SelectedPgpKey, (Brirorio.SubKeyGenTypes)int.Parse(args[0]),
									(Brirorio.KeyGenLengths)int.Parse(args[1]), args[3], args[2]);
			}
			catch (Exception exc)
			{
				globalVar.ErrorMsg(exc.Message);
			}
		}

		/// <summary>
		/// Same cleanup as after making a full key: the window is enabled again, the status is
		/// reset to "Idle" and the tree is rebuilt so the new subkey appears.
		/// </summary>
		private void bwMakeSubKey_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			guiAble(true);
			staticVar.tslblStatus.Text = "Idle";
			listKeys();
		}

		private void lstKeys_SelectionChanged(object sender, EventArgs e)
		{
			// Passphrase commands start disabled on every selection change and are switched on
			// only for keys that have a secret part.
			changePassphraseToolStripMenuItem.Enabled = false;
			btnChangePassphrase.Enabled = false;

			// When the selection is lost, the row whose object is the same reference as the last
			// selected key is selected again. A rebuilt list holds new objects, so this may find
			// no row.
			if (lstKeys.SelectedItem == null)
			{
				// The loop checks every row and does not stop at a match, so if several rows held
				// that object, the last one would end up selected.
				for (int i = 0; i <= lstKeys.Items.Count - 1; i++)
				{
					BrightIdeasSoftware.OLVListItem listItem =
                        (BrightIdeasSoftware.OLVListItem)(lstKeys.Items[i]);
					if (listItem.RowObject == globalVar.SelectedPgpKey)
					{
						lstKeys.SelectedItem = listItem;
					}
				}
			}
			else
			{
				BrightIdeasSoftware.OLVListItem selectedItem =
                    (BrightIdeasSoftware.OLVListItem)(lstKeys.SelectedItem);
				Brirorio.PGPKey thePGPKey = (Brirorio.PGPKey)selectedItem.RowObject;
				globalVar.SelectedPgpKey = thePGPKey;
			}
			// SelectedPgpKey must be set by this point, or this line fails.
			if (globalVar.SelectedPgpKey.HasSecret)
			{
				changePassphraseToolStripMenuItem.Enabled = true;
				btnChangePassphrase.Enabled = true;
			}
		}

		private void deleteKeyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			deleteSelectedKey();
		}
        /// <summary>
        /// All selected files are imported one after another, each with a new gpgKLib. Because the
        /// loop is inside the try, an exception on one file skips the remaining files, and its
        /// message is shown through ErrorMsg.
        /// </summary>
        public void importKey()
        {
            try
            {
                System.Windows.Forms.OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
                OpenFileDialog1.CheckFileExists = true;
                OpenFileDialog1.Multiselect = true;
                OpenFileDialog1.Filter = "OpenPGP ASCII Key (*.asc)|*.asc|All files (*.*)|*.*";
                // The DialogResult is ignored; only FileNames decides whether anything happens.
                OpenFileDialog1.ShowDialog();
                // A cancelled dialog leaves FileNames empty, so nothing is imported. Each selected
                // file is imported on its own.
                if (OpenFileDialog1.FileNames.Length > 0)
                {
                    foreach (string strFileName in OpenFileDialog1.FileNames)
                    {
                        Brirorio.gpgKLib gpgLib = new Brirorio.gpgKLib(globalVar.GpgHome);
                        gpgLib.importKey(strFileName);
                    }
                }
            }
            catch (Exception exc)
            {
                globalVar.ErrorMsg(exc.Message);
            }
            // The list is refreshed even after a failed import, because earlier files may already
            // have been added.
            listKeys();
        }
		/// <summary>
		/// Exports the selected row's key to the file the user picks. With no row selected, reading
		/// RowObject throws inside the try, so the user sees the error message and no file is
		/// written.
		/// </summary>
		public void exportKey()
		{
            try
            {
                SaveFileDialog SaveFileDialog1 = new SaveFileDialog();
                SaveFileDialog1.AddExtension = true;
                SaveFileDialog1.DefaultExt = ".asc";
                SaveFileDialog1.Filter = "ASCII Armored File (*.asc)|*.asc|All files (*.*)|*.*";
                SaveFileDialog1.ShowDialog();
                // FileNames is empty when the dialog is cancelled, so no export is attempted.
                if (SaveFileDialog1.FileNames.Length > 0)
                {
                    // With AddExtension on and DefaultExt ".asc", a name typed without an
                    // extension is saved with .asc added.
                    string strFileName = SaveFileDialog1.FileName;
                    BrightIdeasSoftware.OLVListItem selectedItem = (BrightIdeasSoftware.OLVListItem)(lstKeys.SelectedItem);
                    Brirorio.PGPKey thePGPKey = (Brirorio.PGPKey)selectedItem.RowObject;
                    Brirorio.gpgKLib gpgLib = new Brirorio.gpgKLib(globalVar.GpgHome);
                    gpgLib.exportKey(thePGPKey, strFileName);
                }
            }
            catch (Exception exc)
            {
                globalVar.ErrorMsg(exc.Message);
            }
		}

		private void importToolStripMenuItem_Click(object sender, EventArgs e)
		{
			importKey();
		}

		private void changeTrustToolStripMenuItem_Click(object sender, EventArgs e)
		{
			frmChangeTrust frmChangeTrust = new frmChangeTrust();
			frmChangeTrust.Show();
			guiAble(false);
		}

		private void changePassphraseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			frmChangePassphrase change = new frmChangePassphrase();
			change.Show();
			guiAble(false);
		}

		private void exportToolStripMenuItem_Click(object sender, EventArgs e)
		{
			exportKey();
		}

		private void GnuPGKeyManagerResize(object sender, EventArgs e)
		{
			// Minimizing also sends the window to the tray. The balloon tells the user the program
			// is still running even though the window is gone.
			if (FormWindowState.Minimized == WindowState)
			{
				noiGnuPG.ShowBalloonTip(500, "GnuPGK is Still Running", "This program will run in the system tray until you close it by right clicking the icon and selecting Exit.", ToolTipIcon.Info);
				Hide();
			}
		}

		private void NoiGnuPGDoubleClick(object sender, EventArgs e)
		{
			// Show alone would bring the window back still minimized, so the state is set to
			// Normal after it. Mono raises Resize in Show while the window is still minimized,
			// which would hide it again, so Resize is not handled meanwhile.
			Resize -= GnuPGKeyManagerResize;
			Show();
			WindowState = FormWindowState.Normal;
			Resize += GnuPGKeyManagerResize;
		}

		/// <summary>
		/// The tray menu's Exit. Like File &gt; Exit, it leaves through globalVar.ApplicationExit,
		/// which OnFormClosing does not cancel the way it cancels a user close.
		/// </summary>
		private void ExitToolStripMenuItem1Click(object sender, EventArgs e)
		{
			globalVar.ApplicationExit();
		}

		/// <summary>
		/// Tray version of Encrypt File. It stores the chosen path in globalVar.CurrentWorkingFile
		/// and opens a file-mode encrypt form.
		/// </summary>
		private void EncryptFileToolStripMenuItemClick(object sender, EventArgs e)
		{
			OpenFileDialog OpenFileDialog1 = new OpenFileDialog();

			OpenFileDialog1.Multiselect = false;
			OpenFileDialog1.Filter = "All files (*.*)|*.*";
			OpenFileDialog1.ShowDialog();
			if (OpenFileDialog1.FileNames.Length > 0)
			{
				// The path is wrapped in double quotes, so paths with spaces stay one argument
				// when the encrypt form passes it on.
				globalVar.CurrentWorkingFile = "\"" + OpenFileDialog1.FileName + "\"";
				frmEncrypt frmEncrypt = new frmEncrypt();
				// blnCloseOnFin false keeps the encrypt form open after it finishes.
				frmEncrypt.blnCloseOnFin = false;
                // Any exception thrown by Show is ignored; the form may then simply not appear.
                try
                {
                    frmEncrypt.Show();
                }
                catch
                { }
			}
		}

		/// <summary>
		/// Tray version of Decrypt File. It defaults to *.pgp files and passes the quoted path
		/// through CurrentWorkingFile, in the same way as the encrypt handler.
		/// </summary>
		private void DecryptFileToolStripMenuItemClick(object sender, EventArgs e)
		{
			OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
			OpenFileDialog1.Multiselect = false;
			OpenFileDialog1.DefaultExt = ".pgp";
			OpenFileDialog1.Filter = "OpenPGP Encrypted File (*.pgp)|*.pgp|All files (*.*)|*.*";
			OpenFileDialog1.ShowDialog();
			if (OpenFileDialog1.FileNames.Length > 0)
			{
				globalVar.CurrentWorkingFile = "\"" + OpenFileDialog1.FileName + "\"";
				frmDecrypt frmDecrypt = new frmDecrypt();
				frmDecrypt.blnCloseOnFin = false;
                try
                {
                    frmDecrypt.Show();
                }
                catch
                { }
			}
		}
		/// <summary>
		/// The clipboard text goes to globalVar.StrTextToEncryptDecrypt. The result is cleared
		/// first, so if the form closes without producing output, SetText fails on the empty string
		/// and the original clipboard text stays.
		/// </summary>
		private void encryptClipboardToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (Clipboard.ContainsText())
			{
				globalVar.StrTextToEncryptDecrypt = Clipboard.GetText();
				globalVar.StrEncryptDecryptResult = "";
				frmEncrypt frmEncrypt = new frmEncrypt();
				// The text is encrypted from globalVar.StrTextToEncryptDecrypt rather than a file.
				// Text output is forced on and locked so the result can go back to the clipboard.
				frmEncrypt.blnEncryptFile = false;
				frmEncrypt.chkTextOutput.Checked = true;
				frmEncrypt.chkTextOutput.Enabled = false;
				frmEncrypt.blnCloseOnFin = false;
                // Show is modeless and returns at once, so subscribing to FormClosed after it
                // still catches the close.
                try
                {
                    frmEncrypt.Show();
                }
                catch
                {
                }
				// When the form closes, the handler copies globalVar.StrEncryptDecryptResult onto
				// the clipboard, replacing the original text.
				frmEncrypt.FormClosed += new FormClosedEventHandler(encrypt_FormClosed);
			}
			else
			{
				MessageBox.Show("Clipboard does not contain text!", "GnuPGK", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Runs on the UI thread once the encrypt form has closed. It reads the result that was
		/// cleared before the form was shown.
		/// </summary>
		private void encrypt_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				// SetText throws on a null or empty string, and that case is ignored here.
				Clipboard.SetText(globalVar.StrEncryptDecryptResult);
			}
			catch { }
		}

		/// <summary>
		/// Tray version of Decrypt Clipboard. It works like the encrypt case, but with
		/// blnDecryptFile false and the output file controls locked.
		/// </summary>
		private void decryptClipboardToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (Clipboard.ContainsText())
			{
				globalVar.StrTextToEncryptDecrypt = Clipboard.GetText();
				globalVar.StrEncryptDecryptResult = "";
				frmDecrypt frmDecrypt = new frmDecrypt();
				frmDecrypt.blnDecryptFile = false;
				frmDecrypt.blnCloseOnFin = false;
				// In clipboard mode there is no output file, so the field is filled with "NA" and
				// locked together with Browse.
				frmDecrypt.txtOutputFile.Text = "NA";
				frmDecrypt.txtOutputFile.Enabled = false;
				frmDecrypt.btnBrowse.Enabled = false;
				try
				{
					frmDecrypt.Show();
				}
				catch
				{
				}
				// On close, the decrypted result replaces the clipboard contents.
				frmDecrypt.FormClosed += new FormClosedEventHandler(decrypt_FormClosed);
			}
			else
			{
				MessageBox.Show("Clipboard does not contain text!", "GnuPGK", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Runs when the decrypt form closes and copies the result held in the shared field onto
		/// the clipboard.
		/// </summary>
		private void decrypt_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				// SetText throws on a null or empty string, and that case is ignored here.
				Clipboard.SetText(globalVar.StrEncryptDecryptResult);
			}
			catch { }
		}

		/// <summary>
		/// Reuses the double-click handler, so the window is restored the same way from the menu
		/// item as from the tray icon.
		/// </summary>
		private void keyManagerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			NoiGnuPGDoubleClick(sender, e);
		}

		/// <summary>
		/// Only CloseReason.UserClosing is cancelled. Other reasons, such as an application exit
		/// call or a system shutdown, let the form close.
		/// </summary>
		protected override void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e)
		{
			base.OnFormClosing(e);

			// OnFormClosing gets the CloseReason, which lets a user close be told apart from a
			// program exit (Mono hands OnClosing a plain CancelEventArgs).
			if (e.CloseReason == CloseReason.UserClosing)
			{
				// A close from the title bar or Alt+F4 is cancelled and the form is only hidden,
				// so the tray icon and the process stay alive. Exit goes through
				// globalVar.ApplicationExit instead.
				e.Cancel = true;
				Hide();
			}
		}
		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			globalVar.ApplicationExit();
		}

		/// <summary>
		/// Opens the plain text encrypt/decrypt form with no shared state set beforehand. Any
		/// exception from Show is ignored.
		/// </summary>
		private void encryptDecryptPlainTextToolStripMenuItem_Click(object sender, EventArgs e)
		{
			frmEncryptDecryptText frmEncryptDecryptText = new frmEncryptDecryptText();
            try
            {
                frmEncryptDecryptText.Show();
            }
            catch
            {
            }
		}

		/// <summary>
		/// Actions menu copy of the tray item above, and it behaves the same way.
		/// </summary>
		private void encryptDecryptPlainTextToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			frmEncryptDecryptText frmEncryptDecryptText = new frmEncryptDecryptText();
            try
            {
                frmEncryptDecryptText.Show();
            }
            catch
            {
            }
		}

		/// <summary>
		/// Actions menu copy of the tray Encrypt Clipboard handler. Any change to the clipboard
		/// flow must be made in both handlers.
		/// </summary>
		private void encryptClipboardToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			if (Clipboard.ContainsText())
			{
				globalVar.StrTextToEncryptDecrypt = Clipboard.GetText();
				globalVar.StrEncryptDecryptResult = "";
				frmEncrypt frmEncrypt = new frmEncrypt();
				frmEncrypt.blnEncryptFile = false;
				frmEncrypt.chkTextOutput.Checked = true;
				frmEncrypt.chkTextOutput.Enabled = false;
				frmEncrypt.blnCloseOnFin = false;
                try
                {
                    frmEncrypt.Show();
                }
                catch
                {
                }
				frmEncrypt.FormClosed += new FormClosedEventHandler(encrypt_FormClosed);
			}
			else
			{
				MessageBox.Show("Clipboard does not contain text!", "GnuPGK", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Actions menu copy of the tray Decrypt Clipboard handler, with the same locked output
		/// field and FormClosed hook.
		/// </summary>
		private void decryptClipboardToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			if (Clipboard.ContainsText())
			{
				globalVar.StrTextToEncryptDecrypt = Clipboard.GetText();
				globalVar.StrEncryptDecryptResult = "";
				frmDecrypt frmDecrypt = new frmDecrypt();
				frmDecrypt.blnDecryptFile = false;
				frmDecrypt.blnCloseOnFin = false;
				frmDecrypt.txtOutputFile.Text = "NA";
				frmDecrypt.txtOutputFile.Enabled = false;
				frmDecrypt.btnBrowse.Enabled = false;
				try
				{
					frmDecrypt.Show();
				}
				catch
				{
				}
				frmDecrypt.FormClosed += new FormClosedEventHandler(decrypt_FormClosed);
			}
			else
			{
				MessageBox.Show("Clipboard does not contain text!", "GnuPGK", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Actions menu copy of EncryptFileToolStripMenuItemClick. The chosen path is quoted the
		/// same way before the encrypt form is shown.
		/// </summary>
		private void encryptFileToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
			OpenFileDialog1.Multiselect = false;
			OpenFileDialog1.Filter = "All files (*.*)|*.*";
			OpenFileDialog1.ShowDialog();
			if (OpenFileDialog1.FileNames.Length > 0)
			{
				globalVar.CurrentWorkingFile = "\"" + OpenFileDialog1.FileName + "\"";
				frmEncrypt frmEncrypt = new frmEncrypt();
				frmEncrypt.blnCloseOnFin = false;
                try
                {
                    frmEncrypt.Show();
                }
                catch
                { }
			}
		}

		/// <summary>
		/// Actions menu copy of DecryptFileToolStripMenuItemClick, with the same *.pgp default and
		/// quoted working file.
		/// </summary>
		private void decryptFileToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			OpenFileDialog OpenFileDialog1 = new OpenFileDialog();
			OpenFileDialog1.Multiselect = false;
			OpenFileDialog1.DefaultExt = ".pgp";
			OpenFileDialog1.Filter = "OpenPGP Encrypted File (*.pgp)|*.pgp|All files (*.*)|*.*";
			OpenFileDialog1.ShowDialog();
			if (OpenFileDialog1.FileNames.Length > 0)
			{
				globalVar.CurrentWorkingFile = "\"" + OpenFileDialog1.FileName + "\"";
				frmDecrypt frmDecrypt = new frmDecrypt();
				frmDecrypt.blnCloseOnFin = false;
                try
                {
                    frmDecrypt.Show();
                }
                catch
                { }
			}
		}
	}
}
