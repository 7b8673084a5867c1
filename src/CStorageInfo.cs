using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using zalvero.Common.Unmanaged.Utilities;

namespace zalvero.Common.Components.Utilities.Storage
{
    /////////////////////////////////// CStorageInfo ////////////////////////////////////
    // Used by classes that read or write info how how to access this measurement
    public class CStorageInfo : zalvero.Common.Components.Utilities.Storage.CStorageRoot
    {
        // Write all nodes to XML file
        protected unsafe void WriteNodes(FileStream fs)
        {
            XmlTextWriter xml = null;
            try
            {
                // Check 
                if (null == Root) return;

                xml = new XmlTextWriter(fs, System.Text.Encoding.UTF8);

                // Create an XML document with the flat list of nodes
                xml.WriteStartDocument(true);
                xml.WriteStartElement("", "zalveroStorage", "http://tempuri.org/zalveroStorage.xsd");

                Int64 iNextId = 0;
                SerializeNode(Root, -1, &iNextId, xml);

                // Finish XML
                xml.WriteEndElement();
                xml.WriteEndDocument();
            }
            finally
            {
                // Flush, but leave the FileStream open: it is owned by CFileIOReadWrite.
                if (null != xml) xml.Flush();
            }
        }

        // Read all nodes from XML file and rebuild the tree from their Ids and parent Ids
        protected void ReadNodes(FileStream fs)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fs);

            List<CStorageNodeSerial> listSerial = new List<CStorageNodeSerial>();
            Dictionary<Int64, CStorageNode> dictNodes = new Dictionary<Int64, CStorageNode>();
            // A document that is not a storage-info one has no such element and fails here
            foreach (XmlNode xNx in doc["zalveroStorage"].ChildNodes)
            {
                if ("Nx" != xNx.Name) continue;
                CStorageNode pNode = new CStorageNode();
                Int64 iId = -1;
                Int64 iPId = -1;
                foreach (XmlNode x in xNx.ChildNodes)
                {
                    switch (x.Name)
                    {
                        case "CG": pNode.ChangedByGuardian = Boolean.Parse(x.InnerText); break;
                        case "T": pNode.Type = (ENodeType)Int32.Parse(x.InnerText); break;
                        case "I": iId = Int64.Parse(x.InnerText); break;
                        case "P": iPId = Int64.Parse(x.InnerText); break;
                        case "N": pNode.Name = x.InnerText; break;
                        case "F": pNode.Path = x.InnerText; break;
                        case "FA": pNode.FileAccessType = (EFileAccessType)Int32.Parse(x.InnerText); break;
                        case "H": pNode.MeasID = CMeasID.Deserialize(x.InnerText); break;
                        case "S": pNode.StartTime = CStorageNode.DmTimeFromString(x.InnerText); break;
                        case "E": pNode.EndTime = CStorageNode.DmTimeFromString(x.InnerText); break;
                        case "TN": pNode.TriggerName = x.InnerText; break;
                        case "TE": pNode.TriggerNumber = Int32.Parse(x.InnerText); break;
                    }
                }
                listSerial.Add(new CStorageNodeSerial(iPId, iId, pNode));
                dictNodes.Add(iId, pNode);
            }

            // A negative parent Id marks the root, the others are added to their parents in file order
            CStorageNode pRoot = null;
            foreach (CStorageNodeSerial pSerial in listSerial)
            {
                if (0 > pSerial.PId) pRoot = pSerial.Node;
                else dictNodes[pSerial.PId].Children.Add(pSerial.Node);
            }
            Root = pRoot;
        }

        // Serialize all nodes of document to XML
        protected unsafe static void SerializeNode(zalvero.Common.Components.Utilities.Storage.CStorageNode pNode, Int64 iPId, Int64* piNextId, XmlTextWriter pXTW)
        {
            // Writes the nodes as a flat list of Nx elements in pre-order. Each one carries its
            // own Id (I) and its parent's Id (P), so the reader can rebuild the tree from them.
            if (null != pNode)
            {
                // Remember a Id that is unique within this XML-document for each node.
                *piNextId += 1;
                // Ids come from a shared counter, so they stay unique across the whole document.
                // Example: if the counter starts at 0, the root gets 1, its first child 2, that
                // child's first child 3.
                Int64 iId = *piNextId;

                // Write node element <Nx>
                pXTW.WriteStartElement("", "Nx", null);

                // Write changed by guardian flag <CG>
                if (pNode.HasChangedByGuardian)
                {
                    pXTW.WriteElementString("CG", pNode.ChangedByGuardian.ToString());
                }

                // Write node type <T>
                if ( ENodeType.unknown != pNode.Type)
                {
                    pXTW.WriteElementString("T", ((Int32)pNode.Type).ToString());
                }

                // Write node Id <I>
                if ( 0 <= iId)
                {
                    pXTW.WriteElementString("I", iId.ToString());
                }

                // Write parent node Id <P>, a negative Id means no parent exists (root node)
                if (0 <= iPId)
                {
                    pXTW.WriteElementString("P", iPId.ToString());
                }

                // An optional name, human readable <N>
                if ( pNode.HasName)
                {
                    pXTW.WriteElementString("N", pNode.Name);
                }
                
                // Optional path <F>
                if ( pNode.HasPath )
                {
                    pXTW.WriteElementString("F", pNode.Path);
                }

                // Optional File access type <FA>
                if ( pNode.HasFileAccessType )
                {
                    pXTW.WriteElementString("FA", ((Int32)pNode.FileAccessType).ToString());
                }

                // Optional GUID <H>
                if ( pNode.HasMeasID )
                {
                    pXTW.WriteElementString("H", pNode.MeasID.Serialize());
                }

                // Optional Starttime <S>
                if ( pNode.HasStartTime )
                {
                    pXTW.WriteElementString("S", CStorageNode.StringFromDmTime(pNode.StartTime));
                }

                // Optional Endtime <E>
                if ( pNode.HasEndTime )
                {
                    pXTW.WriteElementString("E", CStorageNode.StringFromDmTime(pNode.EndTime));
                }

                // Optional TriggerName <TN>
                if ( pNode.HasTriggerName )
                {
                    pXTW.WriteElementString("TN", pNode.TriggerName);
                }

                // Optional TriggerEvent <TE>
                if ( pNode.HasTriggerNumber )
                {
                    pXTW.WriteElementString("TE", pNode.TriggerNumber.ToString());
                }
                // End Element <Nx>
                pXTW.WriteEndElement();

                // Write subnodes, examine all children
                int i=0;
                // The count is read again on each pass, so the loop sees children added or removed
                // during serialization.
                if (0 < pNode.Children.Count)
                {
                    do
                    {
                        zalvero.Common.Components.Utilities.Storage.CStorageNode pChild = pNode.Children[i];
                        if (null != pChild )
                        {
                            SerializeNode(pChild, iId, piNextId, pXTW);
                        }
                        i++;
                    } while (i < pNode.Children.Count);
                }
            }
        }
    }
}
