namespace zalvero.Common.Components.Utilities.Storage
{
    /// <summary>
    /// Type of a storage node. The storage-info file keeps it as its number (T).
    /// </summary>
    public enum ENodeType
    {
        unknown,
        measure,
        folder
    }
}
