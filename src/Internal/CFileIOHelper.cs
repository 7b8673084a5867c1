using System;
using System.IO;
using System.Diagnostics;

namespace zalvero.Common.Components.Utilities.Storage.Internal
{
    //Helper class
    class CFileIOHelper
    {
        // Create a file for temporary use
        public static FileStream CreateTmpFile(String strBaseFileName, String strExtension, Int32 nTrails)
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
            while (1024 * 1024 > nPostIdx++);

            return fs;
        }
    }
}
