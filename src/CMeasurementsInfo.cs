/*
 * Converts between a storage tree and an XML measurement document. ReadNodes parses a stream into
 * a new root whose children are measurement nodes, each with folder nodes beneath it. WriteNodes
 * emits the same two-level layout from Root. Both work on a FileStream handed in by the caller and
 * leave it open. The derived reader and writer pass them as ReadWriteNodes delegates to the file
 * IO classes.
 */
using System;
using System.Xml;
using System.IO;
using zalvero.Common.Components.Utilities.Storage.Internal;

namespace zalvero.Common.Components.Utilities.Storage
{
    /////////////////////////////////// CMeasurementsInfo ////////////////////////////////////
    // Used by classes that read or write info how how to access this measurement
    public class CMeasurementsInfo : zalvero.Common.Components.Utilities.Storage.CStorageRoot
    {
        // Read all measurements and their folders from XML file
        protected void ReadNodes(FileStream fs)
        {
            XmlDocument doc = new XmlDocument();
            // Load parses the whole stream at once, so malformed XML throws here and the exception
            // goes to the caller.
            doc.Load(fs);

            // The tree is built under a fresh root and assigned to Root only at the end, so a
            // failure partway leaves the previous Root unchanged.
            CStorageNode pRoot = new CStorageNode();
            // If zalveroMeasurement or Measurements is missing, the indexer yields null and this
            // line throws.
            foreach (XmlNode xMeasurements in doc["zalveroMeasurement"]["Measurements"].ChildNodes)
            {
                // A CG directly under Measurements sets the root's flag; Boolean.Parse accepts the
                // True/False text that Boolean.ToString writes and throws on anything else.
                if ("CG" == xMeasurements.Name) pRoot.ChangedByGuardian = Boolean.Parse(xMeasurements.InnerText);
                // Every element other than Mx, including CG, stops here, so unknown elements are
                // ignored.
                if ("Mx" != xMeasurements.Name) continue;

                CStorageNode pChild = new CStorageNode();
                pChild.Type = ENodeType.measure;
                foreach (XmlNode x in xMeasurements.ChildNodes)
                {
                    switch (x.Name)
                    {
                        case "CG": pChild.ChangedByGuardian = Boolean.Parse(x.InnerText); break;
                        case "H": pChild.MeasID = CMeasID.Deserialize(x.InnerText); break;
                        case "N": pChild.Name = x.InnerText; break;
                        case "F": pChild.Path = x.InnerText; break;
                        // Dx holds the folder list; each D inside it becomes a folder node
                        // carrying only a Path, and any other element inside Dx is ignored.
                        case "Dx":
                            // Folders
                            foreach (XmlNode xD in x.ChildNodes)
                            {
                                if ("D" != xD.Name) continue;
                                CStorageNode pChildOfChild = new CStorageNode();
                                pChildOfChild.Type = ENodeType.folder;
                                pChildOfChild.Path = xD.InnerText;
                                // Children.Add also sets the folder's Parent to the measurement
                                // node.
                                pChild.Children.Add(pChildOfChild);
                            }
                            break;
                    }
                }
                pRoot.Children.Add(pChild);
            }
            Root = pRoot;
        }

        // Write all nodes to XML file
        protected void WriteNodes(FileStream fs)
        {
            XmlTextWriter xml = null;
            // With a null Root the method returns before any writer exists, so nothing is written
            // to the stream.
            try
            {
                // Check 
                if (null == Root) return;

                xml = new XmlTextWriter(fs, System.Text.Encoding.UTF8);

                // Create an XML document

                xml.WriteStartDocument(true);
                xml.WriteStartElement("", "zalveroMeasurement", "http://tempuri.org/zalveroMeasurement.xsd");

                xml.WriteStartElement("", "Measurements", null);

                // Optional: Changed by guardian flag <CG>
                if (Root.HasChangedByGuardian)
                {
                    // HasChangedByGuardian returns the flag itself, so CG is written only when it
                    // is true; a false flag is omitted and reads back as the default false.
                    xml.WriteElementString("CG", Root.ChangedByGuardian.ToString());
                }

                // Write measurement subnodes
                int i = 0;
                // Null entries and root children whose type is not measure are skipped, so they do
                // not survive a write and re-read.
                while (i < Root.Children.Count)
                {   
                    CStorageNode pChild = Root.Children[i];
                    if (null != pChild)
                    {
                        // Measurements
                        if (ENodeType.measure == pChild.Type)
                        {
                            xml.WriteStartElement("", "Mx", null);

                            // Optional flag <CG>
                            if (pChild.HasChangedByGuardian)
                            {
                                xml.WriteElementString("CG", pChild.ChangedByGuardian.ToString());
                            }


                            // Optional ID <H>
                            if (pChild.HasMeasID)
                            {
                                xml.WriteElementString("H", pChild.MeasID.Serialize());
                            }
                            // Optional Name <N>
                            if (pChild.HasName)
                            {
                                xml.WriteElementString("N", pChild.Name);
                            }
                            // Optional Folder <F>
                            if (pChild.HasPath)
                            {
                                xml.WriteElementString("F", pChild.Path);
                            }

                            // Folders
                            if (0 < pChild.Children.Count)
                            {
                                xml.WriteStartElement("", "Dx", null);
                                for (int ii = 0; ii < pChild.Children.Count; ii++)
                                {
                                    CStorageNode pChildOfChild = pChild.Children[ii];
                                    if ((null != pChildOfChild) && (ENodeType.folder == pChildOfChild.Type))
                                    {
                                        // Optional Dir <D>
                                        if (pChildOfChild.HasPath)
                                        {
                                            // A folder without a path writes nothing and is gone
                                            // after re-reading.
                                            xml.WriteElementString("D", pChildOfChild.Path);
                                        }
                                    }
                                }
                                xml.WriteEndElement();
                            }

                            xml.WriteEndElement();
                        }
                    }
                    i++;
                }

                // Finish XML
                xml.WriteEndElement();
                // Together with the previous call this closes Measurements and then
                // zalveroMeasurement.
                xml.WriteEndElement();

                xml.WriteEndDocument();
            }
            finally
            {
                // Clean up
                try
                {
                    if (null != xml)
                    {
                        // Flush pushes buffered output into the FileStream without closing the
                        // writer, so the stream stays open for its owner.
                        xml.Flush();
                        xml = null;
                    }
                }
                catch (Exception)
                {
                    // A failed flush fails the write
                    throw;
                }
            }
        }
    }
}
