/*
 * Reads a measurement XML file into Root. Each Read or CopyRead overload hands the inherited
 * ReadNodes to CFileIORead and returns its result: read, timeout or error. Read parses the file
 * while holding it open, while CopyRead parses a temporary copy with the .~rd extension.
 * Parameterless overloads pass 40 ms, which CFileIORead turns into its minimum of two open
 * attempts (40 / 40 = 1, raised to 2).
 */
using System;
using zalvero.Common.Components.Utilities.Storage.Internal;

namespace zalvero.Common.Components.Utilities.Storage
{
    /////////////////////////////////// CMeasurementsInfoReader ////////////////////////////////////
    // Used by classes that read  info how how to access a measurement
    public class CMeasurementsInfoReader : zalvero.Common.Components.Utilities.Storage.CMeasurementsInfo
    {
        /// <summary>
        /// Only stores the name; the file is not touched until a read.
        /// </summary>
        public CMeasurementsInfoReader(String strFileName)
        {
            m_strFileName = strFileName;
        }

        // Opens an XML-file with storage information
        public EReadResult Read()
        {
            EReadResult eRead = EReadResult.error;
            eRead = zalvero.Common.Components.Utilities.Storage.Internal.CFileIORead.Read(m_strFileName, new Internal.ReadWriteNodes(ReadNodes), 40);
            return eRead;
        }

        public EReadResult Read(int TimeoutInMS )
        {
            EReadResult eRead = EReadResult.error;
            eRead = zalvero.Common.Components.Utilities.Storage.Internal.CFileIORead.Read(m_strFileName, new Internal.ReadWriteNodes(ReadNodes), TimeoutInMS );
            return eRead;
        }

        public EReadResult CopyRead()
        {
            EReadResult eRead = EReadResult.error;
            eRead = zalvero.Common.Components.Utilities.Storage.Internal.CFileIORead.CopyRead(m_strFileName, new Internal.ReadWriteNodes(ReadNodes), Extension_CopyReadTmpFile, 40);
            return eRead;
        }

        public EReadResult CopyRead(int TimeoutInMS)
        {
            EReadResult eRead = EReadResult.error;
            eRead = zalvero.Common.Components.Utilities.Storage.Internal.CFileIORead.CopyRead(m_strFileName, new Internal.ReadWriteNodes(ReadNodes), Extension_CopyReadTmpFile, TimeoutInMS);
            return eRead;
        }

        /// <summary>
        /// Re-exposes the protected base Exists publicly; it checks File.Exists on the stored name.
        /// </summary>
        public new Boolean Exists
		{
			get 
			{
				return base.Exists;
			}
		}
    }
}
