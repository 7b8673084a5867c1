namespace zalvero.Common.Components.Utilities.Storage.Internal
{
    /// <summary>
    /// Has no state and no members other than the constructor.
    /// </summary>
    class CFileIORead
    {
        public CFileIORead()
        {
        }
    }
}
