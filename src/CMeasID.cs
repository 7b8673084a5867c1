using System;

namespace zalvero.Common.Components.Utilities.Storage
{
    /// <summary>
    /// Optional ID of a measurement: a GUID, kept in the XML files as its text (H).
    /// </summary>
    public class CMeasID
    {
        private Guid m_guid;

        public CMeasID(Guid guid)
        {
            m_guid = guid;
        }

        public String Serialize()
        {
            return m_guid.ToString();
        }

        // The way back from the text that Serialize writes
        public static CMeasID Deserialize(String strSerialized)
        {
            return new CMeasID(Guid.Parse(strSerialized));
        }
    }
}
