/*
 * Checks how AttachmentHelper.SaveRequestFile puts an uploaded file into a request folder. Each
 * test gets its own empty uploads folder under the temp path and writes its sources with Upload.
 * Dispose removes the whole tree afterwards. The cases cover moving versus copying, replacing a
 * file of the same name, removing or keeping the other files, and an empty file name.
 */
using System;
using System.IO;
using Xunit;

namespace ElleRel.Helper.Tests
{
    public class AttachmentHelperTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each test instance keeps tests from sharing files.
        /// </summary>
        private readonly string uploads = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string requestFolder;

        public AttachmentHelperTests()
        {
            // The request folder is not created here, so the first test shows SaveRequestFile
            // creating it.
            requestFolder = Path.Combine(uploads, AttachmentHelper.RecruitmentArea, AttachmentHelper.PersonalDataPage, "15");
            Directory.CreateDirectory(uploads);
        }

        public void Dispose()
        {
            Directory.Delete(uploads, true);
        }

        private string Upload(string name, string text)
        {
            string path = Path.Combine(uploads, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void SaveRequestFileMovesIntoANewFolderAndCleansIt()
        {
            string source = Upload("upload.tmp", "new cv");

            AttachmentHelper.SaveRequestFile(requestFolder, source, "cv.pdf");

            // The source is gone, so by default the file is moved rather than copied.
            Assert.False(File.Exists(source));
            Assert.Equal("new cv", File.ReadAllText(Path.Combine(requestFolder, "cv.pdf")));
        }

        [Fact]
        public void SaveRequestFileReplacesTheSameNameAndDeletesTheOthers()
        {
            Directory.CreateDirectory(requestFolder);
            File.WriteAllText(Path.Combine(requestFolder, "cv.pdf"), "old cv");
            File.WriteAllText(Path.Combine(requestFolder, "old.pdf"), "old file");

            AttachmentHelper.SaveRequestFile(requestFolder, Upload("upload.tmp", "new cv"), "cv.pdf");

            // Only cv.pdf is left: the old file of the same name was replaced and old.pdf was
            // deleted.
            Assert.Equal(new[] { Path.Combine(requestFolder, "cv.pdf") }, Directory.GetFiles(requestFolder));
            Assert.Equal("new cv", File.ReadAllText(Path.Combine(requestFolder, "cv.pdf")));
        }

        [Fact]
        public void SaveRequestFileCopiesAndKeepsTheOthersWhenAsked()
        {
            Directory.CreateDirectory(requestFolder);
            File.WriteAllText(Path.Combine(requestFolder, "old.pdf"), "old file");
            string source = Upload("upload.tmp", "new cv");

            // With the fourth argument false and the fifth true, the source is kept and old.pdf
            // stays beside cv.pdf, giving 2 files.
            AttachmentHelper.SaveRequestFile(requestFolder, source, "cv.pdf", false, true);

            Assert.True(File.Exists(source));
            Assert.Equal(2, Directory.GetFiles(requestFolder).Length);
        }

        [Fact]
        public void SaveRequestFileWithoutANameEmptiesTheFolder()
        {
            Directory.CreateDirectory(requestFolder);
            File.WriteAllText(Path.Combine(requestFolder, "old.pdf"), "old file");

            AttachmentHelper.SaveRequestFile(requestFolder, Upload("upload.tmp", "new cv"), "");

            // An empty name saves nothing and still removes the files already in the folder.
            Assert.Empty(Directory.GetFiles(requestFolder));
        }
    }
}
