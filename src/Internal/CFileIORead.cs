using System;
using System.IO;

namespace zalvero.Common.Components.Utilities.Storage.Internal
{
    /// <summary>
    /// Has no state. Opens a file for reading, trying again until a timeout while a writer holds
    /// it, and hands the stream, or that of a temporary copy, to a delegate that reads the nodes.
    /// </summary>
    class CFileIORead
    {
        public CFileIORead()
        {
        }

        // Read the file
        public static EReadResult Read(String strFileName, ReadWriteNodes delegateReadNodes, int iTimeoutInMS)
        {
            FileStream fs = null;
            try
            {
                // Number of retries to open the file, minimum of 2 (iTimeoutInMS near to 0)
                int nMaxTries = iTimeoutInMS / 40;
                if (2 > nMaxTries) nMaxTries = 2;

                for (int nTimeOutIdx = 0; nTimeOutIdx < nMaxTries && null == fs; nTimeOutIdx++)
                {
                    if (0 < nTimeOutIdx) System.Threading.Thread.Sleep(40);
                    try
                    {
                        fs = new FileStream(strFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    }
                    catch (IOException e) when (!(e is FileNotFoundException) && !(e is DirectoryNotFoundException))
                    {
                        // Locked by a writer, trying again until timeout
                    }
                }
                if (null == fs) return EReadResult.timeout;

                // Perform delegate method call to read the nodes
                delegateReadNodes(fs);
                return EReadResult.read;
            }
            catch (Exception)
            {
                return EReadResult.error;
            }
            finally
            {
                if (null != fs) fs.Dispose();
            }
        }

        // Read a temporary copy of the file, so the file itself is open only while it is copied
        public static EReadResult CopyRead(String strFileName, ReadWriteNodes delegateReadNodes, String strExtension, int iTimeoutInMS)
        {
            FileStream fsCopy = null;
            try
            {
                EReadResult eRet = Read(strFileName, delegate(FileStream fs)
                {
                    fsCopy = CFileIOHelper.CreateTmpFile(strFileName, strExtension, 1024);
                    fs.CopyTo(fsCopy);
                }, iTimeoutInMS);
                if (EReadResult.read != eRet) return eRet;

                fsCopy.Seek(0, SeekOrigin.Begin);
                delegateReadNodes(fsCopy);
                return eRet;
            }
            catch (Exception)
            {
                return EReadResult.error;
            }
            finally
            {
                if (null != fsCopy)
                {
                    fsCopy.Dispose();
                    File.Delete(fsCopy.Name);
                }
            }
        }
    }
}
