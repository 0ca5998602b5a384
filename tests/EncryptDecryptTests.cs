/*
 * Drives the encrypt and decrypt windows through the key manager's menus with the Ui helper. Paths
 * for file dialogs are queued in Ui.Files and answers for questions in Ui.Answers before a click,
 * and the texts of the messages shown are checked in Ui.Messages. Each test builds a keyring with
 * AliceAndBob, opens the key manager and clicks a menu entry by name. It then fills the form that
 * opens and checks the resulting files, the clipboard or gpg's own status lines.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Brirorio;
using GnuPGK;
using Xunit;

namespace Tests
{
    public class EncryptDecryptTests
    {
        /// <summary>A keyring with Alice's pair (passphrase "pw1") and Bob's public key, and a plain file.</summary>
        private static string AliceAndBob(out PGPKey alice, out PGPKey bob)
        {
            // Bob's pair is made in a keyring of its own, so this keyring, the one left in
            // Gpg.Home, holds only his public key beside Alice's pair.
            gpgKLib lib = Gpg.KeyringWithPublicKey("Bob", out bob);
            alice = Gpg.MakePair(lib, "Alice", "pw1");
            string plain = Path.Combine(Gpg.Home, "report.txt");
            File.WriteAllText(plain, "quarterly numbers");
            return plain;
        }

        /// <summary>
        /// Checks exactly the items whose Tag's KeyId is among the recipients and unchecks every
        /// other item.
        /// </summary>
        private static void Check(frmEncrypt form, params PGPKey[] recipients)
        {
            foreach (ListViewItem item in form.lstKeys.Items)
            {
                item.Checked = recipients.Any(key => key.KeyId == ((PGPKey)item.Tag).KeyId);
            }
        }

        private static void Sign(frmEncrypt form, PGPKey key, string passphrase)
        {
            Ui.Find<CheckBox>(form, "chkSign").Checked = true;
            ComboBox signers = Ui.Find<ComboBox>(form, "cmbSigningKeys");
            // Picks the signing entry whose text ends with the key id; First throws if none does,
            // failing the test.
            signers.SelectedItem = signers.Items.Cast<string>().First(item => item.EndsWith(key.KeyId));
            Ui.Find<TextBox>(form, "txtPassphrase").Text = passphrase;
        }

        private static void Ok(Form form, string button)
        {
            Ui.Find<Button>(form, button).PerformClick();
            // Used only where the click should close the form: the condition handed to Ui.Pump is
            // the form's disposal.
            Ui.Pump(() => form.IsDisposed);
        }

        [Fact]
        public void EncryptsAFileToTheCheckedRecipientsArmoredAndSigned()
        {
            Ui.Run(() =>
            {
                PGPKey alice, bob;
                string plain = AliceAndBob(out alice, out bob);
                GnuPGKKeyManager manager = Ui.ShowKeyManager();
                // The wrong passphrase goes through one menu entry and the right one through the
                // other, so both entries are exercised on the same file.
                foreach (string passphrase in new[] { "wrong", "pw1" })
                {
                    Ui.Files.Enqueue(plain);
                    Ui.Click(manager, passphrase == "wrong" ? "encryptFileToolStripMenuItem1" : "encryptFileToolStripMenuItem");
                    frmEncrypt form = Ui.Open<frmEncrypt>();
                    Assert.Equal(new[] { bob.KeyId, alice.KeyId }, form.lstKeys.Items.Cast<ListViewItem>().Select(item => ((PGPKey)item.Tag).KeyId));
                    Check(form, bob, alice);
                    // Text output makes the result an armored .asc file, and no .pgp file is
                    // written, as the assertions below check.
                    form.chkTextOutput.Checked = true;
                    Sign(form, alice, passphrase);
                    Ok(form, "btnOk");
                }

                // Only the wrong round shows a message; the right one adds none.
                Assert.Equal(new[] { "Bad Passphrase! Please Try Again." }, Ui.Messages);
                Assert.False(File.Exists(plain + ".pgp"));
                Assert.StartsWith("-----BEGIN PGP MESSAGE-----", File.ReadAllText(plain + ".asc"));
                // gpg decrypts the .asc itself with Alice's pw1, since she is a recipient; GOODSIG
                // shows her signature and ENC_TO names Bob's first subkey, the key the message was
                // encrypted to for him.
                string status = Gpg.Status("--passphrase pw1 --output - --decrypt \"" + plain + ".asc\"");
                Assert.Matches("GOODSIG [0-9A-F]+ Alice <alice@example.org>", status);
                Assert.Contains("ENC_TO " + bob.SubKeys[0].KeyId, status);
            });
        }

        [Fact]
        public void AsksBeforeOverwritingAnEncryptedFile()
        {
            Ui.Run(() =>
            {
                PGPKey alice, bob;
                string plain = AliceAndBob(out alice, out bob);
                File.WriteAllText(plain + ".pgp", "old");
                string other = Path.Combine(Gpg.Home, "other.pgp");
                GnuPGKKeyManager manager = Ui.ShowKeyManager();
                // Both rounds find report.txt.pgp already present: answering No leads to the
                // second queued path, other.pgp, being used as output, and answering Yes replaces
                // report.txt.pgp.
                foreach (DialogResult answer in new[] { DialogResult.No, DialogResult.Yes })
                {
                    Ui.Answers.Enqueue(answer);
                    Ui.Files.Enqueue(plain);
                    Ui.Files.Enqueue(other);
                    Ui.Click(manager, "encryptFileToolStripMenuItem1");
                    frmEncrypt form = Ui.Open<frmEncrypt>();
                    Check(form, alice);
                    Ok(form, "btnOk");
                    // In the Yes round the second queued path is never taken, so clearing keeps it
                    // from reaching the next round.
                    Ui.Files.Clear();
                }

                Assert.Equal(2, Ui.Messages.Count(message => message == "File " + plain + ".pgp exists do you want to overwrite it?"));
                Assert.Contains("ENC_TO", Gpg.Status("--list-packets \"" + other + "\""));
                Assert.Contains("ENC_TO", Gpg.Status("--list-packets \"" + plain + ".pgp\""));
            });
        }

        [Fact]
        public void DecryptsAFileWithThePassphraseOfTheKeyItWasEncryptedTo()
        {
            Ui.Run(() =>
            {
                PGPKey alice, bob;
                string plain = AliceAndBob(out alice, out bob);
                // AliceAndBob does not return its library, so a second gpgKLib on the same folder
                // encrypts the file to Alice.
                gpgKLib lib = new gpgKLib(Gpg.Home, Gpg.Exe);
                lib.encryptFile(plain, new[] { alice }.ToList(), false);
                File.WriteAllText(plain, "changed");
                // The new passphrase holds '|', so the last round succeeds only if the decrypt
                // form passes it through whole.
                lib.changePassphrase(alice, "pw1", "p|w1");
                GnuPGKKeyManager manager = Ui.ShowKeyManager();
                // The empty round uses the other menu entry; the form refuses it and stays open,
                // so it is closed by hand. Each later round answers Yes to overwriting report.txt,
                // which still holds "changed".
                foreach (string passphrase in new[] { "", "wrong", "p|w1" })
                {
                    Ui.Answers.Enqueue(DialogResult.Yes);
                    Ui.Files.Enqueue(plain + ".pgp");
                    Ui.Click(manager, passphrase == "" ? "decryptFileToolStripMenuItem1" : "decryptFileToolStripMenuItem");
                    frmDecrypt form = Ui.Open<frmDecrypt>();
                    Assert.Equal("Alice <alice@example.org>", Ui.Find<TextBox>(form, "txtKeyForDecryption").Text);
                    // The output path offered is the input path without its .pgp extension.
                    Assert.Equal(plain, form.txtOutputFile.Text);
                    form.txtPassphrase.Text = passphrase;
                    if (passphrase == "")
                    {
                        form.btnDecrypt.PerformClick();
                        Ui.Pump(() => Ui.Messages.Count == 1);
                        Assert.False(form.IsDisposed);
                        form.Close();
                        continue;
                    }
                    Ok(form, "btnDecrypt");
                }

                // The wrong round still asks about overwriting before gpg rejects the passphrase,
                // so that question appears twice.
                Assert.Equal(new[] { "Please Fill out all fields!", "File Exists! Do you want to overwrite?", "Bad Passphrase! Please Try Again.",
                    "File Exists! Do you want to overwrite?" }, Ui.Messages);
                Assert.Equal("quarterly numbers", File.ReadAllText(plain));
            });
        }

        [Fact]
        public void SaysSoForAFileWithoutItsSecretKey()
        {
            Ui.Run(() =>
            {
                PGPKey alice, bob;
                string plain = AliceAndBob(out alice, out bob);
                // Encrypted to Bob alone, whose secret key this keyring lacks.
                new gpgKLib(Gpg.Home, Gpg.Exe).encryptFile(plain, plain + ".pgp", new[] { bob }.ToList(), false, true, false, null, "");
                GnuPGKKeyManager manager = Ui.ShowKeyManager();
                Ui.Files.Enqueue(plain + ".pgp");
                Ui.Click(manager, "decryptFileToolStripMenuItem1");
                // Waits until no decrypt form is open; only the missing-key message is expected.
                Ui.Pump(() => Ui.Open<frmDecrypt>() == null);
                Assert.Equal(new[] { "No Secret Key available for decryption!" }, Ui.Messages);
            });
        }

        [Fact]
        public void EncryptsAndDecryptsTheClipboard()
        {
            Ui.Run(() =>
            {
                PGPKey alice, bob;
                AliceAndBob(out alice, out bob);
                GnuPGKKeyManager manager = Ui.ShowKeyManager();
                Clipboard.SetText("meet at noon");
                Ui.Click(manager, "encryptClipboardToolStripMenuItem1");
                frmEncrypt encrypt = Ui.Open<frmEncrypt>();
                // The text-output choice is expected to be disabled here, as the result goes back
                // to the clipboard as armored text.
                Assert.False(encrypt.chkTextOutput.Enabled);
                Check(encrypt, alice);
                Ok(encrypt, "btnOk");
                string message = Clipboard.GetText();
                Assert.StartsWith("-----BEGIN PGP MESSAGE-----", message);

                Ui.Click(manager, "decryptClipboardToolStripMenuItem");
                frmDecrypt decrypt = Ui.Open<frmDecrypt>();
                decrypt.txtPassphrase.Text = "pw1";
                Ok(decrypt, "btnDecrypt");
                // Trim drops any line ending that gpg's output carries after the text.
                Assert.Equal("meet at noon", Clipboard.GetText().Trim());

                // Cancelled, it leaves the clipboard as it was.
                Clipboard.SetText(message);
                // The other decrypt entry opens the same form; cancelling must leave the clipboard
                // as it was.
                Ui.Click(manager, "decryptClipboardToolStripMenuItem1");
                Ok(Ui.Open<frmDecrypt>(), "btnCancel");
                Assert.Equal(message, Clipboard.GetText());

                // With the clipboard emptied, the entry is expected to report that as its only
                // message.
                Clipboard.Clear();
                Ui.Click(manager, "decryptClipboardToolStripMenuItem1");
                Assert.Equal(new[] { "Clipboard does not contain text!" }, Ui.Messages);
            });
        }

        [Fact]
        public void EncryptsAndDecryptsPlainTextInPlace()
        {
            Ui.Run(() =>
            {
                PGPKey alice, bob;
                AliceAndBob(out alice, out bob);
                GnuPGKKeyManager manager = Ui.ShowKeyManager();
                Ui.Click(manager, "encryptDecryptPlainTextToolStripMenuItem");
                frmEncryptDecryptText form = Ui.Open<frmEncryptDecryptText>();
                form.txtText.Text = "meet at noon";
                // Encrypt opens the recipient form over the text form, and the armored result
                // replaces the text in place.
                form.btnEncrypt.PerformClick();
                frmEncrypt encrypt = Ui.Open<frmEncrypt>();
                Check(encrypt, alice);
                Ok(encrypt, "btnOk");
                Assert.StartsWith("-----BEGIN PGP MESSAGE-----", form.txtText.Text);

                form.btnDecrypt.PerformClick();
                frmDecrypt decrypt = Ui.Open<frmDecrypt>();
                decrypt.txtPassphrase.Text = "pw1";
                Ok(decrypt, "btnDecrypt");
                Assert.Equal("meet at noon", form.txtText.Text.Trim());
            });
        }

        [Fact]
        public void OffersEveryKeyOfAKeyringWhoseFirstKeyIsAPublicKeyWithoutSubkey()
        {
            Ui.Run(() =>
            {
                // KeyGenTypes.RSA makes a primary key with no subkey.
                gpgKLib lib = Gpg.NewKeyring();
                lib.genNewGPGKey("carol@example.org", "Carol", "pw", KeyGenTypes.RSA, KeyGenLengths.Size_1024);
                PGPKey carol = lib.PGPKC[0];
                // Type "pub" makes exportKey write only the public key, so the new keyring below
                // holds Carol's public key alone.
                carol.Type = "pub";
                string carolFile = Path.Combine(Gpg.Home, "carol.asc");
                lib.exportKey(carol, carolFile);
                lib = Gpg.NewKeyring();
                lib.importKey(carolFile);
                // frmEncrypt is opened directly rather than from a menu, so the file to encrypt is
                // set by hand, wrapped in quotes.
                globalVar.CurrentWorkingFile = "\"" + Path.Combine(Gpg.Home, "report.txt") + "\"";

                // Carol's public key alone gives no key to sign with.
                frmEncrypt unsigned = new frmEncrypt();
                unsigned.blnCloseOnFin = false;
                unsigned.Show();
                // The only item is Carol's key, and signing is asked for while the keyring holds
                // no secret key.
                unsigned.lstKeys.Items[0].Checked = true;
                Ui.Find<CheckBox>(unsigned, "chkSign").Checked = true;
                Ui.Find<Button>(unsigned, "btnOk").PerformClick();
                Assert.Equal(new[] { "No key to sign with!" }, Ui.Messages);
                // The refusal keeps the form open.
                Assert.False(unsigned.IsDisposed);

                PGPKey alice = Gpg.MakePair(lib, "Alice", "pw1");
                frmEncrypt form = new frmEncrypt();
                form.blnCloseOnFin = false;
                form.Show();
                // Carol's and Alice's keys are both listed, and Alice's is now offered for
                // signing.
                Assert.Equal(2, form.lstKeys.Items.Count);
                Assert.Contains(Ui.Find<ComboBox>(form, "cmbSigningKeys").Items.Cast<string>(), item => item.EndsWith(alice.KeyId));
            });
        }
    }
}
