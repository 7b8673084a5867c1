namespace zalvero.Common.Unmanaged.Utilities
{
    /// <summary>
    /// How a measurement file is accessed. Only "unknown" (not set) is named; other values are
    /// kept as their numbers (FA).
    /// </summary>
    public enum EFileAccessType
    {
        measfilemode_unknown
    }
}
