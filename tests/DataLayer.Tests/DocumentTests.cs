/*
 * Runs the party and transaction document providers against SQLite. Images are added from a file
 * path or from bytes, listed by owner id with the most recently added first, and deleted. A second
 * test checks that GetDocument builds a document either from a path or from given bytes without
 * storing it.
 */
using DataLayer.DataProvider;
using Xunit;

namespace DataLayer.Tests
{
    public class DocumentTests : SqliteTest
    {
        /// <summary>
        /// Writes the three bytes 01 02 03, which the asserts below compare as the hex string
        /// "010203".
        /// </summary>
        private string WriteFile()
        {
            string path = Path.Combine(Folder, "photo.jpg");
            File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
            return path;
        }

        [Fact]
        public async Task PartyDocuments_AddFromFileAndBytes_ListNewestFirst_AndDelete()
        {
            var fromFile = await PartyDocumentProvider.AddImageAsync(WriteFile(), "p1");
            // The file name is null here, so the stored name is one the provider makes up; it must
            // start with "image_".
            var fromBytes = await PartyDocumentProvider.AddImageFromBytesAsync(new byte[] { 4 }, null, "p1", "c1");
            Assert.Equal(("photo.jpg", "p1", "010203"), (fromFile.FileName, fromFile.RefrenceId, Convert.ToHexString(fromFile.Data)));
            Assert.StartsWith("image_", fromBytes.FileName);

            var images = await PartyDocumentProvider.GetImagesAsync("p1");
            // fromBytes was added after fromFile and is listed first, which is the newest-first
            // order.
            Assert.Equal(new[] { fromBytes.Id, fromFile.Id }, images.Select(i => i.Id));
            Assert.Equal(new byte[] { 4 }, images[0].Data);
            // The query is by owner, so "p2", which owns nothing, gives an empty list.
            Assert.Empty(await PartyDocumentProvider.GetImagesAsync("p2"));

            await PartyDocumentProvider.DeleteImageAsync(fromFile);
            // The same image is deleted twice. The test passes only if the second call does not
            // throw and fromBytes is left untouched.
            await PartyDocumentProvider.DeleteImageAsync(fromFile);
            Assert.Equal(new[] { fromBytes.Id }, (await PartyDocumentProvider.GetImagesAsync("p1")).Select(i => i.Id));
        }

        [Fact]
        public async Task TransactionDocuments_AddFromFileAndBytes_ListNewestFirst_Delete_AndGetDocument()
        {
            var fromFile = await TransactionDocumentProvider.AddImageAsync(WriteFile(), "h1");
            var fromBytes = await TransactionDocumentProvider.AddImageFromBytesAsync(new byte[] { 4 }, "scan.png", "h1");
            Assert.Equal(("photo.jpg", "h1", "010203"), (fromFile.FileName, fromFile.RefrenceId, Convert.ToHexString(fromFile.Data)));
            Assert.False(string.IsNullOrEmpty(fromFile.Id));
            Assert.Equal(("scan.png", "h1"), (fromBytes.FileName, fromBytes.RefrenceId));

            var images = await TransactionDocumentProvider.GetImagesAsync("h1");
            Assert.Equal(new[] { fromBytes.Id, fromFile.Id }, images.Select(i => i.Id));
            await TransactionDocumentProvider.DeleteImageAsync(fromBytes);
            Assert.Equal(new[] { fromFile.Id }, (await TransactionDocumentProvider.GetImagesAsync("h1")).Select(i => i.Id));

            // When a path is given, the name and bytes come from the file; the passed byte 9 and
            // "unused.png" are ignored.
            var fromPath = TransactionDocumentProvider.GetDocument(null, WriteFile(), "h2", new byte[] { 9 }, "unused.png");
            Assert.Equal(("photo.jpg", "h2", "010203"), (fromPath.FileName, fromPath.TransactionHeadEntityId, Convert.ToHexString(fromPath.Data)));
            // With no path, the given bytes and file name are used as they are.
            var fromData = TransactionDocumentProvider.GetDocument(null, null, "h2", new byte[] { 9 }, "given.png");
            Assert.Equal(("given.png", "09"), (fromData.FileName, Convert.ToHexString(fromData.Data)));
            // GetDocument only builds the document, so "h2" still has no stored images.
            Assert.Empty(await TransactionDocumentProvider.GetImagesAsync("h2"));
        }
    }
}
