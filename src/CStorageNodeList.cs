using System.Collections;
using System.Collections.Generic;

namespace zalvero.Common.Components.Utilities.Storage
{
    /// <summary>
    /// A child list that sets Parent on each node it receives. Only Add and AddRange are hidden
    /// with "new", so a call through the List&lt;CStorageNode&gt; base type, or through Insert,
    /// skips setting Parent.
    /// </summary>
    [System.Reflection.DefaultMember("Item")]
    public class CStorageNodeList : List<CStorageNode>
    {
        private CStorageNode m_pMyNode; // Corresponding node that owns this list of children nodes

        // Constructor is internal by intention. Instances of this class must be 
        // managed by other classes and created only internally
        internal CStorageNodeList( CStorageNode pMyNode)
        {
            m_pMyNode = pMyNode;
        }

        // Add a single node to the end of this list of children nodes
        public virtual new void Add(zalvero.Common.Components.Utilities.Storage.CStorageNode pNode)
        {
            innerAdd(pNode);
        }

        // Add a collection of nodes to the end of this list of children nodes
        public virtual new void AddRange(IEnumerable<zalvero.Common.Components.Utilities.Storage.CStorageNode> listNodes)
        {
            innerAddRange(listNodes);
        }

        private void innerAdd(zalvero.Common.Components.Utilities.Storage.CStorageNode pNode)
        {
            // Parent is set before the node is stored, so a node taken from another list still
            // points to its old owner in that list's items.
            pNode.Parent = m_pMyNode; // Let this child know the corresponding node that owns this list of children nodes
            base.Add(pNode);
        }

        private void innerAddRange(IEnumerable<zalvero.Common.Components.Utilities.Storage.CStorageNode> listNodes)
        {
            // listNodes is enumerated twice, here and in base.AddRange. A sequence that gives
            // different items on each pass will leave Parent unset on some of them.
            foreach (CStorageNode pNode in listNodes )
            {
                pNode.Parent = m_pMyNode; // Let this child know the corresponding node that owns this list of children nodes
            }
            base.AddRange(listNodes);
        }
    }
}
