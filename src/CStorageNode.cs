using System;
using zalvero.Common.Components.DataManager;
using System.Globalization;

namespace zalvero.Common.Components.Utilities.Storage
{
    /////////////////////////////////// CStorageNode ////////////////////////////////////
    /// <summary>
    /// Nodes with several children are useful for call stacks of once triggered measurements, etc.
    /// 
    /// Class it designed as a handle to a node.
    /// </summary>

    public class CStorageNode : zalvero.Common.Components.Utilities.Storage.CStorageNodeValue
    {
        /// <summary>
        /// Back link used by Remove. It is set by CStorageNodeList when the node is added.
        /// </summary>
        private zalvero.Common.Components.Utilities.Storage.CStorageNode m_pParent;  // Points to parent node that contains this node
        private zalvero.Common.Components.Utilities.Storage.CStorageNodeList m_plistChildren;    // List of
//                                              //children nodes that belong to this node

        public CStorageNode()
        {
            m_plistChildren = new zalvero.Common.Components.Utilities.Storage.CStorageNodeList(this);
        }

        public zalvero.Common.Components.Utilities.Storage.CStorageNode Parent
        {
            get
            {
	            return m_pParent;
            }
            internal set
            {
                m_pParent = value;
            }
        }

        /// <summary>
        /// Read-only reference. Callers change the list itself and never replace it.
        /// </summary>
        public zalvero.Common.Components.Utilities.Storage.CStorageNodeList Children
        {
            get
            {
                return m_plistChildren;
            }
        }

        // Remove this node from its parent's collection
        public void Remove()
        {
            // The parent is read into a local before the list is modified. For a root node, or a
            // node already removed, this does nothing.
            CStorageNode pParent = m_pParent;
            if ( null != pParent )
            {
                pParent.m_plistChildren.Remove(this);
                m_pParent = null;
            }
        }

        /// <summary>
        /// Comparison for sorting. Null names sort first and names compare case-insensitively in
        /// the invariant culture. If either node is null the result is 0, so null nodes count as
        /// equal to anything.
        /// </summary>
        public static Int32 CompareByName(CStorageNode p1, CStorageNode p2)
        {
            if ((null != p1) && (null != p2))
            {
                if ((null == p1.Name) && (null == p2.Name)) return 0;
                if (null == p1.Name) return -1;
                if (null == p2.Name) return 1;
                return String.Compare(p1.Name, p2.Name, StringComparison.InvariantCultureIgnoreCase);
            }
            return 0;
        }
        
        /// <summary>
        /// Accepts either a plain invariant-culture double or the CimcFormatter format. If neither
        /// parses, it returns DateTime.MinValue, which HasStartTime and HasEndTime treat as "not
        /// set".
        /// </summary>
        public static DateTime DmTimeFromString(String strSerializedDmTime)
        {
            DateTime dt = DateTime.MinValue;
            Double fZalveroTime = 0.0;
            String strEncoding = "";

            // First assume, that the string contains a normal double
            if (Double.TryParse(strSerializedDmTime, NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out fZalveroTime))
            {
                DmTime dmtime = new DmTime();
                dmtime.Value = fZalveroTime;
                dt = dmtime.DTValue;
            }
            else
            {
		        // Assume that the string is zalveroFormatted
                if (CimcFormatter.GetDouble(strSerializedDmTime, ref fZalveroTime, ref strEncoding))
                {
                    DmTime dmtime = new DmTime();
                    dmtime.Value = fZalveroTime;
                    dt = dmtime.DTValue;
                }
            }
	        return dt;
        }

        public static String StringFromDmTime(DateTime cDateTime)
        {
	        DmTime cDmTime = new DmTime();
	        cDmTime.DTValue = cDateTime;
	        double fZalveroTime = cDmTime.Value;
	        // Nine decimals. The comma replacement forces a '.' decimal separator when the current
	        // culture uses a comma, so DmTimeFromString can read the value back with the invariant
	        // culture.
	        return String.Format("{0:0.000000000}",fZalveroTime).Replace(',','.');
        }
    }
}
