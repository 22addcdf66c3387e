/*
 * Checks how a key file is obtained and reused against the shared collection server: downloading
 * with credentials and a pass phrase (sync, async and try forms), renewing from an existing key,
 * and saving a key as text and loading it back. Each test reads the fixture's server port and
 * pre-downloaded key, so none starts a server of its own.
 */
using System;
using System.IO;
using FDM.Client;
using Xunit;

namespace FDM.Client.Tests
{
    /// <summary>
    /// Joining this collection gives every test the same fixture instance and server, so tests here
    /// must not stop the server or alter the fixture's key.
    /// </summary>
    [Collection("FDM server")]
    public class KeyFileTests
    {
        private readonly FdmServerFixture fixture;

        public KeyFileTests(FdmServerFixture Fixture)
        {
            this.fixture = Fixture;
        }

        [Fact]
        public void DownloadsAKeyOnlyWithTheRightPasswordAndAPassPhrase()
        {
            KeyFile key = KeyFile.DownloadFromServer("127.0.0.1", this.fixture.Server.Port, FdmServerFixture.Username, FdmServerFixture.Password, FdmServerFixture.PassPhrase);
            // The key's URL is built from the host and port passed in, with an http scheme.
            Assert.Equal("http://127.0.0.1:" + this.fixture.Server.Port, key.GetURL());
            // The Begin/End pair must yield a key that points at the same URL as the synchronous
            // download.
            IAsyncResult ar = KeyFile.BeginDownloadFromServer("127.0.0.1", this.fixture.Server.Port, FdmServerFixture.Username, FdmServerFixture.Password, FdmServerFixture.PassPhrase, null, null);
            Assert.Equal(key.GetURL(), KeyFile.EndDownloadFromServer(ar).GetURL());

            KeyFile refused;
            // A wrong password makes the Try form return false with a null key instead of
            // throwing.
            Assert.False(KeyFile.TryDownloadFromServer("127.0.0.1", this.fixture.Server.Port, FdmServerFixture.Username, "wrong", FdmServerFixture.PassPhrase, out refused));
            Assert.Null(refused);
            // A pass phrase of only whitespace is refused with an ArgumentException.
            Assert.Throws<ArgumentException>(() => KeyFile.DownloadFromServer("127.0.0.1", this.fixture.Server.Port, FdmServerFixture.Username, FdmServerFixture.Password, " "));
        }

        [Fact]
        public void RenewsAKeyWithTheOldOneAndTheRenewedKeySigns()
        {
            KeyFile renewed = KeyFile.DownloadFromServer(this.fixture.Key, FdmServerFixture.PassPhrase);

            Assert.NotNull(renewed);
            // The renewed key's text form differs from the old key's.
            Assert.NotEqual(this.fixture.Key.ToString(), renewed.ToString());
            // Signing a sale with the renewed key must give no errors and a signature that is not
            // empty.
            PosEventSignResult result = FDMClient.CreateClient(renewed).HashAndSign(FdmServerFixture.NewSale());
            Assert.False(result.HasErrors);
            Assert.NotEmpty(result.Signature.Signature);
        }

        [Fact]
        public void SavedKeyLoadsBackOnlyWithItsPassPhrase()
        {
            string path = Path.GetTempFileName();
            try
            {
                // The key's ToString text is written as the whole file, and LoadFromFile reads
                // that text back.
                File.WriteAllText(path, this.fixture.Key.ToString());

                KeyFile loaded = KeyFile.LoadFromFile(path, FdmServerFixture.PassPhrase);
                Assert.Equal(this.fixture.Key, loaded);
                Assert.Equal(this.fixture.Key.GetURL(), loaded.GetURL());

                KeyFile refused;
                // The wrong pass phrase makes the Try form return false with a null key.
                Assert.False(KeyFile.TryLoadFromFile(path, "wrong pass phrase", out refused));
                Assert.Null(refused);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
