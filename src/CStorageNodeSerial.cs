using System;

using zalvero.Common.Components.Utilities.Storage;

namespace zalvero.Common.Components.Utilities.Storage
{
    // Node of a tree structure that is used to read the XML document and  store each nodes 
    // crucial data in a tree structure
    class CStorageNodeSerial
    {
        public Int64 Id;
        public Int64 PId;
        public zalvero.Common.Components.Utilities.Storage.CStorageNode Node;

        public CStorageNodeSerial( Int64 iPId, Int64 iId, zalvero.Common.Components.Utilities.Storage.CStorageNode pNode)
        {
            this.Id = iId;
            this.PId = iPId;
            this.Node = pNode;
        }
    }
}
