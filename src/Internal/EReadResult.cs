namespace zalvero.Common.Components.Utilities.Storage.Internal
{
    /// <summary>
    /// Result of reading a file: read, or why it failed.
    /// </summary>
    public enum EReadResult
    {
        error,
        timeout,
        read
    }
}
