using System;

namespace zalvero.Common.Components.DataManager
{
    /// <summary>
    /// A point in time as a double: seconds since 1970-01-01 00:00:00. Value and DTValue give
    /// the same time, each set from the other.
    /// </summary>
    public class DmTime
    {
        private static readonly DateTime s_dtEpoch = new DateTime(1970, 1, 1);
        private Double m_fValue = 0.0;

        public Double Value
        {
            set
            {
                m_fValue = value;
            }
            get
            {
                return m_fValue;
            }
        }

        public DateTime DTValue
        {
            set
            {
                m_fValue = (value - s_dtEpoch).Ticks / (Double)TimeSpan.TicksPerSecond;
            }
            get
            {
                return s_dtEpoch.AddTicks((Int64)Math.Round(m_fValue * TimeSpan.TicksPerSecond));
            }
        }
    }
}
