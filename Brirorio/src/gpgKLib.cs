using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Brirorio
{
    public enum KeyGenTypes
    {
        RSAandRSA = 0,
        DSAandELG = 1,
        DSA = 2,
        RSA = 3
    }
    public enum SubKeyGenTypes
    {
        DSA_sign_only = 3,
        RSA_sign_only = 4,
        Elgamal_encrypt_only = 5,
        RSA_encrypt_only = 6
    }
    public enum KeyTrusts
    {
        Undefined_1 = 1,
        No_Trust_2 = 2,
        Marginal_3 = 3,
        Full_4 = 4,
        Ultimate_5 = 5
    }
    public enum KeyGenLengths
    {
        Size_1024 = 1024,
        Size_2048 = 2048,
        Size_4096 = 4096
    }
    public class gpgKLib
    {
        private string gpgHomePath;
        private string gpgEXEPath;
        private PGPKeyCollection pgpKC;
        private Process prcGPG;
        private string gpgError;
        public PGPKeyCollection PGPKC
        {
            get { return pgpKC; }
        }
        public Process PRCGPG
        {
            get { return prcGPG; }
        }

        public string GPGHomePath
        {
            get { return gpgHomePath; }
            set { gpgHomePath = value; }
        }

        public string GPGEXEPath
        {
            get { return gpgEXEPath; }
            set { gpgEXEPath = value; }
        }


        public gpgKLib(string GPGHomePath)
        {
            // Set the GPG Home directory we will be working with
            gpgHomePath = "\"" + GPGHomePath.Replace("\"", "") + "\"";
            // Set the GPG Executable that will be used for our processes
            gpgEXEPath = "\"" + gpgHomePath.Replace("\"", "") + "\\gpg.exe\"";
            // Load the Public and Private Keys
            loadKeys();
        }

        public gpgKLib(string GPGHomePath, string GPGEXEPath)
        {
            // Set the GPG Home directory we will be working with
            gpgHomePath = "\"" + GPGHomePath.Replace("\"", "") + "\"";
            // Set the GPG Executable that will be used for our processes
            gpgEXEPath = "\"" + GPGEXEPath.Replace("\"", "") + "\"";
            // Load the Public and Private Keys
            loadKeys();
        }

        public gpgKLib()
        {
            // Any failure, such as a missing registry key or a failed loadKeys, is turned into the
            // same path error message.
            try
            {
                // Grab the Install Path From the Registry
                RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\GNU\\GnuPG");
                // Set the GPG Home directory we will be working with
                gpgHomePath = "\"" + rk.GetValue("Install Directory").ToString() + "\"";
                // Set the GPG Executable that will be used for our processes
                gpgEXEPath = "\"" + gpgHomePath.Replace("\"", "") + "\\gpg.exe\"";
                // Load the Public and Private Keys
                loadKeys();
            }
            catch
            {
                throw new Exception("Could Not Find GPG Home Path! Please make sure you specified the path correctly!");
            }
        }
        /// <summary>
        /// This Class sets up the ProcessStartInfor Object
        /// </summary>
        /// <returns>Initially sets the ProcessStartInfor Object</returns>
        private void initGPG_Process(string strCmd)
        {
            // Setting Up the process start info object; the path goes without its quotes, and
            // --no-tty keeps gpg's questions on the command fd when there is no terminal. The
            // keyring is the home directory's; its backslashes become the platform's separators,
            // as Mono does for the file name alone.
            ProcessStartInfo gpgPSI = new ProcessStartInfo(gpgEXEPath.Replace("\"", ""), "--no-tty --homedir \"" +
                gpgHomePath.Replace("\"", "").Replace('\\', Path.DirectorySeparatorChar) + "\" " + strCmd);
            gpgPSI.UseShellExecute = false;
            gpgPSI.CreateNoWindow = true;
            gpgPSI.RedirectStandardInput = true;
            gpgPSI.RedirectStandardOutput = true;
            gpgPSI.RedirectStandardError = true;
            // Instantiate the Process
            prcGPG = new Process();
            // Error lines come in on a thread-pool thread while gpg runs, since standard error is
            // read asynchronously.
            prcGPG.ErrorDataReceived += prcGPG_ErrorDataReceived;
            prcGPG.StartInfo = gpgPSI;
            gpgError = null;
            prcGPG.Start();
            // Reading standard error asynchronously keeps gpg from blocking on a full error pipe
            // while the caller reads standard output.
            prcGPG.BeginErrorReadLine();
        }
        /// <summary>
        /// Handles any error data received event fired when the Process encounters an error!
        /// This is better than that stdError because we check continuously for errors!
        /// </summary>
        /// <returns>Internally keeps the first error line for the caller's thread to throw; thrown here, on
        /// a thread-pool thread, it would end the whole process.</returns>
        private void prcGPG_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (!String.IsNullOrEmpty(e.Data))
            {
                string input = e.Data;
                // Only lines containing lowercase "error" count; warnings and other messages are
                // ignored.
                if (input.Contains("error") && gpgError == null)
                {
                    gpgError = "[gpgKLib]: " + input;
                }
            }
        }

        /// <summary>
        /// Loads GPG Public and Secret Keys into PGPKeyCollection
        /// </summary>
        /// <returns>void</returns>
        public void loadKeys()
        {
            // Make sure the directory is there!
            if (!Directory.Exists(gpgHomePath.Replace("\"", "")))
            {
                Directory.CreateDirectory(gpgHomePath.Replace("\"", ""));
            }
            // Initiate a Process to load Public Keys
            string strCmd = " --with-colons --list-keys --with-fingerprint --with-fingerprint";
            initGPG_Process(strCmd);
            // Create a New PGP Key Collection
            pgpKC = new PGPKeyCollection();
            // Grab the returned key ring data
            string strKeyRing = prcGPG.StandardOutput.ReadToEnd();
            // Close the process when we're done
            prcGPG.Close();
            // Let's process the Key ring a bit! Records split only where a line starts, so a user id
            // holding the record name stays in its record.
            string[] strPubKey = Regex.Split(strKeyRing, "(?m)^pub:");
            // Process through a loop to identify each key
            for (int x = 1; x <= strPubKey.Length - 1; x++)
            {
                // Regex.Split drops the "pub:" separator, so it is put back to keep the record
                // type in field 0; element 0 is whatever came before the first key and is skipped
                // by starting x at 1.
                String pKey = ("pub:" + strPubKey[x]);
                // Break the PGP KEY Info down into lines
                string[] strOneKey = Regex.Split(pKey, "\r?\n");
                // Var for Key Index for sub keys
                int i = 0;
                // Process through a loop to process each PGP KEY
                for (int y = 0; y <= strOneKey.Length - 1; y++)
                {
                    // Break the PGP KEY Info down into De/Limitted fields
                    string[] keyToken = Regex.Split(strOneKey[y], ":");
                    if (keyToken[0].Contains("pub"))
                    {
                        // The line after a "pub" record is taken to be its "fpr" record, whose
                        // tenth colon field (index 9) holds the fingerprint, so this relies on
                        // --with-fingerprint putting that line directly below.
                        string fingerprint = Regex.Split(strOneKey[y + 1], ":")[9]; // Read fingerprint
                        // The user id and owner trust always come from the first line of the
                        // block, the "pub" record itself, so a subkey inherits its primary key's
                        // user id and owner trust.
                        string userid = Regex.Split(strOneKey[0], ":")[9]; // Read user id
                        string ownerTrust = Regex.Split(strOneKey[0], ":")[8]; // Read owner trust
                        // Create the new key!
                        pgpKC.addKey(keyToken[4], userid, keyToken[0], keyToken[5], keyToken[3], keyToken[2], ownerTrust, keyToken[6], fingerprint, keyToken[11], new PGPKeyCollection(), false, y);
                    }
                    if (keyToken[0].Contains("sub"))
                    {
                        string fingerprint = Regex.Split(strOneKey[y + 1], ":")[9]; // Read fingerprint
                        string userid = Regex.Split(strOneKey[0], ":")[9]; // Read user id
                        string ownerTrust = Regex.Split(strOneKey[0], ":")[8]; // Read owner trust
                        // The parent is looked up by the key id in field 5 (index 4) of the
                        // block's first line, which only works because the "pub" key was added to
                        // pgpKC earlier in this same block.
                        pgpKC[Regex.Split(strOneKey[0], ":")[4]].SubKeys.addKey(keyToken[4], userid, keyToken[0], keyToken[5], keyToken[3], keyToken[2], ownerTrust, keyToken[6], fingerprint, keyToken[11], new PGPKeyCollection(), false, i);
                        // Subkey indexes count from 0 in listing order within one primary key;
                        // deleteSubKey adds 1 to turn this into the position gpg's "key N" command
                        // expects.
                        i++;
                    }
                }
            }
            // Initiate a Process to load Private and Public Keys
            strCmd = " --with-colons --list-secret-keys --with-fingerprint --with-fingerprint";
            initGPG_Process(strCmd);
            // Grab the returned key ring data
            strKeyRing = prcGPG.StandardOutput.ReadToEnd();
            // Close the process when we're done
            prcGPG.Close();
            // Let's process the Key ring a bit!
            string[] strSecKey = Regex.Split(strKeyRing, "(?m)^sec");
            // Process through a loop to identify each key
            for (int x = 1; x <= strSecKey.Length - 1; x++)
            {
                String sKey = ("sec" + strSecKey[x]);
                // Break the PGP KEY Info down into lines
                string[] strOneKey = Regex.Split(sKey, "\r?\n");
                // Process through a loop to process each PGP KEY
                for (int y = 0; y <= strOneKey.Length - 1; y++)
                {
                    // Break the PGP KEY Info down into De/Limitted fields
                    string[] keyToken = Regex.Split(strOneKey[y], ":");
                    // A secret key only upgrades a public key already loaded above; a secret key
                    // with no public counterpart in pgpKC is never added.
                    if (keyToken[0].Contains("sec"))
                    {
                        foreach (PGPKey key in pgpKC)
                        {
                            if (key.KeyId == keyToken[4])
                            {
                                key.HasSecret = true;
                                // exportKey and deleteKey branch on this "sec/pub" text, so the
                                // exact value matters.
                                key.Type = "sec/pub";
                            }
                        }
                    }
                    if (keyToken[0].Contains("ssb"))
                    {
                        foreach (PGPKey key in pgpKC)
                        {
                            foreach (PGPKey subkey in key.SubKeys)
                            {
                                if (subkey.KeyId == keyToken[4])
                                {
                                    subkey.HasSecret = true;
                                    // The subkey is searched under every primary key, because
                                    // "ssb" records do not say which parent they belong to in this
                                    // loop.
                                    subkey.Type = "ssb/sub";
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This Class handles process response readLine times
        /// </summary>
        /// <returns></returns>
        private string readResponse(string lineToLookFor)
        {
            string strLine = "";
            do
            {
                // Once standard output reaches its end no new line is read, so strLine keeps its
                // last value, which still answers an empty lineToLookFor; any other awaited text
                // that has not arrived by then never will, and gpg's error, if any, is thrown.
                if (!prcGPG.StandardOutput.EndOfStream)
                {
                    strLine = prcGPG.StandardOutput.ReadLine();
                }
                else if (!strLine.Contains(lineToLookFor))
                {
                    prcGPG.WaitForExit();
                    prcGPG.Close();
                    throw new Exception(gpgError ?? "[gpgKLib]: gpg ended without " + lineToLookFor);
                }
            } while (!strLine.Contains(lineToLookFor));
            return strLine;
        }
        /// <summary>
        /// Based on the File Supplied, this method returns the user id of the key that was used to encrypt the supplied file.
        /// </summary>
        /// <returns>The user id of the key of a encrypted file. (null if not found).</returns>
        public string findKeyFileEncryptedWith(String strEncryptedFilePath)
        {
            // Return String
            string strKey = null;
            // Setting up the gpgKeyId we'll do this to make sure we have a private key
            string strCmd = " --command-fd 0 --status-fd 1 --logger-fd 2 --decrypt \"" + strEncryptedFilePath.Replace("\"", "") + "\"";
            initGPG_Process(strCmd);
            string output = "";
            // Process decrypt info
            output = readResponse(""); // Send Out Blank line to get status back from command
            if (output.Contains("[GNUPG:] NODATA"))
            {
                throw new Exception("No Valid PGP data found!");
            }
            // The second status line is either USERID_HINT, a NO_SECKEY report, or an ENC_TO line,
            // which is followed by one more line read below.
            output = readResponse(""); // Send Out Blank line to get status back from command
            if (output.Contains("[GNUPG:] USERID_HINT"))
            {

            }
            else
            {
                // When no secret key matches, null is returned rather than an exception being
                // thrown.
                if (output.Contains("NO_SECKEY"))
                {
                    //CANNOT FIND SECRET KEY!
                    prcGPG.WaitForExit();
                    prcGPG.Close();
                    return strKey;
                }
                if (output.Contains("ENC_TO"))
                {
                    output = readResponse("");
                }
            }
            // should have keyID in out, so let's grab it!
            String[] decTokens = output.Split(char.Parse(" "));
            // Now let's look for the pgp key in our collection!
            foreach (PGPKey key in pgpKC)
            {
                // The key id from gpg is compared as plain text with the colon listing's key id,
                // so both must use the same length and letter case.
                if (key.KeyId == decTokens[2])
                {
                    strKey = key.UserId;
                }
                // Subkeys are searched too, because messages are usually encrypted to an
                // encryption subkey rather than to the primary key; a later match overwrites an
                // earlier one.
                foreach (PGPKey subkey in key.SubKeys)
                {
                    if (subkey.KeyId == decTokens[2])
                    {
                        strKey = subkey.UserId;
                    }
                }
            }
            // gpg waits for the passphrase; the end of its input ends it.
            prcGPG.StandardInput.Close();
            prcGPG.WaitForExit();
            prcGPG.Close();
            return strKey;
        }
        /// <summary>
        /// Based on the Text Supplied, this method returns the user id of the key that was used to encrypt the supplied text.
        /// </summary>
        /// <returns>The user id of the key of a encrypted text Block. (null if not found).</returns>
        public string findKeyTextEncryptedWith(String strEncryptedText)
        {
            // Return String
            string strKey = null;
            // Setting up the gpgKeyId we'll do this to make sure we have a private key
            string strCmd = " --command-fd 0 --status-fd 1 --logger-fd 2 --decrypt";
            initGPG_Process(strCmd);
            // The whole message is written before standard input is closed, so gpg sees end of
            // input and can start reporting status.
            prcGPG.StandardInput.WriteLine(strEncryptedText);
            // Flush IO
            prcGPG.StandardInput.Flush();
            // Close standard input
            prcGPG.StandardInput.Close();
            string output = "";
            // Process decrypt info
            output = readResponse(""); // Send Out Blank line to get status back from command
            if (output.Contains("[GNUPG:] NODATA"))
            {
                throw new Exception("No Valid PGP data found!");
            }
            output = readResponse(""); // Send Out Blank line to get status back from command
            if (output.Contains("[GNUPG:] USERID_HINT"))
            {

            }
            else
            {
                if (output.Contains("NO_SECKEY"))
                {
                    //CANNOT FIND SECRET KEY!
                    prcGPG.WaitForExit();
                    prcGPG.Close();
                    return strKey;
                }
                if (output.Contains("ENC_TO"))
                {
                    output = readResponse("");
                }
            }
            // should have keyID in out, so let's grab it!
            String[] decTokens = output.Split(char.Parse(" "));
            // Now let's look for the pgp key in our collection!
            foreach (PGPKey key in pgpKC)
            {
                if (key.KeyId == decTokens[2])
                {
                    strKey = key.UserId;
                }
                foreach (PGPKey subkey in key.SubKeys)
                {
                    if (subkey.KeyId == decTokens[2])
                    {
                        strKey = subkey.UserId;
                    }
                }
            }
            prcGPG.WaitForExit();
            prcGPG.Close();
            return strKey;
        }
        /// <summary>
        /// This method decrypts a supplied PGP File
        /// </summary>
        public void decryptFile(string strFileToDecrypt, string strPassphrase, bool blnOverwrite)
        {
            // The output name drops the last four characters, e.g. "report.txt.pgp" becomes
            // "report.txt"; names shorter than four characters throw from Substring.
            decryptFile(strFileToDecrypt, strFileToDecrypt.Substring(0, strFileToDecrypt.Length - 4), strPassphrase, blnOverwrite);
        }
        /// <summary>
        /// This method decrypts a supplied PGP File to the specified output path.
        /// </summary>
        public void decryptFile(string strFileToDecrypt, string strOutputFileName, string strPassphrase, bool blnOverwrite)
        {
            // Private Key to decrypt
            bool blnHasPrivateKeyToDecrypt = false;
            // Overwrite openfile.overwrite.okay
            bool blnEventGET_BOOL_openfile_overwrite_okay = false;
            // Replace "" so we can use our own logic
            strFileToDecrypt = strFileToDecrypt.Replace("\"", "");
            strOutputFileName = strOutputFileName.Replace("\"", "");
            // See if we need to overwrite the file or not
            if (File.Exists(strOutputFileName))
            {
                if (blnOverwrite)
                {
                    // gpg asks openfile.overwrite.okay only when the output file exists, so the
                    // answer is sent later only in that case, after the passphrase.
                    blnEventGET_BOOL_openfile_overwrite_okay = true;
                }
                else
                {
                    throw new Exception("Output File already exists!");
                }
            }
            // Setting up the gpgKeyId we'll do this to make sure we have a private key
            string strGPGCmd = " --command-fd 0 --status-fd 1 --logger-fd 2 --output \"" + strOutputFileName + 
                "\" --decrypt \"" + strFileToDecrypt + "\"";
            initGPG_Process(strGPGCmd);
            string output = "";
            // Process decrypt info
            output = readResponse(""); // Send Out Blank line to get status back from command
            if (output.Contains("[GNUPG:] NODATA"))
            {
                throw new Exception("No Valid PGP data found!");
            }
            output = readResponse(""); // Send Out Blank line to get status back from command
            if (output.Contains("[GNUPG:] USERID_HINT"))
            {

            }
            else
            {
                if (output.Contains("NO_SECKEY"))
                {
                    // Here a missing secret key is an error, unlike in the find methods, which
                    // return null.
                    throw new Exception("No Secret Key available for decryption!");
                }
                if (output.Contains("ENC_TO"))
                {
                    output = readResponse("");
                }
            }
            // should have keyID in out, so let's grab it!
            String[] decTokens = output.Split(char.Parse(" "));
            // Now let's look for the pgp key in our collection!
            foreach (PGPKey key in pgpKC)
            {
                if (key.KeyId == decTokens[2])
                {
                    // Any match in the collection is accepted, public-only keys included;
                    // HasSecret is not checked.
                    blnHasPrivateKeyToDecrypt = true;
                }
                foreach (PGPKey subkey in key.SubKeys)
                {
                    if (subkey.KeyId == decTokens[2])
                    {
                        blnHasPrivateKeyToDecrypt = true;
                    }
                }
            }
            // Check to see if we have a private key
            if (!blnHasPrivateKeyToDecrypt)
            {
                throw new Exception("No Secret Key available for decryption!");
            }
            // The passphrase is written only after gpg asks for it with GET_HIDDEN
            // passphrase.enter; writing earlier would feed it to an unrelated prompt.
            output = readResponse("[GNUPG:] GET_HIDDEN passphrase.enter").ToLower();
            prcGPG.StandardInput.WriteLine(strPassphrase);
            // The next line containing PASSPHRASE is GOOD_PASSPHRASE or BAD_PASSPHRASE;
            // lowercasing lets "bad" find the failure.
            output = readResponse("PASSPHRASE").ToLower();
            if (output.Contains("bad"))
            {
                // On a bad passphrase gpg would wait for another try, so the process is killed
                // before throwing.
                prcGPG.Kill();
                throw new Exception("Bad Passphrase! Please Try Again.");
            }
            if (blnEventGET_BOOL_openfile_overwrite_okay)
            {
                output = readResponse("[GNUPG:] GET_BOOL openfile.overwrite.okay");
                prcGPG.StandardInput.WriteLine("y");
            }
            // WaitForExit lets gpg finish writing the output file before this method returns.
            prcGPG.WaitForExit();
            prcGPG.Close();
            // An error line from gpg, e.g. a read error in a file cut short, fails the call.
            if (gpgError != null)
            {
                throw new Exception(gpgError);
            }
        }
        /// <summary>
        /// This method decrypts a supplied PGP Text Block
        /// </summary>
        public string decryptText(string strTextToDecrypt, string strPassphrase)
        {
            // Get check for password stuff
            string output = "";
            // Setting up the gpgKeyId we'll do this to make sure we have a private key
            string strGPGCmd = " --command-fd 0 --status-fd 1 --logger-fd 2 --armor --decrypt";
            initGPG_Process(strGPGCmd);
            // The message and the passphrase share standard input; the passphrase goes on the line
            // after the message once gpg asks for it.
            prcGPG.StandardInput.WriteLine(strTextToDecrypt);
            // Process decrypt info
            output = readResponse("[GNUPG:] GET_HIDDEN passphrase.enter").ToLower();
            prcGPG.StandardInput.WriteLine(strPassphrase);
            output = readResponse("PASSPHRASE").ToLower();
            if (output.Contains("bad"))
            {
                prcGPG.Kill();
                throw new Exception("Bad Passphrase! Please Try Again.");
            }
            // Flush IO
            prcGPG.StandardInput.Flush();
            // Close standard input
            prcGPG.StandardInput.Close();

            // Grab Standard output work data
            String strStdOut = prcGPG.StandardOutput.ReadToEnd();
            prcGPG.WaitForExit();
            prcGPG.Close();
            if (gpgError != null)
            {
                throw new Exception(gpgError);
            }
            // Status lines are mixed into standard output, so every line with "[GNUPG:]" is
            // dropped and the rest is rejoined with CRLF, which adds a trailing CRLF after the
            // last line.
            string[] strStdLine = Regex.Split(strStdOut, "\r?\n");
            string strStdOutFinal = "";
            // Final out work data
            for (int x = 0; x <= strStdLine.Length - 1; x++)
            {
                if (!strStdLine[x].Contains("[GNUPG:]"))
                {
                    strStdOutFinal = strStdOutFinal + strStdLine[x] + "\r\n";
                }
            }
            return strStdOutFinal;
        }
        /// <summary>
        /// This method encrypts a supplied text block, to the from the supplied List<PGPKeys>.
        /// This methods utilizes a private Process Object!
        /// </summary>
        /// <param name="strTextToEncrypt">The string object to encrypt.</param>
        /// <param name="EncryptingKeys">The List<PGPKeys> to from to encrpt the string with.</param>
        /// <param name="blnAlwaysTrust">Bool to inform the process to ignore all ownertrust warnings.</param>
        /// <returns>A string containing the encrypted string with ascii-armoring on.</returns>
        public string encryptText(string strTextToEncrypt, List<PGPKey> EncryptingKeys, Boolean blnAlwaysTrust)
        {
            return encryptText(strTextToEncrypt, EncryptingKeys, blnAlwaysTrust, null, "");
        }
        /// <summary>
        /// This method encrypts a supplied text block, to the from the supplied List<PGPKeys>.
        /// This methods utilizes a private Process Object!
        /// </summary>
        /// <param name="strTextToEncrypt">The string object to encrypt.</param>
        /// <param name="EncryptingKeys">The List<PGPKeys> to from to encrpt the string with.</param>
        /// <param name="blnAlwaysTrust">Bool to inform the process to ignore all ownertrust warnings.</param>
        /// <param name="SigningKey">The private key PGPKey to used to from the text with.</param>
        /// <param name="strPassphrase">The passphrase to from with the sigining key supplied.</param>
        /// <returns>A string containing the signed, encrypted string with ascii-armoring on.</returns>
        public string encryptText(string strTextToEncrypt, List<PGPKey> EncryptingKeys, Boolean blnAlwaysTrust, PGPKey SigningKey, string strPassphrase)
        {
            // Initial Command
            string strGPGCmd = " --command-fd 0 --status-fd 1 --logger-fd 2 --armor";
            // Encrypt TO the keys we're supplied
            foreach (PGPKey key in EncryptingKeys)
            {
                // One -r is added per recipient, e.g. two keys give " -r AAAA -r BBBB"; an empty
                // list adds no recipient.
                strGPGCmd = strGPGCmd + " -r " + key.KeyId;
            }
            if (blnAlwaysTrust)
            {
                // Replace inserts --always-trust before each -r, so with several recipients the
                // option is repeated; gpg accepts it more than once.
                strGPGCmd = strGPGCmd.Replace("-r ", "--always-trust -r ");
            }
            // Sign
            if (SigningKey != null)
            {
                // Signing options are put in front of --armor so they come before --encrypt, which
                // is added last.
                strGPGCmd = strGPGCmd.Replace("--armor", "--sign -u " + SigningKey.KeyId + " --armor");
            }
            // End Initial Command
            strGPGCmd = strGPGCmd + " --encrypt";
            // Start processing up the command
            initGPG_Process(strGPGCmd);
            string output = "";
            // Signing is slightly different!
            if (SigningKey != null)
            {
                output = readResponse("[GNUPG:] GET_HIDDEN passphrase.enter"); // Get Stdout ready
                prcGPG.StandardInput.WriteLine(strPassphrase);
                // Only the line with PASSPHRASE is checked, lowercased to match "bad" from
                // BAD_PASSPHRASE and "missing" from MISSING_PASSPHRASE.
                output = readResponse("PASSPHRASE").ToLower();
                if (output.Contains("bad"))
                {
                    prcGPG.Kill();
                    throw new Exception("Bad Passphrase! Please Try Again.");
                }
                if (output.Contains("missing"))
                {
                    prcGPG.Kill();
                    throw new Exception("Missing Passphrase! Please Try Again.");
                }
            }
            // The plaintext is sent only after the passphrase exchange, because gpg reads both
            // from the same standard input. Standard output is read meanwhile, so that neither
            // side waits on a full pipe.
            System.Threading.Tasks.Task<string> stdOut = prcGPG.StandardOutput.ReadToEndAsync();
            prcGPG.StandardInput.WriteLine(strTextToEncrypt);
            // Flush IO
            prcGPG.StandardInput.Flush();
            // Close standard input
            prcGPG.StandardInput.Close();

            // Grab Standard output work data
            String strStdOut = stdOut.Result;
            // Pick off our encrypted text
            int intStartIndex = strStdOut.IndexOf("-----BEGIN PGP MESSAGE-----");
            // 25 is the length of "-----END PGP MESSAGE-----", so the end index points just past
            // the footer and the substring keeps both armor lines.
            int intEndIndex = strStdOut.IndexOf("-----END PGP MESSAGE-----") + 25;

            // If either marker is missing, IndexOf gives -1 and Substring throws.
            String strEncText = strStdOut.Substring(intStartIndex, (intEndIndex - intStartIndex));

            // All output has already been read, so WaitForExit cannot block on a full output pipe.
            prcGPG.WaitForExit();
            prcGPG.Close();
            return strEncText;
        }
        /// <summary>
        /// This method encrypts a supplied File, to the from the supplied List<PGPKeys>.
        /// This methods utilizes a private Process Object!
        /// </summary>
        /// <param name="strFileToEncrypt">The string path of the file to from.</param>
        /// <param name="EncryptingKeys">The List<PGPKeys> to encrypt the file to.</param>
        /// <param name="blnOverwrite">Bool to overwrite the file if it exists.</param>
        /// <returns>Void.</returns>
        public void encryptFile(string strFileToEncrypt, List<PGPKey> EncryptingKeys, Boolean blnOverwrite)
        {
            encryptFile(strFileToEncrypt, strFileToEncrypt + ".pgp", EncryptingKeys, blnOverwrite, false, false, null, "");
        }
        /// <summary>
        /// This method encrypts a supplied File, to the from the supplied List<PGPKeys> to the specified file.
        /// This methods utilizes a private Process Object!
        /// </summary>
        /// <param name="strFileToEncrypt">The string path of the file to from.</param>
        /// <param name="strOutputFile">The path to the output file to go to when done.</param>
        /// <param name="EncryptingKeys">The List<PGPKeys> to from the file to.</param>
        /// <param name="blnOverwrite">Bool to overwrite the file if it exists.</param>
        /// <returns>Void.</returns>
        public void encryptFile(string strFileToEncrypt, string strOutputFile, List<PGPKey> EncryptingKeys, Boolean blnOverwrite)
        {
            encryptFile(strFileToEncrypt, strOutputFile, EncryptingKeys, blnOverwrite, false, false, null, "");
        }
        /// <summary>
        /// This method encrypts a supplied File, to the from the supplied List<PGPKeys>.
        /// This methods utilizes a private Process Object!
        /// </summary>
        /// <param name="strFileToEncrypt">The string path of the file to from.</param>
        /// <param name="EncryptingKeys">The List<PGPKeys> to from the file to.</param>
        /// <param name="blnOverwrite">Bool to overwrite the file if it exists.</param>
        /// <param name="SigningKey">The private key PGPKey to used to from the file with.</param>
        /// <param name="strPassphrase">The passphrase to from with the sigining key supplied.</param>
        /// <returns>Void.</returns>
        public void encryptFile(string strFileToEncrypt, List<PGPKey> EncryptingKeys, Boolean blnOverwrite, PGPKey SigningKey, string strPassphrase)
        {
            encryptFile(strFileToEncrypt, strFileToEncrypt + ".pgp", EncryptingKeys, blnOverwrite, false, false, SigningKey, strPassphrase);
        }
        /// <summary>
        /// This method encrypts a supplied File, to the from the supplied List<PGPKeys> to the specified file.
        /// This methods utilizes a private Process Object!
        /// </summary>
        /// <param name="strFileToEncrypt">The string path of the file to from.</param>
        /// <param name="strOutputFile">The path to the output file to go to when done.</param>
        /// <param name="EncryptingKeys">The List<PGPKeys> to from the file to.</param>
        /// <param name="blnOverwrite">Bool to overwrite the file if it exists.</param>
        /// <param name="SigningKey">The private key PGPKey to used to from the file with.</param>
        /// <param name="strPassphrase">The passphrase to from with the sigining key supplied.</param>
        /// <returns>Void.</returns>
        public void encryptFile(string strFileToEncrypt, string strOutputFile, List<PGPKey> EncryptingKeys, Boolean blnOverwrite, PGPKey SigningKey, string strPassphrase)
        {
            encryptFile(strFileToEncrypt, strOutputFile, EncryptingKeys, blnOverwrite, false, false, SigningKey, strPassphrase);
        }
        /// <summary>
        /// This method encrypts a supplied File, to the from the supplied List<PGPKeys> to the specified file.
        /// This methods utilizes a private Process Object. In addition a boolean method exists for unknwon key trust overriding, and text file output!
        /// </summary>
        /// <param name="strFileToEncrypt">The string path of the file to from.</param>
        /// <param name="strOutputFile">The path to the output file to go to when done.</param>
        /// <param name="EncryptingKeys">The List<PGPKeys> to from the file to.</param>
        /// <param name="blnOverwrite">Bool to overwrite the file if it exists.</param>
        /// <param name="blnOverrideTrust">Bool to ignore the unknown ownertrust warning for specific keys.</param>
        /// <param name="blnTextOutput">Bool to as ascii-armor the output file, making a txt file result.</param>
        /// <param name="SigningKey">The private key PGPKey to used to from the file with.</param>
        /// <param name="strPassphrase">The passphrase to from with the sigining key supplied.</param>
        /// <returns>Void.</returns>
        public void encryptFile(string strFileToEncrypt, string strOutputFile, List<PGPKey> EncryptingKeys, Boolean blnOverwrite, Boolean blnOverrideTrust, Boolean blnTextOutput, PGPKey SigningKey, string strPassphrase)
        {
            bool blnEventGET_BOOL_openfile_overwrite_okay = false;
            bool blnSigning = false;
            // Replace "" so we can use our own logic
            strFileToEncrypt = strFileToEncrypt.Replace("\"", "");
            strOutputFile = strOutputFile.Replace("\"", "");
            // See if we need to sign the file or not
            if (SigningKey != null)
            {
                blnSigning = true;
            }
            if (File.Exists(strOutputFile))
            {
                if (blnOverwrite)
                {
                    blnEventGET_BOOL_openfile_overwrite_okay = true;
                }
                else
                {
                    throw new Exception("Output File already exists!");
                }
            }
            // Initial Command
            string strGPGCmd = " --command-fd 0 --status-fd 1 --logger-fd 2 --output \"" + strOutputFile + "\"";
            // Encrypt TO the keys we're supplied
            foreach (PGPKey key in EncryptingKeys)
            {
                strGPGCmd = strGPGCmd + " -r " + key.KeyId;
            }
            if (blnTextOutput)
            {
                // The options are inserted in front of "--output " so they stay ahead of the file
                // name and of --encrypt.
                strGPGCmd = strGPGCmd.Replace("--output ", "--armor --output ");
            }
            if (blnOverrideTrust)
            {
                strGPGCmd = strGPGCmd.Replace("--output ", "--always-trust --output ");
            }
            // Sign
            if (blnSigning)
            {
                // The replacement has no trailing space, so it also matches "--output" after
                // --armor or --always-trust were inserted in front of it.
                strGPGCmd = strGPGCmd.Replace("--output", "--sign -u " + SigningKey.KeyId + " --output");
            }
            // End Initial Command
            strGPGCmd = strGPGCmd + " --encrypt \"" + strFileToEncrypt + "\"";
            // Start processing up the command
            initGPG_Process(strGPGCmd);
            string output = "";
            // Signing is slightly different!
            if (blnSigning)
            {
                output = readResponse("[GNUPG:] GET_HIDDEN passphrase.enter"); // Get Stdout ready
                prcGPG.StandardInput.WriteLine(strPassphrase);
                output = readResponse("PASSPHRASE").ToLower();
                if (output.Contains("bad"))
                {
                    prcGPG.Kill();
                    throw new Exception("Bad Passphrase! Please Try Again.");
                }
                if (output.Contains("missing"))
                {
                    prcGPG.Kill();
                    throw new Exception("Missing Passphrase! Please Try Again.");
                }
            }
            // The overwrite question is answered after the passphrase because gpg asks for the
            // passphrase first when it signs.
            if (blnEventGET_BOOL_openfile_overwrite_okay)
            {
                output = readResponse("[GNUPG:] GET_BOOL openfile.overwrite.okay");
                prcGPG.StandardInput.WriteLine("y");
            }
            prcGPG.WaitForExit();
            prcGPG.Close();
        }
        /// <summary>
        /// This method generates a new RSA/RSA Key 2048 Bits
        /// </summary>
        /// <param name="strEmail">String object containing Email Address</param>
        /// <param name="strRealName">String object containing Real Name</param>
        /// <param name="strPassPhrase">String object containing Password</param>
        public void genNewGPGKey(String strEmail, String strRealName, String strPassPhrase)
        {
            // "0" as the expiry date means the key never expires; a null comment leaves out
            // Name-Comment.
            genNewGPGKey(strEmail, strRealName, strPassPhrase, KeyGenTypes.RSAandRSA, KeyGenLengths.Size_2048, "0", null);
        }
        /// <summary>
        /// This method generates a new key where the key type is specified.
        /// </summary>
        /// <param name="strEmail">String object containing Email Address</param>
        /// <param name="strRealName">String object containing Real Name</param>
        /// <param name="strPassPhrase">String object containing Password</param>
        /// <param name="strKeyType">The Key Type to generate</param>
        /// <param name="strLength">The Key Length to Generate</param>
        public void genNewGPGKey(String strEmail, String strRealName, String strPassPhrase, KeyGenTypes strKeyType, KeyGenLengths strLength)
        {
            genNewGPGKey(strEmail, strRealName, strPassPhrase, strKeyType, strLength, "0", null);
        }
        /// <summary>
        /// This method generates a new key where the key type is specified.
        /// </summary>
        /// <param name="strEmail">String object containing Email Address</param>
        /// <param name="strRealName">String object containing Real Name</param>
        /// <param name="strPassPhrase">String object containing Password</param>
        /// <param name="strKeyType">The Key Type to generate</param>
        /// <param name="strLength">The Key Length to Generate</param>
        /// <param name="strExpireDate">The expire date of the key in "yyyy-mm-dd" format</param>
        /// <param name="strComment">The Comment Field for the Key</param>
        public void genNewGPGKey(String strEmail, String strRealName, String strPassPhrase, KeyGenTypes strKeyType, KeyGenLengths strLength, string strExpireDate, string strComment)
        {
            // Setting up the Batch CMD
            string strGPGCmd = " --command-fd 0 --status-fd 1 --logger-fd 2 --batch --gen-key";
            // --batch --gen-key reads a parameter file from standard input; the lines written
            // below are its keys and %commit starts generation.
            initGPG_Process(strGPGCmd);
            // Length of key later on
            int intKeyLength = (int)strLength;
            // Handeling the key generation types
            switch (strKeyType)
            {
                case KeyGenTypes.RSAandRSA:
                    prcGPG.StandardInput.WriteLine("Key-Type: RSA");
                    prcGPG.StandardInput.WriteLine("Key-Length: " + intKeyLength);
                    prcGPG.StandardInput.WriteLine("Subkey-Type: RSA");
                    prcGPG.StandardInput.WriteLine("Subkey-Length: " + intKeyLength);
                    break;
                case KeyGenTypes.DSAandELG:
                    prcGPG.StandardInput.WriteLine("Key-Type: DSA");
                    // DSA primary keys are always 1024 bits here; the chosen length goes only to
                    // the ElGamal subkey.
                    prcGPG.StandardInput.WriteLine("Key-Length: 1024");
                    prcGPG.StandardInput.WriteLine("Subkey-Type: ELG-E");
                    prcGPG.StandardInput.WriteLine("Subkey-Length: " + intKeyLength);
                    break;
                case KeyGenTypes.DSA:
                    prcGPG.StandardInput.WriteLine("Key-Type: DSA");
                    prcGPG.StandardInput.WriteLine("Key-Length: 1024");
                    break;
                case KeyGenTypes.RSA:
                    prcGPG.StandardInput.WriteLine("Key-Type: RSA");
                    prcGPG.StandardInput.WriteLine("Key-Length: " + intKeyLength);
                    break;
            }
            prcGPG.StandardInput.WriteLine("Name-Real: " + strRealName);

            if (strComment != null)
            {
                // A one-character comment is left out, as is an empty one.
                if (strComment.Length > 1)
                {
                    prcGPG.StandardInput.WriteLine("Name-Comment: " + strComment);
                }
            }

            prcGPG.StandardInput.WriteLine("Name-Email: " + strEmail);

            // Any expiry text containing "n", e.g. "never", becomes 0 for no expiry; other text
            // goes to gpg unchanged.
            if (strExpireDate.Contains("n") == true)
            {
                prcGPG.StandardInput.WriteLine("Expire-Date: 0");
            }
            else
            {
                prcGPG.StandardInput.WriteLine("Expire-Date: " + strExpireDate);
            }
            // The passphrase goes into the parameter file in plain text through standard input.
            prcGPG.StandardInput.WriteLine("Passphrase: " + strPassPhrase);
            prcGPG.StandardInput.WriteLine("%commit");
            // KEY_CREATED shows generation is done; waiting for it keeps loadKeys from reading the
            // keyring too early. gpg then reads on for more parameters, so the end of its input
            // ends it, and it is waited for before the keys are reloaded.
            string output = readResponse("[GNUPG:] KEY_CREATED");
            prcGPG.StandardInput.Close();
            prcGPG.WaitForExit();
            prcGPG.Close();
            // Reload Keys
            loadKeys();
        }
        /// <summary>
        /// This method creates a sumkey attached to the specified key
        /// </summary>
        /// <param name="parentPGPKey">The key to add sub-keys to.</param>
        /// <param name="KeyType">The sub key type to add to the parent.</param>
        /// <param name="Length">The Length key in bits that will be creted.</param>
        /// <param name="strPassPhrase">The passphrase of the parent key.</param>
        public void genNewSubKey(PGPKey parentPGPKey, SubKeyGenTypes KeyType, KeyGenLengths Length, string strPassPhrase)
        {
            // The expiry date "0" means the subkey never expires.
            genNewSubKey(parentPGPKey, KeyType, Length, strPassPhrase, "0");
        }
        /// <summary>
        /// This method creates a sumkey attached to the specified key.
        /// </summary>
        /// <param name="parentPGPKey">The key to add sub-keys to.</param>
        /// <param name="KeyType">The sub key type to add to the parent.</param>
        /// <param name="Length">The Length key in bits that will be creted.</param>
        /// <param name="strPassPhrase">The passphrase of the parent key.</param>
        /// <param name="strExpireDate">The expire date in "yyyy-mm-dd" format</param>
        public void genNewSubKey(PGPKey parentPGPKey, SubKeyGenTypes KeyType, KeyGenLengths Length, string strPassPhrase, string strExpireDate)
        {
            // Setting up the command string
            string strGPGCmd = " --command-fd 0 --status-fd 1 --logger-fd 2 --edit-key "+ parentPGPKey.KeyId +" addkey save";
            // Init the process object
            initGPG_Process(strGPGCmd);
            // Work string
            string output = "";
            // Handeling the Dialogs
            readResponse("[GNUPG:] GET_HIDDEN passphrase.enter");
            prcGPG.StandardInput.WriteLine(strPassPhrase);
            // GOT_IT confirms gpg took the line; the next status line tells whether the passphrase
            // was good.
            readResponse("GOT_IT");
            output = readResponse("").ToLower();
            // Handeling the KeyType Subkey generation
            int intSubKeyType = (int)KeyType;
            // Handeling the KeyLength
            int intKeyLength = (int)Length;
            //Handeling the Passphrase Check
            if (output.Contains("bad"))
            {
                prcGPG.Kill();
                throw new Exception("Bad Passphrase to unlock key! Please Try Again.");
            }
            readResponse("[GNUPG:] GET_LINE keygen.algo");
            // The enum value is the number gpg's algorithm menu expects, e.g. RSA_encrypt_only
            // sends 6.
            prcGPG.StandardInput.WriteLine(intSubKeyType);
            // Handeling KeyLength Message
            if (intSubKeyType != 2)
            {
                readResponse("[GNUPG:] GET_LINE keygen.size");
                prcGPG.StandardInput.WriteLine(intKeyLength);
            }
            // Handeling Expire Date
            readResponse("[GNUPG:] GET_LINE keygen.valid");
            // As in genNewGPGKey, expiry text containing "n" sends 0 for no expiry.
            if (strExpireDate.Contains("n") == true)
            {
                prcGPG.StandardInput.WriteLine("0");
            }
            else
            {
                prcGPG.StandardInput.WriteLine(strExpireDate);
            }
            // Closing things up
            prcGPG.WaitForExit();
            prcGPG.Close();
        }
        /// <summary>
        /// This method imports a supplied public PGP Key into GPG's keyring
        /// </summary>
        /// <param name="strFileToImport">The path to the PGP key to import</param>
        public void importKey(string strFileToImport)
        {
            // Removing " because of cmd line
            strFileToImport = strFileToImport.Replace("\"", "");
            // Ready the CMD
            string strGPGCmd = " --command-fd 0 --status-fd 1 --logger-fd 2 --import \"" + strFileToImport + "\"";
            // Initial the process
            initGPG_Process(strGPGCmd);
            // Respond
            prcGPG.WaitForExit();
            prcGPG.Close();
            if (gpgError != null)
            {
                throw new Exception(gpgError);
            }
            // Reload Keys to update keyring
            loadKeys();
        }
        /// <summary>
        /// This method exports a supplied key to the specified ascii-armored output file.
        /// </summary>
        /// <param name="keyToExport">The key object to export</param>
        /// <param name="strExportPath">The path to the output file (ascii-armored)</param>
        public void exportKey(PGPKey keyToExport, string strExportPath)
        {
            // Work string
            string strGPGCmd = "";
            // Removing " because of cmd line
            strExportPath = strExportPath.Replace("\"", "");
            // Checking if we have the secret key
            if (keyToExport.Type.Contains("sec"))
            {
                // Ready the CMD
                strGPGCmd = "--batch --armor --output \"" + strExportPath + "\" --export-secret-key " + keyToExport.KeyId;
            }
            else
            {
                // Ready the CMD
                strGPGCmd = "--batch --armor --output \"" + strExportPath + "\" --export " + keyToExport.KeyId;
            }
            // Initial the process
            initGPG_Process(strGPGCmd);
            // Respond
            prcGPG.WaitForExit();
            prcGPG.Close();
        }
        /// <summary>
        /// Changes the passphrase to unlock an existing key.
        /// </summary>
        /// <param name="keyToChangePassphrase">The key object to change</param>
        /// <param name="strOldPassphrase">The original passphrase</param>
        /// <param name="strNewPassphrase">The new passphrase to use from now on.</param>
        public void changePassphrase(PGPKey keyToChangePassphrase, string strOldPassphrase, string strNewPassphrase)
        {
            string strGPGCmd = " --command-fd 0 --status-fd 1 --logger-fd 2 --edit-key " + keyToChangePassphrase.KeyId + " passwd save";
            initGPG_Process(strGPGCmd);
            // Work string
            string output = "";
            // Handeling the Dialogs
            readResponse("GET_HIDDEN passphrase.enter");
            // gpg first asks for the current passphrase to unlock the key, then for the new one.
            prcGPG.StandardInput.WriteLine(strOldPassphrase);
            readResponse("GOT_IT");
            output = readResponse("").ToLower();
            //Handeling the Passphrase Check
            if (output.Contains("bad"))
            {
                prcGPG.Kill();
                throw new Exception("Bad Passphrase! Please Try Again.");
            }
            // The new passphrase is written after the old one has been accepted.
            prcGPG.StandardInput.WriteLine(strNewPassphrase);
            readResponse("GOT_IT");
            output = readResponse("").ToLower();
            // We're Done!
            prcGPG.WaitForExit();
            prcGPG.Close();
            loadKeys();
        }
        /// <summary>
        /// This method changes the ownertrust of a supplied key.
        /// </summary>
        /// <param name="keyToChangeTrust">The key to change the allocated ownertrust.</param>
        /// <param name="keyTrust">The trust to be assagined to the specified key</param>
        public void changeTrust(PGPKey keyToChangeTrust, KeyTrusts keyTrust)
        {
            string strGPGCmd = " --command-fd 0 --status-fd 1 --logger-fd 2 --edit-key " + keyToChangeTrust.KeyId + " trust save";
            string output = "";
            // The enum value is the menu number gpg expects, e.g. Full_4 sends 4.
            int trust = (int)keyTrust;
            initGPG_Process(strGPGCmd);
            readResponse("[GNUPG:] GET_LINE edit_ownertrust.value");
            prcGPG.StandardInput.WriteLine(trust);
            readResponse("GOT_IT");
            output = readResponse("").ToLower();

            // Ultimate trust makes gpg ask for extra confirmation, answered with "yes".
            if (keyTrust == KeyTrusts.Ultimate_5)
            {
                prcGPG.StandardInput.WriteLine("yes");
            }
            // We're Done!
            prcGPG.WaitForExit();
            prcGPG.Close();
            loadKeys();
        }
        /// <summary>
        /// Deletes supplied key
        /// </summary>
        /// <param name="keyToDelete">The key object to delete</param>
        /// <param name="blnDeleteIfKeyHasSecret">True/Flase value to delete/prevent the deletion of keys with a secret key.</param>
        /// <returns></returns>
        public void deleteKey(PGPKey keyToDelete, bool blnDeleteIfKeyHasSecret)
        {
            // Work string
            string strGPGCmd = "";
            // If the user would like to delete a key that has a secret key
            if (keyToDelete.Type.Contains("sec/pub"))
            {
                // Verify the user wants to delete the secret key!
                if (blnDeleteIfKeyHasSecret)
                {
                    // Delete secret key
                    strGPGCmd = "--batch --delete-secret-key " + keyToDelete.Fingerprint;
                    initGPG_Process(strGPGCmd);
                    prcGPG.WaitForExit();
                    prcGPG.Close();
                    //Delete actual key
                    strGPGCmd = "--batch --delete-key " + keyToDelete.Fingerprint;
                    initGPG_Process(strGPGCmd);
                    prcGPG.WaitForExit();
                    prcGPG.Close();
                }
                else
                {
                    throw new Exception("Key has a secret key attached to it!");
                }
            }
            else if (keyToDelete.Type.Contains("pub"))
            {
                // Tell the user were going to delete the key
                strGPGCmd = " --command-fd 0 --status-fd 1 --logger-fd 2 --delete-key " + keyToDelete.KeyId;
                initGPG_Process(strGPGCmd);
                // Without --batch gpg asks delete_key.okay, answered with "y".
                readResponse("[GNUPG:] GET_BOOL delete_key.okay");
                prcGPG.StandardInput.WriteLine("y");
                prcGPG.WaitForExit();
                prcGPG.Close();
            }
            // Reload Keys
            loadKeys();
        }
        /// <summary>
        /// This method deletes the supplied subkey from the keyring.
        /// </summary>
        /// <param name="keyToDelete">The sub key to delete.</param>
        public void deleteSubKey(PGPKey keyToDelete)
        {
            // Create edit command
            string strGPGCmd = " --command-fd 0 --status-fd 1 --logger-fd 2 --edit-key " + keyToDelete.KeyId;
            // Start processing
            initGPG_Process(strGPGCmd);
            // Selecting key
            readResponse("[GNUPG:] GET_LINE keyedit.prompt");
            // gpg numbers subkeys from 1, so the 0-based KeyIndex is raised by 1, e.g. the first
            // subkey is "key 1".
            prcGPG.StandardInput.WriteLine("key " + (keyToDelete.KeyIndex + 1));
            // Deleting
            readResponse("[GNUPG:] GET_LINE keyedit.prompt");
            prcGPG.StandardInput.WriteLine("delkey");
            readResponse("[GNUPG:] GET_BOOL keyedit.remove.subkey.okay");
            prcGPG.StandardInput.WriteLine("y");
            readResponse("[GNUPG:] GET_LINE keyedit.prompt");
            // Without "save" the removal would be thrown away when the editor ends.
            prcGPG.StandardInput.WriteLine("save");
            // Process closed once gpg has saved.
            prcGPG.WaitForExit();
            prcGPG.Close();
            // Reload Keys
            loadKeys();
        }
    }
    /// <summary>
    /// A collection of primary keys, or of one key's subkeys, filled from gpg's colon listing.
    /// </summary>
    public class PGPKeyCollection : System.Collections.CollectionBase
    {
        int iIndexFound = -1;
        int i = 0;
        public PGPKeyCollection() { }
        public void addKey(string _keyId, string _userId, string _type, string _dateCreated, string _cipher, string _size,
                string _trust, string _expireDate, string _fingerprint, string _capability, PGPKeyCollection _subkeys, bool _hasSecret,
                int _keyIndex)
        {
            // Algorithm ids from the listing become names: 1 RSA, 16 and 20 ElGamal, 17 DSA; any
            // other id stays as the number.
            switch (_cipher)
            {
                case "1":
                    _cipher = "RSA";
                    break;
                case "16":
                    _cipher = "ELG";
                    break;
                case "17":
                    _cipher = "DSA";
                    break;
                case "20":
                    _cipher = "ELG";
                    break;
            }
            // One-letter trust codes become words; an unknown code stays as it is.
            switch (_trust)
            {
                case "o":
                    _trust = "Unknown";
                    break;
                case "i":
                    _trust = "Invalid";
                    break;
                case "d":
                    _trust = "Disabled";
                    break;
                case "r":
                    _trust = "Revoked";
                    break;
                case "e":
                    _trust = "Exipred";
                    break;
                case "-":
                    _trust = "Unknown";
                    break;
                case "q":
                    _trust = "Undefined";
                    break;
                case "n":
                    _trust = "No Trust";
                    break;
                case "m":
                    _trust = "Marginal";
                    break;
                case "f":
                    _trust = "Full";
                    break;
                case "u":
                    _trust = "Ultimate";
                    break;
            }
            PGPKey newKey = new PGPKey(_keyId, _userId, _type, _dateCreated, _cipher, _size,
                                _trust, _expireDate, _fingerprint, _capability, _subkeys, _hasSecret,
                                _keyIndex);
            List.Add(newKey);
        }

        /// <summary>
        /// Linear search by key id; a missing id throws instead of returning null, and the first
        /// match wins.
        /// </summary>
        public PGPKey this[string sKeyId]
        {
            get
            {
                // iIndexFound and i are fields, so they are reset on each lookup.
                iIndexFound = -1;
                for (i = 0; i < this.Count; i++)
                {
                    if (((PGPKey)List[i]).KeyId == sKeyId)
                    {
                        iIndexFound = i;
                        break;
                    }
                }
                if (iIndexFound < 0)
                { throw new Exception("Unable to Find Requested PGP Key by supplied Key ID!"); }
                return (PGPKey)List[iIndexFound];
            }
        }

        public PGPKey this[int iIndex]
        {
            get
            {
                return (PGPKey)List[iIndex];
            }
        }
    }
    /// <summary>
    /// One primary key or subkey as parsed from gpg; only Type and HasSecret change after it is
    /// built.
    /// </summary>
    public class PGPKey
    {
        string keyId = null;
        string userId = null;
        string type = null;
        string dateCreated = null;
        string cipher = null;
        string size = null;
        string trust = null;
        string expireDate = null;
        string fingerprint = null;
        string capability = null;
        PGPKeyCollection subkeys = new PGPKeyCollection();
        bool hasSecret = false;
        int keyIndex = 0;

        public PGPKey(string _keyId, string _userId, string _type, string _dateCreated, string _cipher, string _size,
                string _trust, string _expireDate, string _fingerprint, string _capability, PGPKeyCollection _subkeys, bool _hasSecret,
                int _keyIndex)
        {
            this.keyId = _keyId;
            this.userId = _userId;
            this.type = _type;
            this.dateCreated = _dateCreated;
            this.cipher = _cipher;
            this.size = _size;
            this.trust = _trust;
            this.expireDate = _expireDate;
            this.fingerprint = _fingerprint;
            this.capability = _capability;
            this.hasSecret = _hasSecret;
            this.subkeys = _subkeys;
            this.keyIndex = _keyIndex;
        }
        public string KeyId
        {
            get { return this.keyId; }
        }
        public string UserId
        {
            get { return this.userId; }
        }
        public string Type
        {
            get { return this.type; }
            set { this.type = value; }
        }
        public string DateCreated
        {
            get { return this.dateCreated; }
        }
        public string Cipher
        {
            get { return this.cipher; }
        }
        public string Size
        {
            get { return this.size; }
        }
        public string Trust
        {
            get { return this.trust; }
        }
        public string ExpireDate
        {
            get { return this.expireDate; }
        }
        public string Fingerprint
        {
            get { return this.fingerprint; }
        }
        public string Capability
        {
            get { return this.capability; }
        }
        public PGPKeyCollection SubKeys
        {
            get { return this.subkeys; }
        }
        public bool HasSecret
        {
            get { return this.hasSecret; }
            set { this.hasSecret = value; }
        }
        /// <summary>
        /// Position within the parent's subkeys, counted from 0; for a primary key it holds the
        /// line index in its block.
        /// </summary>
        public int KeyIndex
        {
            get { return this.keyIndex; }
        }
    }
}
