using System;

namespace zalvero.Common.Components.Utilities.Storage
{
    public partial class CStorageInfoWriter
    {
        #region Construction
        // The file is locked from Open to Close. A new file takes the access rights of
        // strFileNameACLTemplate, or of a file found beside it if that is null or missing.
        public CStorageInfoWriter(String strFileName, String strFileNameACLTemplate)
        {
            m_strFileName = strFileName;
            m_cFileIOReadWrite = new Internal.CFileIOReadWrite(strFileName, strFileNameACLTemplate);
        }
        #endregion

        // Close the file and release it
        private void ReleaseResources()
        {
            if (null != m_cFileIOReadWrite)
            {
                m_cFileIOReadWrite.Dispose();
                m_cFileIOReadWrite = null;
            }
        }
    }
}
