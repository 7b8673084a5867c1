using System;
using System.IO;
using System.Diagnostics;

namespace zalvero.Common.Components.Utilities.Storage.Internal
{
    //Helper class
    class CFileIOHelper
    {
        // Create a file for temporary use
        public static FileStream CreateTmpFile(String strBaseFileName, String strExtension, Int32 nTrials)
        {
            FileStream fs = null;

            // Get process ID
            int processId = 0;
            try
            {
                // If the process ID cannot be read it stays 0, so names still follow the pattern.
                processId = Process.GetCurrentProcess().Id;
            }
            catch(Exception)
            {
            }


            // Create a filename with a running postfix
            int nPostIdx = 0;
            do
            {
                // Trial filename
                String strTmpFileName = strBaseFileName + "." + processId.ToString() + "." + nPostIdx.ToString() + strExtension;

                try
                {
                    // Try to create it
                    fs = new FileStream(strTmpFileName, FileMode.CreateNew, FileAccess.ReadWrite);
                    if (null != fs) break;
                }
                catch (Exception)
                {
                }

            }
            // Well, tried hard enough...
            while (nTrials > ++nPostIdx);

            return fs;
        }

        // Find any file beside the given one, whose access rights a new file may take, or null
        public static String HackFindFileNameACLTemplate(String strFileName)
        {
            try
            {
                String strFullName = Path.GetFullPath(strFileName);
                foreach (String strFile in Directory.GetFiles(Path.GetDirectoryName(strFullName)))
                {
                    if (strFile != strFullName) return strFile;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        // Create a new file for exclusive reading and writing with the access rights of the template
        // file, if there is one: on Unix these are its file mode
        public static FileStream CreateNewFromTemplateFile(String strFileName, String strFileNameACLTemplate)
        {
            FileStream fs = new FileStream(strFileName, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None, 1024 * 4, FileOptions.WriteThrough);
            if (!OperatingSystem.IsWindows() && File.Exists(strFileNameACLTemplate))
            {
                File.SetUnixFileMode(fs.SafeFileHandle, File.GetUnixFileMode(strFileNameACLTemplate));
            }
            return fs;
        }
    }
}
