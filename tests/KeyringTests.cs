/*
 * Checks how gpgKLib lists a keyring as PGPKey records and how it moves keys in and out of it.
 * Keyrings come from the Gpg helper, and PGPKC is indexed by position and, in places, by key id.
 * The export test writes two armoured files from one pair and imports each into its own new
 * keyring. One test writes the machine registry so that the parameterless constructor finds a home
 * directory, and it deletes that key again in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using Brirorio;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class KeyringTests
    {
        [Fact]
        public void ListsAKeyPairWithItsSubkey()
        {
            gpgKLib lib = Gpg.NewKeyring();
            Assert.Empty(lib.PGPKC);
            Gpg.MakePair(lib, "Alice", "pw1");

            // A new gpgKLib on the same home and executable lists what MakePair stored.
            PGPKey key = new gpgKLib(Gpg.Home, Gpg.Exe).PGPKC[0];
            Assert.Equal("Alice <alice@example.org>", key.UserId);
            Assert.Equal("sec/pub", key.Type);
            Assert.True(key.HasSecret);
            Assert.Equal("1024", key.Size);
            Assert.Equal("RSA", key.Cipher);
            Assert.Equal("Ultimate", key.Trust);
            Assert.Contains("s", key.Capability);
            // A 40-character fingerprint, as an OpenPGP v4 key has, ends with the key id.
            Assert.Equal(40, key.Fingerprint.Length);
            Assert.EndsWith(key.KeyId, key.Fingerprint);
            PGPKey sub = Assert.Single(key.SubKeys.Cast<PGPKey>());
            Assert.Equal("ssb/sub", sub.Type);
            Assert.True(sub.HasSecret);
            Assert.Contains("e", sub.Capability);
            // A subkey carries its parent's user id.
            Assert.Equal(key.UserId, sub.UserId);
            Assert.Equal(0, sub.KeyIndex);

            // A user id holding "sec" stays one record of the secret key listing.
            Gpg.MakePair(lib, "Secretary", "pw2");
            Assert.Equal("sec/pub", lib.PGPKC[1].Type);
        }

        [Fact]
        public void ExportsAndImportsAPublicKeyAndAKeyPair()
        {
            gpgKLib alice = Gpg.NewKeyring();
            PGPKey pair = Gpg.MakePair(alice, "Alice", "pw1");
            string secretFile = Path.Combine(Gpg.Home, "pair.asc");
            string publicFile = Path.Combine(Gpg.Home, "public.asc");
            alice.exportKey(pair, secretFile);
            // With Type set to pub, exportKey writes the public block instead of the private one,
            // as the two asserts below check.
            pair.Type = "pub";
            alice.exportKey(pair, publicFile);
            Assert.Contains("PRIVATE KEY BLOCK", File.ReadAllText(secretFile));
            Assert.Contains("PUBLIC KEY BLOCK", File.ReadAllText(publicFile));

            gpgKLib bob = Gpg.NewKeyring();
            // Bob's keyring gets the public key only, so neither the key nor its subkey has a
            // secret part.
            bob.importKey(publicFile);
            PGPKey key = Assert.Single(bob.PGPKC.Cast<PGPKey>());
            Assert.Equal(pair.KeyId, key.KeyId);
            Assert.Equal("pub", key.Type);
            Assert.False(key.HasSecret);
            Assert.Equal("sub", key.SubKeys[0].Type);

            gpgKLib carol = Gpg.NewKeyring();
            carol.importKey(secretFile);
            Assert.Equal("sec/pub", carol.PGPKC[pair.KeyId].Type);
        }

        [Fact]
        public void OpensTheKeyringOfTheRegisteredInstallDirectory()
        {
            string dir = Gpg.NewHome();
            Gpg.MakePair(new gpgKLib(dir, Gpg.Exe), "Alice", "pw1");
            // The parameterless constructor finds its home through this key's Install Directory
            // value.
            RegistryKey rk = Registry.LocalMachine.CreateSubKey("SOFTWARE\\GNU\\GnuPG");
            try
            {
                rk.SetValue("Install Directory", dir);
                Assert.Equal("Alice <alice@example.org>", new gpgKLib().PGPKC[0].UserId);
                rk.DeleteValue("Install Directory");
                // With the value gone, no home is found and the constructor throws.
                Exception error = Assert.Throws<Exception>(() => new gpgKLib());
                Assert.StartsWith("Could Not Find GPG Home Path!", error.Message);
            }
            finally
            {
                // false stops DeleteSubKey from throwing when the key is already gone.
                Registry.LocalMachine.DeleteSubKey("SOFTWARE\\GNU\\GnuPG", false);
            }
        }

        [Fact]
        public void ChangesTrust()
        {
            PGPKey alice;
            gpgKLib bob = Gpg.KeyringWithPublicKey("Alice", out alice);
            // PGPKC[0] is read again after each change to see the new trust.
            bob.changeTrust(bob.PGPKC[0], KeyTrusts.Marginal_3);
            Assert.Equal("Marginal", bob.PGPKC[0].Trust);
            bob.changeTrust(bob.PGPKC[0], KeyTrusts.Ultimate_5);
            Assert.Equal("Ultimate", bob.PGPKC[0].Trust);
        }
    }
}
