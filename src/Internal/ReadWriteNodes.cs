using System.IO;

namespace zalvero.Common.Components.Utilities.Storage.Internal
{
    // Reads the nodes from, or writes them to, an open file
    delegate void ReadWriteNodes(FileStream fs);
}
