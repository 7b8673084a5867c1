using System;

namespace zalvero.Common.Components.Utilities.Storage
{
    // 
    /// <summary>
    /// Keeps the root element of the storage information tree. Hosts a
    /// a file name and a hierarchial depth (only nodes up to this depth are processed
    /// in XML)
    ///
	/// Nodes with several children are useful for call stacks of once triggered measurements, etc.
	///
    /// </summary>

    public class CStorageRoot
	{
        protected string m_strFileName = null;
        protected EDepth m_eDepth;
        private CStorageNode m_pRoot = null;   // Root node of the tree

		// Constructor
		protected CStorageRoot()
		{
			m_pRoot = null;
            m_eDepth = EDepth.all;
		}

        protected string FileName
        {
            set
            {
                m_strFileName = value;
            }
            get
            {
                return m_strFileName;
            }
        }

        protected EDepth Depth
        {
            set
            {
                m_eDepth = value;
            }
            get
            {
                return m_eDepth;
            }
        }

        /// <summary>
        /// Checks the file at the moment of the call. A null file name gives false, not an
        /// exception.
        /// </summary>
        protected Boolean Exists
        {
            get 
            {
                return System.IO.File.Exists(m_strFileName );
            }
        }

        /// <summary>
        /// Extension of the temporary copy used by the CopyRead methods.
        /// </summary>
        public string Extension_CopyReadTmpFile {
            get { return ".~rd"; }
        }

        // Clear the tree structure without deleting the object itself
        public void Clear()
        {
            m_pRoot = null;
        }

        public virtual CStorageNode Root
        {
            get
            {
                return m_pRoot;
            }
            internal set
            {
                m_pRoot = value;
            }
        }
    }
}
