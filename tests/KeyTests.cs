/*
 * Checks how gpgKLib adds and deletes subkeys and whole keys on keyrings made by the Gpg helper.
 * Each test acts on keys and then reads PGPKC, calling loadKeys first where new subkeys must show
 * up. The asserts check the order and capability of subkeys and the exact messages of refused
 * requests.
 */
using System;
using System.Linq;
using Brirorio;
using Xunit;

namespace Tests
{
    public class KeyTests
    {
        [Fact]
        public void AddsEachSubkeyTypeAndDeletesOne()
        {
            gpgKLib lib = Gpg.NewKeyring();
            PGPKey pair = Gpg.MakePair(lib, "Alice", "pw1");
            lib.genNewSubKey(pair, SubKeyGenTypes.DSA_sign_only, KeyGenLengths.Size_1024, "pw1");
            lib.genNewSubKey(pair, SubKeyGenTypes.RSA_sign_only, KeyGenLengths.Size_1024, "pw1");
            lib.genNewSubKey(pair, SubKeyGenTypes.Elgamal_encrypt_only, KeyGenLengths.Size_1024, "pw1");
            lib.genNewSubKey(pair, SubKeyGenTypes.RSA_encrypt_only, KeyGenLengths.Size_1024, "pw1", "2030-01-01");
            // Reload so PGPKC holds the four new subkeys before they are checked.
            lib.loadKeys();
            PGPKeyCollection subs = lib.PGPKC[pair.KeyId].SubKeys;
            // The first entry is the subkey the pair already had, and the added ones follow in the
            // order they were made.
            Assert.Equal(new[] { "RSA", "DSA", "RSA", "ELG", "RSA" }, subs.Cast<PGPKey>().Select(k => k.Cipher));
            // Skip(1) passes over that existing subkey, leaving the two sign-only and two
            // encrypt-only ones.
            Assert.Equal(new[] { "s", "s", "e", "e" }, subs.Cast<PGPKey>().Skip(1).Select(k => k.Capability));
            Assert.Equal("2030-01-01", subs[4].ExpireDate);

            // subs keeps the listing from before the delete, so subs[1] is the DSA subkey and the
            // expected ids below are taken from it.
            lib.deleteSubKey(subs[1]);
            Assert.Equal(new[] { subs[0].KeyId, subs[2].KeyId, subs[3].KeyId, subs[4].KeyId },
                lib.PGPKC[pair.KeyId].SubKeys.Cast<PGPKey>().Select(k => k.KeyId));
        }

        [Fact]
        public void RefusesASubkeyWithABadPassphrase()
        {
            gpgKLib lib = Gpg.NewKeyring();
            PGPKey pair = Gpg.MakePair(lib, "Alice", "pw1");
            Exception error = Assert.Throws<Exception>(() => lib.genNewSubKey(pair, SubKeyGenTypes.DSA_sign_only, KeyGenLengths.Size_1024, "wrong"));
            Assert.StartsWith("Bad Passphrase", error.Message);
            lib.loadKeys();
            // Only the subkey the pair already had is listed, so the refused call added none.
            Assert.Single(lib.PGPKC[pair.KeyId].SubKeys.Cast<PGPKey>());

            // gpg ends without asking for the passphrase of a key with no secret part.
            PGPKey bob;
            lib = Gpg.KeyringWithPublicKey("Bob", out bob);
            error = Assert.Throws<Exception>(() => lib.genNewSubKey(lib.PGPKC[0], SubKeyGenTypes.DSA_sign_only, KeyGenLengths.Size_1024, "pw"));
            Assert.Equal("[gpgKLib]: gpg ended without [GNUPG:] GET_HIDDEN passphrase.enter", error.Message);
        }

        [Fact]
        public void DeletesAKeyPairOnlyWhenAskedTo()
        {
            gpgKLib lib = Gpg.NewKeyring();
            PGPKey alice = Gpg.MakePair(lib, "Alice", "pw1");
            PGPKey bob = Gpg.MakePair(lib, "Bob", "pw2");
            // Without the second argument, a key with a secret part is refused.
            Exception error = Assert.Throws<Exception>(() => lib.deleteKey(alice, false));
            Assert.Equal("Key has a secret key attached to it!", error.Message);

            // With true the whole pair goes, which leaves Bob's key as the only one.
            lib.deleteKey(alice, true);
            Assert.Equal(bob.KeyId, Assert.Single(lib.PGPKC.Cast<PGPKey>()).KeyId);
        }

        [Fact]
        public void DeletesAPublicKey()
        {
            PGPKey alice;
            gpgKLib bob = Gpg.KeyringWithPublicKey("Alice", out alice);

            // Bob holds only Alice's public key, so false is enough to remove it.
            bob.deleteKey(bob.PGPKC[0], false);
            Assert.Empty(bob.PGPKC);
        }
    }
}
