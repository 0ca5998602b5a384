using System;
using System.Diagnostics;
using System.IO;
using Brirorio;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Gives each test its own keyring: a fresh GPG folder, as the program keeps beside itself.
    /// </summary>
    static class Gpg
    {
        public const string Exe = "/usr/bin/gpg1";
        public static string Home;

        public static string NewHome()
        {
            // The folder above it takes the program where a test starts it; its name holds "-i",
            // as a switch does.
            string home = Path.Combine(Path.GetTempPath(), "gpgk-" + Guid.NewGuid().ToString("N") + "-install", "GPG");
            Directory.CreateDirectory(home);
            // The folder holds gpg too, as the program's GPG folder holds gpg.exe.
            File.Copy(Exe, Path.Combine(home, "gpg.exe"));
            Home = home;
            // The program's classes find their GPG folder there too.
            GnuPGK.globalVar.GpgHome = "\"" + home + "\"";
            return home;
        }

        public static gpgKLib NewKeyring()
        {
            return new gpgKLib(NewHome(), Exe);
        }

        /// <summary>Makes an RSA and RSA pair of 1024 bits and returns its primary key.</summary>
        public static PGPKey MakePair(gpgKLib lib, string name, string passphrase)
        {
            lib.genNewGPGKey(name.ToLower() + "@example.org", name, passphrase, KeyGenTypes.RSAandRSA, KeyGenLengths.Size_1024);
            foreach (PGPKey key in lib.PGPKC)
            {
                if (key.UserId.StartsWith(name + " ")) return key;
            }
            throw new Exception("no key for " + name);
        }

        /// <summary>What gpg1 itself prints on its status descriptor for those arguments.</summary>
        public static string Status(string args)
        {
            ProcessStartInfo start = new ProcessStartInfo(Exe, "--batch --homedir \"" + Home + "\" --status-fd 1 " + args);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            using (Process gpg = Process.Start(start))
            {
                gpg.BeginErrorReadLine();
                string output = gpg.StandardOutput.ReadToEnd();
                gpg.WaitForExit();
                return output;
            }
        }

        /// <summary>Makes a pair in a keyring of its own and exports its public key to a file there.</summary>
        public static string PublicKeyFile(string name, out PGPKey key)
        {
            gpgKLib lib = NewKeyring();
            key = MakePair(lib, name, "pw");
            key.Type = "pub";
            string file = Path.Combine(Home, name.ToLower() + ".asc");
            lib.exportKey(key, file);
            return file;
        }

        /// <summary>A new keyring holding only the public key of a pair made elsewhere.</summary>
        public static gpgKLib KeyringWithPublicKey(string name, out PGPKey key)
        {
            string file = PublicKeyFile(name, out key);
            gpgKLib lib = NewKeyring();
            lib.importKey(file);
            return lib;
        }
    }
}
