/*
 * Runs the built program as its own process with command-line switches and drives its windows
 * through xdotool. Ui.Start copies the test output folder next to Gpg.Home and launches GnuPGK.exe
 * under mono. Ui.Window polls for a visible window by title and gives its id, and Ui.Xdotool sends
 * keys and clicks to that id. Results are checked from outside the program: the keyring, the
 * encrypted file's packets, the decrypted text, or the process ending.
 */
using System.Diagnostics;
using System.Threading;
using Brirorio;
using Xunit;

namespace Tests
{
    /// <summary>The program itself, started with its command line on a display of its own.</summary>
    public class ProgramTests
    {
        [Fact]
        public void ImportsAKeyFileGivenOnTheCommandLineThenOpensTheKeyManager()
        {
            PGPKey bob;
            string file = Gpg.PublicKeyFile("Bob", out bob);
            gpgKLib lib = Gpg.NewKeyring();
            using (Process program = Ui.Start("-i", file))
            {
                try
                {
                    // The message shows once the import is done, so the keyring is read only after
                    // it appears.
                    string message = Ui.Window("GnuPGk Import");
                    lib.loadKeys();
                    Assert.Equal(bob.KeyId, lib.PGPKC[0].KeyId);
                    Ui.Xdotool("key --window " + message + " Return");
                    Ui.Window("GnuPGK Key Manager");
                }
                finally
                {
                    program.Kill();
                }
            }
        }

        [Fact]
        public void EncryptsTheFileGivenWithDashEThenEnds()
        {
            PGPKey alice = Gpg.MakePair(Gpg.NewKeyring(), "Alice", "pw1");
            string plain = System.IO.Path.Combine(Gpg.Home, "report.txt");
            System.IO.File.WriteAllText(plain, "quarterly numbers");
            using (Process program = Ui.Start("-e", plain))
            {
                string encrypt = Ui.Window("Encrypt - " + plain);
                Thread.Sleep(1000);
                // With -e the program should end by itself after this, and WaitForExit allows it
                // 30 seconds.
                Ui.Xdotool("key --window " + encrypt + " space Return");
                Assert.True(program.WaitForExit(30000));
            }
            // The encrypted file is the input name plus .pgp, and its ENC_TO status line must name
            // Alice's first subkey.
            Assert.Contains("ENC_TO " + alice.SubKeys[0].KeyId, Gpg.Status("--list-packets \"" + plain + ".pgp\""));
        }

        [Fact]
        public void DecryptsTheFileGivenWithDashDThenEnds()
        {
            gpgKLib lib = Gpg.NewKeyring();
            PGPKey alice = Gpg.MakePair(lib, "Alice", "pw1");
            string plain = System.IO.Path.Combine(Gpg.Home, "report.txt");
            System.IO.File.WriteAllText(plain, "quarterly numbers");
            // The library encrypts the file for Alice, and the plain text is then deleted, so only
            // the program's decryption can bring it back.
            lib.encryptFile(plain, new System.Collections.Generic.List<PGPKey> { alice }, false);
            System.IO.File.Delete(plain);
            using (Process program = Ui.Start("-d", plain + ".pgp"))
            {
                string decrypt = Ui.Window("Decrypt File");
                Thread.Sleep(1000);
                Ui.Xdotool("mousemove --window " + decrypt + " 130 80 click 1");
                // pw1 is the passphrase Alice's pair was made with.
                Ui.Xdotool("type --window " + decrypt + " pw1");
                Ui.Xdotool("key --window " + decrypt + " Return");
                Assert.True(program.WaitForExit(30000));
            }
            Assert.Equal("quarterly numbers", System.IO.File.ReadAllText(plain));
        }

        [Fact]
        public void ShowsTheUsageForAnUnknownArgument()
        {
            Gpg.NewKeyring();
            // -x is no known switch, and the program keeps running, so it is killed once the usage
            // window has shown.
            using (Process program = Ui.Start("-x"))
            {
                try
                {
                    Ui.Window("GnuPGk Command Usage Options");
                }
                finally
                {
                    program.Kill();
                }
            }
        }

        [Fact]
        public void FileExitEndsTheProgram()
        {
            Gpg.NewKeyring();
            using (Process program = Ui.Start())
            {
                string manager = Ui.Window("GnuPGK Key Manager");
                Thread.Sleep(1000);
                // Both clicks go to fixed window coordinates, so a change in the menu layout moves
                // their targets.
                Ui.Xdotool("mousemove --window " + manager + " 25 12 click 1");
                Thread.Sleep(1000);
                Ui.Xdotool("mousemove --window " + manager + " 45 38 click 1");
                // The program is killed only if it stayed up, and this happens before the assert,
                // so a failure leaves no process behind.
                bool exited = program.WaitForExit(20000);
                if (!exited)
                {
                    program.Kill();
                }
                Assert.True(exited);
            }
        }
    }
}
