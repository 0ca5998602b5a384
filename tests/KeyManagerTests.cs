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
                gpgKLib lib = Ui.NewKeyring();
                PGPKey alice = Gpg.MakePair(lib, "Alice", "pw1");
                globalVar.SelectedPgpKey = null;
                GnuPGKKeyManager manager = Ui.ShowKeyManager();

                OLVListItem row = (OLVListItem)Assert.Single(manager.lstKeys.Items);
                Assert.Equal("Alice <alice@example.org>", row.Text);
                Assert.Equal(alice.KeyId, globalVar.SelectedPgpKey.KeyId);
                Assert.True(manager.btnChangePassphrase.Enabled);
            });
        }
    }
}
