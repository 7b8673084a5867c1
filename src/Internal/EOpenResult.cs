namespace zalvero.Common.Components.Utilities.Storage.Internal
{
    /// <summary>
    /// Result of opening a file for writing: what was found, or why it failed.
    /// </summary>
    public enum EOpenResult
    {
        error,
        timeout,
        create,
        open
    }
}
