/*
 * Moves or copies one source file into a destination folder under a given name, replacing any file
 * already there. By default it then deletes every other file in that folder, leaving only the
 * named file. It also exposes fixed area and page names as constant strings.
 */
using System.Linq;
using System.IO;

namespace ElleRel.Helper
{
    /// <summary>
    /// Class that contains file attachment common functions like save or remove or get files
    /// </summary>
    public static class AttachmentHelper
    {
        #region"File Path and Area"

        public static void SaveRequestFile(string destinationPath, string sourceFile, string fileName,bool deleteUnnecessaryFile=true,bool copyFile=false)
        {
            if(!string.IsNullOrEmpty(fileName))
            {
                string copiedFileName = Path.Combine(destinationPath, fileName);
                // A missing source file is skipped without error, and no folder is created in that
                // case.
                if (File.Exists(sourceFile))
                {
                    if (!Directory.Exists(destinationPath))
                    {
                        Directory.CreateDirectory(destinationPath);
                    }
                    // The existing target is removed first because File.Move, and File.Copy
                    // without overwrite, fail when the destination already exists.
                    if (File.Exists(copiedFileName))
                    {
                        File.Delete(copiedFileName);
                    }
                    if(copyFile)
                    File.Copy(sourceFile, copiedFileName);
                    else
                     File.Move(sourceFile, copiedFileName);
                }
            }
            // The clean-up runs even when fileName is empty or the source file was missing. With a
            // null or empty fileName no file name matches it, so every file in the folder is
            // deleted.
            if (deleteUnnecessaryFile&&Directory.Exists(destinationPath))
            {
                foreach (FileInfo file in new DirectoryInfo(destinationPath).GetFiles().Where(file => fileName != file.Name))
                {
                    file.Delete();
                }
            }

        }

        public static string RecruitmentArea { get { return "Recruitment"; } }
        public static string RecruitRequiredFilePage { get { return "RecruitRequiredFile"; } }
        public static string InterviewResultPage { get { return "InterviewResult"; } }
        public static string PersonalDataPage { get { return "PersonalData"; } }
        public static string RecruitJobPage { get { return "RecruitJob"; } }
        public static string Positions { get { return "Positions"; } }

        #endregion "File Path and Area"

    }
}
