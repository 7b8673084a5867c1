/*
 * Holds the values of one storage node. Most values have a Has property that compares them with a
 * sentinel: null for strings and the measurement ID, DateTime.MinValue for times,
 * measfilemode_unknown for file access, and a negative number for the trigger number. Reset writes
 * these sentinels. The XML writers emit an element only when its Has property is true, so unset
 * values are left out and read back unset. ChangedByGuardian has no sentinel of its own.
 * CStorageInfo writes Type only when it is not unknown.
 */
using System;

namespace zalvero.Common.Components.Utilities.Storage
{
    /// <summary>
    /// The constructor is internal, so only this assembly creates instances; CStorageNode derives
    /// from this class and adds parent and child links.
    /// </summary>
    public class CStorageNodeValue : IDisposable
    {
        private zalvero.Common.Components.Utilities.Storage.ENodeType m_eType;     // Type of node
        private string m_strName;                                               // If != null, optional Name associated with this node in XML. Used by folders to show human readable text.
        private string m_strPath;                                               // If != null, optional path in file system associated with this node in XML
        /// <summary>
        /// Null means the node has no measurement ID; HasMeasID tests exactly that.
        /// </summary>
        private CMeasID m_cMeasID;                                              
        /// <summary>
        /// DateTime.MinValue stands for an unset start time, and the same holds for the end time
        /// below.
        /// </summary>
        private System.DateTime m_dtStartTime;
        private System.DateTime m_dtEndTime;
        private zalvero.Common.Unmanaged.Utilities.EFileAccessType m_eFileAccessType;
        private string m_strTriggerName;
        /// <summary>
        /// Negative means unset; Reset stores -1.
        /// </summary>
        private int m_nTriggerNumber;
        private bool m_bChangedByGuardian;

        public zalvero.Common.Components.Utilities.Storage.ENodeType Type
        {
            set 
            { 
                m_eType = value; 
            }
            get 
            { 
                return m_eType; 
            }
        }

        public System.Boolean HasName
        {
            get
            {
                // An empty string counts as set, so it is written as an empty N element rather
                // than omitted.
                return m_strName == null ? false : true;
            }
        }

        public System.String Name
        {
            set 
            { 
                m_strName = value; 
            }
            get 
            { 
                return m_strName; 
            }
        }

        public System.Boolean HasPath
        {
            get
            {
                return m_strPath == null ? false : true;
            }
        }

        public System.String Path
        {
            set 
            { 
                m_strPath = value; 
            }
            get 
            { 
                return m_strPath; 
            }
        }

        public System.Boolean HasMeasID
        {
            get
            {
                if (null == m_cMeasID) return false;
                else return true;
            }
        }

        public zalvero.Common.Components.Utilities.Storage.CMeasID MeasID
        {
            set 
            { 
                m_cMeasID = value; 
            }
            get 
            { 
                return m_cMeasID; 
            }
        }

        public System.Boolean HasStartTime
        {
            get
            {
                // A time stored as exactly MinValue counts as unset. DmTimeFromString also returns
                // MinValue when it cannot parse its input, so such a time reads back as unset.
                return (System.DateTime.MinValue == m_dtStartTime) ? false : true;
            }
        }

        public System.DateTime StartTime
        {
            set 
            { 
                m_dtStartTime = value; 
            }
            get 
            { 
                return m_dtStartTime; 
            }
        }

        public System.Boolean HasEndTime
        {
            get
            {
                return (System.DateTime.MinValue == m_dtEndTime) ? false : true;
            }
        }

        public System.DateTime EndTime
        {
            set 
            { 
                m_dtEndTime = value; 
            }
            get 
            { 
                return m_dtEndTime; 
            }
        }

        public System.Boolean HasFileAccessType
        {
            get
            {
                return (zalvero.Common.Unmanaged.Utilities.EFileAccessType.measfilemode_unknown == m_eFileAccessType) ? false : true;
            }
        }

        public zalvero.Common.Unmanaged.Utilities.EFileAccessType FileAccessType
        {
            set 
            { 
                m_eFileAccessType = value; 
            }
            get 
            { 
                return m_eFileAccessType; 
            }
        }

        public System.Boolean HasTriggerName
        {
            get
            {
                return m_strTriggerName == null ? false : true;
            }
        }

        public System.String TriggerName
        {
            set 
            { 
                m_strTriggerName = value; 
            }
            get 
            { 
                return m_strTriggerName; 
            }
        }

        public System.Boolean HasTriggerNumber
        {
            get
            {
                // Zero is a valid trigger number: -1 from Reset gives false, while 0 gives true
                // and is written.
                if ( 0 > m_nTriggerNumber ) return false;
                else return true;
            }
        }

        public System.Int32 TriggerNumber
        {
            set 
            { 
                m_nTriggerNumber = value; 
            }
            get 
            { 
                return m_nTriggerNumber; 
            }
        }

        public System.Boolean HasChangedByGuardian
        {
            get
            {
                // Returns the flag itself, so false and unset cannot be told apart and a false
                // flag is never serialized.
                return m_bChangedByGuardian;
            }
        }
        public System.Boolean ChangedByGuardian
        {
            set
            {
                m_bChangedByGuardian = value;
            }
            get
            {
                return m_bChangedByGuardian;
            }
        }

        /// <summary>
        /// Builds a one-line text of name, type, times and path, skipping each unset value. Type is
        /// always present, and the text starts with " Type=" when there is no name. The measurement
        /// ID, file access, trigger and guardian values are not included.
        /// </summary>
        public System.String Dump()
        {
            System.String s = "";

            if (null != m_strName)
                s += "Name="+m_strName;
            s+= " Type="+m_eType.ToString();
            if ( System.DateTime.MinValue != m_dtStartTime )
                s+= " StartTime="+m_dtStartTime.ToString();
            if ( System.DateTime.MinValue != m_dtEndTime )
                s+= " EndTime="+m_dtEndTime.ToString();
            if ( null!= m_strPath )
                s+= " Path="+m_strPath;

            return s;
        }
        // Constructor is internal by intention. Instances of this class must be 
        // managed by other classes and created only internally
        internal CStorageNodeValue()
        {
            // Reset puts the sentinels in place; without it the trigger number would default to 0
            // and count as set.
            Reset();
        }

        /// <summary>
        /// Clears only the values held here; the parent and children of a CStorageNode are not
        /// affected.
        /// </summary>
        internal void Reset()
        {
            m_eType = zalvero.Common.Components.Utilities.Storage.ENodeType.unknown;
            m_strName = null;
            m_strPath = null;
            m_cMeasID = null;
            m_dtStartTime = System.DateTime.MinValue;
            m_dtEndTime = System.DateTime.MinValue;
            m_eFileAccessType = zalvero.Common.Unmanaged.Utilities.EFileAccessType.measfilemode_unknown;
            m_nTriggerNumber = -1;
            m_strTriggerName = null;
            m_bChangedByGuardian = false;
        }
   
        protected virtual void Dispose(bool bDisposing)
        {
            if (bDisposing)
            {
                // Clean up 'managed' resources. Called only from Dispose()!
            }
        }
        public void Dispose()
        {
            // Runs the virtual Dispose(true), so a derived override can add cleanup, then
            // suppresses finalization.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
