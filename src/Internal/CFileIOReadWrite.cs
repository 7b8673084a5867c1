using System;
using System.IO;

namespace zalvero.Common.Components.Utilities.Storage.Internal
{
    /// <summary>
    /// Owns one exclusive FileStream for reading and then rewriting a file. Call Open, then Write,
    /// then Close.
    /// </summary>
    class CFileIOReadWrite : IDisposable
    {
        private String m_strFileName = null;
        private String m_strFileNameACLTemplate = null;
        private FileStream m_fs = null;

        #region Construction
        public CFileIOReadWrite(String strFileName, String strFileNameACLTemplate )
        {
            m_strFileName = strFileName;


            
            m_strFileNameACLTemplate = strFileNameACLTemplate;


            // Search for a template file automatically if a given file name does not exist
            if( null == strFileNameACLTemplate || String.IsNullOrWhiteSpace(m_strFileNameACLTemplate) || (!File.Exists(m_strFileNameACLTemplate)))
            {
                // Try to find any file that has supposedly a correct ACL ...as a template file  
                m_strFileNameACLTemplate = Internal.CFileIOHelper.HackFindFileNameACLTemplate(m_strFileName);
            }
        }
        #endregion

        #region Open/Close

        // Open the file
        public EOpenResult Open(ReadWriteNodes delegateReadNodes, int iTimeoutInMS)
        {
            EOpenResult eRet = EOpenResult.error;

            // Is file handle is still alive? (Not exists or closed/disposed
            if (null != m_fs)
            {
                return eRet;
            }

            // Lock/Delete this file while writing...
            // tackle timeouts here to ensure operation

            // Set up a default timeout
            eRet = EOpenResult.timeout;

            try
            {
                // Number of retries to open the file
                int nMaxTries = iTimeoutInMS / 40;
                if (2 > nMaxTries) nMaxTries = 2;    //minimum of 2 (iTimeoutInMS near to 0)

                // Remove the read-only attribute on write
                try
                {
                    // Close sets ReadOnly, so it has to be cleared here or the ReadWrite open
                    // below would fail on every try.
                    if( true == File.Exists( m_strFileName ) )
                        File.SetAttributes(m_strFileName, File.GetAttributes(m_strFileName) & ~FileAttributes.ReadOnly);
                }
                catch( Exception )
                {
                }


                for (int nTimeOutIdx = 0; nTimeOutIdx < nMaxTries && null == m_fs; nTimeOutIdx++)
                {
                    // Wait a little to close previous (calling application might be closing right now...we don't know, 
                    // but we can even guard against read/write conflicts now
                    if (0 < nTimeOutIdx) System.Threading.Thread.Sleep(40);
                    try
                    {
                        // Try to open the file(=current timeout). Default timeout was already set (see upper level comments above)
                        m_fs = new FileStream(m_strFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None, 1024 * 4, FileOptions.WriteThrough);
                        // What has been opened/Created?
                        if (0 >= m_fs.Length) eRet = EOpenResult.create;
                        else eRet = EOpenResult.open;
                    }
                    catch (FileNotFoundException)
                    {
                        // Info-file not found, create it from the reference file
                        m_fs = Internal.CFileIOHelper.CreateNewFromTemplateFile(m_strFileName, m_strFileNameACLTemplate);
                        eRet = EOpenResult.create;
                    }
                    catch (Exception)
                    {
                        // Open Info-file failed, trying again until timeout
                    }
                }

                // Check if the file handle looks alright
                if (null == m_fs)
                {
                    // No stream could be opened before the timeout
                    eRet = EOpenResult.timeout;
                }
                else
                {

                    // Ensure the read/write pointer is at front
                    m_fs.Seek(0, SeekOrigin.Begin);
                    // Perform delegate method call to read the nodes, a created file has none
                    if (EOpenResult.open == eRet) delegateReadNodes(m_fs);


                }
            }
            
            catch (Exception)
            {
                // Reading failed: release the file and report it
                Close();
                eRet = EOpenResult.error;
            }
            return eRet;
        }

        // write the file
        public bool Write(ReadWriteNodes delegateWriteNodes)
        {
            try
            {
                if (null == m_fs)
                {
                    return false;
                }

                // Remove the read-only attribute on write
                try
                {
                    if (true == File.Exists(m_strFileName))
                        File.SetAttributes(m_strFileName, File.GetAttributes(m_strFileName) & ~FileAttributes.ReadOnly);
                }
                catch (Exception)
                {
                }

                // Set read write pointer to position zero 
                m_fs.Seek(0, SeekOrigin.Begin);
                // And truncate file
                m_fs.SetLength(0);

                // perform delegate writing
                delegateWriteNodes( m_fs );
            }

            catch (Exception)
            {
                return false;
            }
            return true;
        }

        // Close the file
        public void Close()
        {
            // Is the file handle still alive? (Not exists or closed/disposed)
            if (null != m_fs)
            {
                // Close and completely remove this instance, so we will always read current data from disc
                try
                {
                    m_fs.Close();
                    m_fs.Dispose();
                }
                catch (Exception)
                {
                    // ^^...does not matter, we have closed it already...
                }
                // Set to null even if Close threw, so a later Open can start again.
                m_fs = null;
            }

            // Before exiting, since we wrote the file (in previous Open() call) Set read-only & hidden bit immediately 
            // to ensure attributes are set so that we ensure a generic indicator of "something is here"
            if (null != m_strFileName)
            {
                try
                {
                    // Runs even when no stream was open. Both attributes are set each time and
                    // Open clears only ReadOnly.
                    File.SetAttributes(m_strFileName, File.GetAttributes(m_strFileName) | FileAttributes.ReadOnly | FileAttributes.Hidden);
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        #region IDisposable Members

        protected virtual void Dispose(bool bDisposing)
        {
            if (bDisposing)
            {
                // Close the file handle, no other operation of this class can be used afterwards
                Close();
                // And release all resources of this instance
                m_strFileName = null;
                m_strFileNameACLTemplate = null;
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
