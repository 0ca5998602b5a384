/*
 * Drives the key manager window through Ui. Each test makes a keyring with the Gpg helper, shows
 * the manager on it and clicks buttons and menu entries by name. It fills the form that opens and
 * checks the rows of lstKeys, the PGPKey held in each row's RowObject, and the texts collected in
 * Ui.Messages. Forms that start a gpg job are waited on with Ui.Idle or Ui.Pump before rows are
 * read. lstKeys is expected to be disabled while such a form is open and enabled again after.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Brirorio;
using GnuPGK;
using Xunit;

namespace Tests
{
    public class KeyManagerTests
    {
        [Fact]
        public void ListsTheKeyringWithItsFirstKeySelected()
        {
            Ui.Run(() =>
            {
                // The keyring is made before the manager opens, so Alice's key is in its first
                // listing.
                PGPKey alice = Gpg.MakePair(Gpg.NewKeyring(), "Alice", "pw1");
                GnuPGKKeyManager manager = Ui.ShowKeyManager();

                // At first only Alice's primary key shows, as a single row, and it becomes the
                // selected key.
                OLVListItem row = (OLVListItem)Assert.Single(manager.lstKeys.Items);
                Assert.Equal("Alice <alice@example.org>", row.Text);
                Assert.Equal(alice.KeyId, globalVar.SelectedPgpKey.KeyId);
                // After activating her row, a second row holds her first subkey.
                Ui.Activate(manager);
                Assert.Equal(alice.SubKeys[0].KeyId, ((PGPKey)((OLVListItem)manager.lstKeys.Items[1]).RowObject).KeyId);
            });
        }

        /// <summary>
        /// entry names the button or menu item that opens the form; keyType is an index into the
        /// form's key-type list.
        /// </summary>
        private static void MakeKey(GnuPGKKeyManager manager, string entry, string name, int keyType)
        {
            Ui.Click(manager, entry);
            Assert.False(manager.lstKeys.Enabled);
            frmMakeKey form = Ui.Open<frmMakeKey>();
            form.txtRealName.Text = name;
            form.txtEmail.Text = name.ToLower() + "@example.org";
            form.cmbKeyType.SelectedIndex = keyType;
            form.cmbKeyLength.SelectedIndex = 0;
            // A passphrase may hold '|', as any other character.
            form.txtPassphrase.Text = form.txtConfirmPassphrase.Text = "p|w";
            form.btnOk.PerformClick();
            Ui.Idle(manager);
        }

        [Fact]
        public void MakesEachKeyTypeTheFormOffers()
        {
            Ui.Run(() =>
            {
                Gpg.NewKeyring();
                GnuPGKKeyManager manager = Ui.ShowKeyManager();
                // Three different entries open the same form; indices 0 to 3 give RSA and RSA, DSA
                // and ELG, DSA alone and RSA alone, as the assertions below check.
                MakeKey(manager, "btnNewKey", "Rsarsa", 0);
                MakeKey(manager, "makeNewToolStripMenuItem", "Dsaelg", 1);
                MakeKey(manager, "makeNewKeyToolStripMenuItem", "Dsa", 2);
                MakeKey(manager, "btnNewKey", "Rsa", 3);

                Assert.Empty(Ui.Messages);
                // Rows are keyed by the first word of each user id, the real name, so ToDictionary
                // needs each name to be one distinct word.
                var keys = manager.lstKeys.Items.Cast<OLVListItem>().Select(row => (PGPKey)row.RowObject).ToDictionary(key => key.UserId.Split(' ')[0]);
                Assert.Equal(new[] { "Dsa", "Dsaelg", "Rsa", "Rsarsa" }, keys.Keys.OrderBy(name => name));
                // For index 0 with length index 0 this reads "RSA 1024 RSA": the cipher, the size
                // and the first subkey's cipher.
                Assert.Equal("RSA 1024 RSA", keys["Rsarsa"].Cipher + " " + keys["Rsarsa"].Size + " " + keys["Rsarsa"].SubKeys[0].Cipher);
                Assert.Equal("DSA ELG", keys["Dsaelg"].Cipher + " " + keys["Dsaelg"].SubKeys[0].Cipher);
                // The single-algorithm types come with no subkey, so SubKeys.Count is 0.
                Assert.Equal("DSA 0", keys["Dsa"].Cipher + " " + keys["Dsa"].SubKeys.Count);
                Assert.Equal("RSA 0", keys["Rsa"].Cipher + " " + keys["Rsa"].SubKeys.Count);
                // Every key made is a pair holding both parts, with an empty expiry date.
                Assert.True(keys.Values.All(key => key.Type == "sec/pub" && key.ExpireDate == ""));
            });
        }

        [Fact]
        public void MakeKeyFormRefusesEmptyFieldsAndADifferingConfirmation()
        {
            Ui.Run(() =>
            {
                Gpg.NewKeyring();
                GnuPGKKeyManager manager = Ui.ShowKeyManager();
                Ui.Click(manager, "btnNewKey");
                frmMakeKey form = Ui.Open<frmMakeKey>();
                form.txtRealName.Text = "Alice";
                form.txtEmail.Text = "alice@example.org";
                form.txtPassphrase.Text = "pw1";
                // The first click has no confirmation and the second a differing one, so each is
                // refused with its own message.
                form.btnOk.PerformClick();
                form.txtConfirmPassphrase.Text = "pw2";
                form.btnOk.PerformClick();
                Ui.Pump(() => Ui.Messages.Count == 2);
                Assert.Equal(new[] { "Please Fill out all fields!", "The passphrase and its confirmation differ!" }, Ui.Messages);
                // Neither refusal started key generation.
                Assert.False(manager.bwMakeKey.IsBusy);

                form.btnCancel.PerformClick();
                // Cancelling re-enables the list and adds no key.
                Assert.True(manager.lstKeys.Enabled);
                Assert.Empty(manager.lstKeys.Items);
            });
        }

        [Fact]
        public void AddsASubkeyToTheSelectedKeyAndReportsABadPassphrase()
        {
            Ui.Run(() =>
            {
                gpgKLib lib = Gpg.NewKeyring();
                PGPKey alice = Gpg.MakePair(lib, "Alice", "p|w1");
                GnuPGKKeyManager manager = Ui.ShowKeyManager();
                foreach (string passphrase in new[] { "wrong", "p|w1" })
                {
                    Ui.Click(manager, "addKeyToSelectedToolStripMenuItem");
                    frmMakeSubKey form = Ui.Open<frmMakeSubKey>();
                    // Index 2 of the subkey types yields an ELG subkey, per the assertion below.
                    form.cmbKeyType.SelectedIndex = 2;
                    form.cmbKeyLength.SelectedIndex = 0;
                    form.txtPassphrase.Text = passphrase;
                    // The first round's wrong passphrase is refused; the second unlocks Alice's
                    // key, whose passphrase holds '|'.
                    form.btnOk.PerformClick();
                    Ui.Idle(manager);
                }

                Assert.Equal(new[] { "Bad Passphrase to unlock key! Please Try Again." }, Ui.Messages);
                PGPKey key = (PGPKey)Ui.Row(manager, alice.KeyId).RowObject;
                // Alice keeps her RSA subkey and gains one ELG subkey; the failed round added
                // nothing.
                Assert.Equal(new[] { "RSA", "ELG" }, key.SubKeys.Cast<PGPKey>().Select(sub => sub.Cipher));
            });
        }

        [Fact]
        public void DeletesAPublicKeyAKeyPairAndASubkey()
        {
            Ui.Run(() =>
            {
                PGPKey bob;
                gpgKLib lib = Gpg.KeyringWithPublicKey("Bob", out bob);
                PGPKey alice = Gpg.MakePair(lib, "Alice", "pw1");
                // A second subkey, for signing only, leaves Alice with two, so the one deleted can
                // be told apart from the one kept.
                lib.genNewSubKey(alice, SubKeyGenTypes.RSA_sign_only, KeyGenLengths.Size_1024, "pw1");
                GnuPGKKeyManager manager = Ui.ShowKeyManager();

                Ui.Select(manager, bob.KeyId);
                Ui.Answers.Enqueue(DialogResult.Yes);
                Ui.Click(manager, "btnDeleteKey");
                Assert.Null(Ui.Row(manager, bob.KeyId));

                Ui.Select(manager, alice.KeyId);
                Ui.Activate(manager);
                // After activation, the row below Alice's is her first subkey, the one to delete.
                string subKeyId = ((PGPKey)((OLVListItem)manager.lstKeys.Items[1]).RowObject).KeyId;
                Ui.Select(manager, subKeyId);
                Ui.Answers.Enqueue(DialogResult.Yes);
                Ui.Click(manager, "deleteToolStripMenuItem");
                // lib read its keys before the deletion, so it reloads them from the keyring
                // before the count is checked.
                lib.loadKeys();
                Assert.Single(lib.PGPKC[alice.KeyId].SubKeys.Cast<PGPKey>());
                // The remaining subkey is the other one, so the chosen subkey is the one deleted.
                Assert.NotEqual(subKeyId, lib.PGPKC[alice.KeyId].SubKeys[0].KeyId);

                Ui.Select(manager, alice.KeyId);
                Ui.Answers.Enqueue(DialogResult.Yes);
                Ui.Click(manager, "deleteKeyToolStripMenuItem");
                // Deleting the pair removes Alice's primary row and her subkey rows, leaving the
                // list empty.
                Assert.Empty(manager.lstKeys.Items);
                // With no key left to select, these do nothing.
                Ui.Click(manager, "btnDeleteKey");
                Ui.Click(manager, "addKeyToSelectedToolStripMenuItem");
                Assert.True(manager.lstKeys.Enabled);
                // Each of the three deletions asked once, with a question naming what it deletes;
                // the clicks with nothing selected added none.
                Assert.Equal(new[] { "Are you sure you want to delete this Public Key?", "Are you sure you want to delete this subkey?",
                    "Are you sure you want to delete this Secret Key Pair?" }, Ui.Messages);
            });
        }

        [Fact]
        public void ImportsKeyFilesAndExportsAPublicKeyAndAKeyPair()
        {
            Ui.Run(() =>
            {
                gpgKLib other = Gpg.NewKeyring();
                string alice = Gpg.MakePair(other, "Alice", "pw1").KeyId;
                string bob = Gpg.MakePair(other, "Bob", "pw2").KeyId;
                // files keeps the first keyring's folder, since the Gpg.NewKeyring below moves
                // Gpg.Home to a new one.
                string files = Gpg.Home;
                // Alice's key keeps its sec/pub type, so its export holds the secret key too;
                // Bob's is set to pub first and exports as a public key only.
                other.exportKey(other.PGPKC[alice], Path.Combine(files, "alice.asc"));
                other.PGPKC[bob].Type = "pub";
                other.exportKey(other.PGPKC[bob], Path.Combine(files, "bob.asc"));
                Gpg.NewKeyring();
                GnuPGKKeyManager manager = Ui.ShowKeyManager();

                Ui.Files.Enqueue(Path.Combine(files, "bob.asc"));
                Ui.Click(manager, "btnImportKey");
                Assert.Equal("pub", ((PGPKey)Ui.Row(manager, bob).RowObject).Type);
                // Several files go in one string, each path in quotes and separated by a space;
                // bob.asc is imported a second time here, with no message expected.
                Ui.Files.Enqueue("\"" + Path.Combine(files, "alice.asc") + "\" \"" + Path.Combine(files, "bob.asc") + "\"");
                Ui.Click(manager, "importToolStripMenuItem");
                Assert.Equal("sec/pub", ((PGPKey)Ui.Row(manager, alice).RowObject).Type);

                // Exports go into the new keyring's folder.
                string exported = Path.Combine(Gpg.Home, "exported-bob.asc");
                Ui.Select(manager, bob);
                Ui.Files.Enqueue(exported);
                Ui.Click(manager, "btnExport");
                // Bob's key, public only, exports as a public key block; Alice's pair below
                // exports as a private key block.
                Assert.Contains("PUBLIC KEY BLOCK", File.ReadAllText(exported));
                exported = Path.Combine(Gpg.Home, "exported-alice.asc");
                Ui.Select(manager, alice);
                Ui.Files.Enqueue(exported);
                Ui.Click(manager, "exportToolStripMenuItem");
                Assert.Contains("PRIVATE KEY BLOCK", File.ReadAllText(exported));
                Assert.Empty(Ui.Messages);
            });
        }

        [Fact]
        public void ChangesTheTrustShownInTheList()
        {
            Ui.Run(() =>
            {
                PGPKey bob;
                Gpg.KeyringWithPublicKey("Bob", out bob);
                GnuPGKKeyManager manager = Ui.ShowKeyManager();
                // Column 5 of a row shows the trust, Unknown for a freshly imported key.
                Assert.Equal("Unknown", Ui.Row(manager, bob.KeyId).SubItems[5].Text);

                foreach (string trust in new[] { "Full", "Ultimate" })
                {
                    Ui.Select(manager, bob.KeyId);
                    Ui.Click(manager, "btnChangeTrust");
                    Assert.False(manager.lstKeys.Enabled);
                    frmChangeTrust form = Ui.Open<frmChangeTrust>();
                    // The entries carry a number, such as "Full 4", while the list column shows
                    // only the word.
                    form.cmbTrust.SelectedIndex = form.cmbTrust.Items.IndexOf(trust == "Full" ? "Full 4" : "Ultimate 5");
                    form.btnOk.PerformClick();
                    // The list is disabled while the trust form is open and enabled again once the
                    // trust is set.
                    Assert.True(manager.lstKeys.Enabled);
                    Assert.Equal(trust, Ui.Row(manager, bob.KeyId).SubItems[5].Text);
                }
            });
        }

        [Fact]
        public void ChangesThePassphraseOfAKeyPairOnly()
        {
            Ui.Run(() =>
            {
                PGPKey bob;
                gpgKLib lib = Gpg.KeyringWithPublicKey("Bob", out bob);
                PGPKey alice = Gpg.MakePair(lib, "Alice", "old");
                string message = lib.encryptText("text", new List<PGPKey> { alice }, true);
                GnuPGKKeyManager manager = Ui.ShowKeyManager();

                Ui.Select(manager, bob.KeyId);
                // The passphrase button is disabled for a public key and enabled for a pair.
                Assert.False(manager.btnChangePassphrase.Enabled);
                Ui.Select(manager, alice.KeyId);
                Assert.True(manager.btnChangePassphrase.Enabled);
                Ui.Click(manager, "editPassphrToolStripMenuItem");
                frmChangePassphrase form = Ui.Open<frmChangePassphrase>();
                form.txtOldPassphrase.Text = "old";
                form.txtNewPassphrase.Text = "new";
                // A confirmation that differs from the new passphrase is refused with a message,
                // and the form stays open to be corrected.
                form.txtConfirmPassphrase.Text = "other";
                form.btnOk.PerformClick();
                Ui.Pump(() => Ui.Messages.Count == 1);
                form.txtConfirmPassphrase.Text = "new";
                form.btnOk.PerformClick();

                Assert.True(manager.lstKeys.Enabled);
                Assert.Equal(new[] { "The new passphrase and its confirmation differ!" }, Ui.Messages);
                // The message made before the change now opens only with the new passphrase.
                Assert.Throws<Exception>(() => lib.decryptText(message, "old"));
                Assert.Equal("text", lib.decryptText(message, "new").Trim());
            });
        }

        [Fact]
        public void RefreshesTheListAndShowsTheSelectedKeysDetails()
        {
            Ui.Run(() =>
            {
                gpgKLib lib = Gpg.NewKeyring();
                GnuPGKKeyManager manager = Ui.ShowKeyManager();
                // Alice's key is made after the manager has listed the empty keyring, so it
                // appears only after Refresh.
                PGPKey alice = Gpg.MakePair(lib, "Alice", "pw1");
                Assert.Empty(manager.lstKeys.Items);
                Ui.Click(manager, "btnRefresh");
                Ui.Select(manager, alice.KeyId);

                Ui.Click(manager, "detailsToolStripMenuItem");
                frmKeyDetails details = Ui.Open<frmKeyDetails>();
                // Collects the text of each top-level control of the details form; the user id,
                // fingerprint and key type must be among them.
                var texts = details.Controls.Cast<Control>().Select(control => control.Text).ToList();
                Assert.Contains(alice.UserId, texts);
                Assert.Contains(alice.Fingerprint, texts);
                Assert.Contains("sec/pub", texts);
            });
        }

        [Fact]
        public void ClosingOnlyHidesTheWindowAndTheTrayMenuShowsItAgain()
        {
            Ui.Run(() =>
            {
                Gpg.NewKeyring();
                GnuPGKKeyManager manager = Ui.ShowKeyManager();
                // Closing is expected to hide the manager without disposing it, so the tray entry
                // can show the same window again.
                manager.Close();
                Assert.False(manager.Visible);
                Assert.False(manager.IsDisposed);
                Ui.Click(manager, "keyManagerToolStripMenuItem");
                Assert.True(manager.Visible);
            });
        }
    }
}
