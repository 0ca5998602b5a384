/*
 * Drives gpgKLib directly against a gpg1 keyring made fresh for each test. Each test gets its
 * keyring and key pairs from the Gpg helper and writes its files under Gpg.Home. The tests then
 * check round trips of file and text encryption, the exception messages for existing outputs, bad
 * passphrases and missing secret keys, and passphrase changes. Gpg.NewKeyring replaces the static
 * Gpg.Home, so paths must be built after the keyring is made. The assembly-wide CollectionBehavior
 * keeps the tests from running at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brirorio;
using Xunit;

namespace Tests
{
    public class CryptoTests
    {
        [Fact]
        public void EncryptsASignedFileAndDecryptsItBack()
        {
            gpgKLib lib = Gpg.NewKeyring();
            PGPKey alice = Gpg.MakePair(lib, "Alice", "pw1");
            string plain = Path.Combine(Gpg.Home, "report.txt");
            File.WriteAllText(plain, "quarterly numbers");
            var to = new List<PGPKey> { alice };

            // The overload without an output path writes to the input path plus ".pgp", as the
            // next line reads back; alice is both recipient and signer, unlocked with pw1.
            lib.encryptFile(plain, to, false, alice, "pw1");
            Assert.Equal("Alice <alice@example.org>", lib.findKeyFileEncryptedWith(plain + ".pgp"));
            // gpg is not left waiting for a passphrase.
            Assert.Throws<InvalidOperationException>(() => lib.PRCGPG.HasExited);
            File.Delete(plain);
            // Deleting the plain file first lets decryptFile recreate it at the .pgp path minus
            // its extension without meeting an existing output.
            lib.decryptFile(plain + ".pgp", "pw1", false);
            Assert.Equal("quarterly numbers", File.ReadAllText(plain));

            string armored = plain + ".asc";
            lib.encryptFile(plain, armored, to, false, true, true, null, "");
            Assert.StartsWith("-----BEGIN PGP MESSAGE-----", File.ReadAllText(armored));
            File.WriteAllText(plain, "changed");
            // With the last argument false, an existing output raises "Output File already
            // exists!"; the next call passes true and replaces the changed file with the decrypted
            // text.
            Assert.Equal("Output File already exists!", Assert.Throws<Exception>(() => lib.decryptFile(armored, plain, "pw1", false)).Message);
            lib.decryptFile(armored, plain, "pw1", true);
            Assert.Equal("quarterly numbers", File.ReadAllText(plain));

            // A file cut short fails with gpg's error, and the caller gets it.
            byte[] data = new byte[100000];
            // Seed 1 makes the 100000 bytes the same on every run, and random bytes leave gpg
            // little to compress, so the ciphertext stays about as large.
            new Random(1).NextBytes(data);
            File.WriteAllBytes(plain, data);
            lib.encryptFile(plain, plain + ".gpg", to, false);
            byte[] encrypted = File.ReadAllBytes(plain + ".gpg");
            // Keeps the first half by integer division: a ciphertext of 101 bytes keeps 50, which
            // gpg cannot read to its end.
            File.WriteAllBytes(plain + ".gpg", encrypted.Take(encrypted.Length / 2).ToArray());
            Exception error = Assert.Throws<Exception>(() => lib.decryptFile(plain + ".gpg", plain + ".out", "pw1", false));
            Assert.Contains("read error", error.Message);
        }

        [Fact]
        public void OverwritesAnEncryptedFileOnlyWhenAskedTo()
        {
            gpgKLib lib = Gpg.NewKeyring();
            PGPKey alice = Gpg.MakePair(lib, "Alice", "pw1");
            string plain = Path.Combine(Gpg.Home, "notes.txt");
            File.WriteAllText(plain, "first");
            string output = plain + ".pgp";
            File.WriteAllText(output, "old");
            var to = new List<PGPKey> { alice };

            // notes.txt.pgp already holds "old", so with overwrite false the call raises instead
            // of replacing it; the next call passes true and signs as alice.
            Assert.Equal("Output File already exists!", Assert.Throws<Exception>(() => lib.encryptFile(plain, to, false)).Message);
            lib.encryptFile(plain, output, to, true, alice, "pw1");
            File.Delete(plain);
            lib.decryptFile(output, "pw1", false);
            Assert.Equal("first", File.ReadAllText(plain));
        }

        [Fact]
        public void ReportsABadPassphrase()
        {
            gpgKLib lib = Gpg.NewKeyring();
            PGPKey alice = Gpg.MakePair(lib, "Alice", "pw1");
            string plain = Path.Combine(Gpg.Home, "a.txt");
            File.WriteAllText(plain, "text");
            var to = new List<PGPKey> { alice };

            Exception error = Assert.Throws<Exception>(() => lib.encryptFile(plain, to, false, alice, "wrong"));
            Assert.Equal("Bad Passphrase! Please Try Again.", error.Message);
            // Unsigned, this needs no passphrase; true lets it replace any .pgp left by the failed
            // call above.
            lib.encryptFile(plain, to, true);
            error = Assert.Throws<Exception>(() => lib.decryptFile(plain + ".pgp", plain + ".out", "wrong", false));
            Assert.Equal("Bad Passphrase! Please Try Again.", error.Message);
            string message = lib.encryptText("text", to, true);
            error = Assert.Throws<Exception>(() => lib.decryptText(message, "wrong"));
            Assert.Equal("Bad Passphrase! Please Try Again.", error.Message);
        }

        [Fact]
        public void EncryptsATextAndDecryptsItBack()
        {
            gpgKLib lib = Gpg.NewKeyring();
            PGPKey alice = Gpg.MakePair(lib, "Alice", "pw1");
            PGPKey bob = Gpg.MakePair(lib, "Bob", "pw2");

            string message = lib.encryptText("meet at noon", new List<PGPKey> { bob }, true, alice, "pw1");
            Assert.StartsWith("-----BEGIN PGP MESSAGE-----", message);
            Assert.EndsWith("-----END PGP MESSAGE-----", message);
            Assert.Equal("Bob <bob@example.org>", lib.findKeyTextEncryptedWith(message));
            Assert.Throws<InvalidOperationException>(() => lib.PRCGPG.HasExited);
            Assert.Equal("meet at noon", lib.decryptText(message, "pw2").Trim());

            // A text larger than the pipes to and from gpg goes through whole.
            byte[] data = new byte[300000];
            new Random(1).NextBytes(data);
            // 300000 bytes become 400000 Base64 characters (300000 / 3 × 4), and the assertion
            // passes only if the whole armored output comes back, down to its closing line.
            Assert.EndsWith("-----END PGP MESSAGE-----", lib.encryptText(Convert.ToBase64String(data), new List<PGPKey> { bob }, true));
        }

        [Fact]
        public void FindsNoKeyWithoutTheSecretKey()
        {
            gpgKLib alice = Gpg.NewKeyring();
            PGPKey key = Gpg.MakePair(alice, "Alice", "pw1");
            string plain = Path.Combine(Gpg.Home, "a.txt");
            File.WriteAllText(plain, "text");
            alice.encryptFile(plain, new List<PGPKey> { key }, false);
            string message = alice.encryptText("text", new List<PGPKey> { key }, true);
            File.Delete(plain);

            // This second keyring replaces Gpg.Home, but plain still points into Alice's folder,
            // so Bob's keyring meets her files without her secret key, and both lookups give null.
            gpgKLib bob = Gpg.NewKeyring();
            Assert.Null(bob.findKeyFileEncryptedWith(plain + ".pgp"));
            Assert.Null(bob.findKeyTextEncryptedWith(message));
            Exception error = Assert.Throws<Exception>(() => bob.decryptFile(plain + ".pgp", "pw1", false));
            Assert.Equal("No Secret Key available for decryption!", error.Message);
        }

        [Fact]
        public void ChangesThePassphrase()
        {
            gpgKLib lib = Gpg.NewKeyring();
            PGPKey alice = Gpg.MakePair(lib, "Alice", "old");
            string message = lib.encryptText("text", new List<PGPKey> { alice }, true);

            lib.changePassphrase(alice, "old", "new");
            Assert.Throws<Exception>(() => lib.decryptText(message, "old"));
            Assert.Equal("text", lib.decryptText(message, "new").Trim());
            // Once changed, the old passphrase no longer unlocks the key, so changePassphrase
            // raises when given it.
            Assert.Throws<Exception>(() => lib.changePassphrase(alice, "old", "other"));
        }
    }
}
