namespace zalvero.Common.Components.Utilities.Storage
{
    /// <summary>
    /// Hierarchical depth up to which nodes are processed in XML.
    /// </summary>
    public enum EDepth
    {
        all
    }
}
