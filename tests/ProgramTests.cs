using System.Diagnostics;
using System.Threading;
using Brirorio;
using Xunit;

namespace Tests
{
    /// <summary>The program itself, started with its command line on a display of its own.</summary>
    public class ProgramTests
    {
        private static string Window(string title)
        {
            return Ui.Xdotool("search --sync --onlyvisible --name \"" + title + "\"").Split('\n')[0];
        }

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
                    string message = Window("GnuPGk Import");
                    lib.loadKeys();
                    Assert.Equal(bob.KeyId, lib.PGPKC[0].KeyId);
                    Ui.Xdotool("key --window " + message + " Return");
                    Window("GnuPGK Key Manager");
                }
                finally
                {
                    program.Kill();
                }
            }
        }

        [Fact]
        public void ShowsTheUsageForAnUnknownArgument()
        {
            Gpg.NewKeyring();
            using (Process program = Ui.Start("-x"))
            {
                try
                {
                    Window("GnuPGk Command Usage Options");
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
                string manager = Window("GnuPGK Key Manager");
                Thread.Sleep(1000);
                Ui.Xdotool("mousemove --window " + manager + " 25 12 click 1");
                Thread.Sleep(1000);
                Ui.Xdotool("mousemove --window " + manager + " 45 38 click 1");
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
