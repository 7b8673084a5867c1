/*
 * Holds a measurement XML file for exclusive update through m_cFileIOReadWrite. Open reads any
 * existing nodes into Root via ReadNodes, Write truncates the file and writes Root via WriteNodes,
 * and Close releases the file. While the field is null, Open returns error, Write returns false
 * and Close does nothing.
 */
using System;
using zalvero.Common.Components.Utilities.Storage.Internal;

namespace zalvero.Common.Components.Utilities.Storage
{
    public partial class CMeasurementsInfoWriter : zalvero.Common.Components.Utilities.Storage.CMeasurementsInfo, IDisposable
    {
        private Internal.CFileIOReadWrite m_cFileIOReadWrite = null;

        public EOpenResult Open(int TimeoutInMS)
        {
            EOpenResult eOpenResult = EOpenResult.error;
            if (null == m_cFileIOReadWrite) return eOpenResult;
            eOpenResult = m_cFileIOReadWrite.Open(new Internal.ReadWriteNodes(ReadNodes), TimeoutInMS);
            return eOpenResult;
        }
        public Boolean Write()
        {
            Boolean bRet = false;
            if (null == m_cFileIOReadWrite) return bRet;
            bRet = m_cFileIOReadWrite.Write(new Internal.ReadWriteNodes(WriteNodes));
            return bRet;
        }
        public void Close()
        {
            if (null != m_cFileIOReadWrite) m_cFileIOReadWrite.Close();
        }


		/// <summary>
		/// Hides the base Root so the setter becomes public here, whereas the base setter is
		/// internal.
		/// </summary>
		public new virtual CStorageNode Root
		{
     		get 
			{
				return base.Root;
			}
			set 
			{
				base.Root = value;
			}
		}

        #region IDisposable Members

        /// <summary>
        /// ReleaseResources runs only when disposing is true, which Dispose() always passes.
        /// </summary>
        protected virtual void Dispose(Boolean bDisposing)
        {
            if (bDisposing)
            {
                // Clean up 'managed' resources. Called only from Dispose()!
                ReleaseResources();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize is called after cleanup so the runtime skips finalizing this
            // object.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
