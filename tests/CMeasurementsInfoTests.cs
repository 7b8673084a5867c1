/*
 * xUnit tests of the measurements-info round trip. xUnit makes a new instance per test, so each
 * test gets its own temp folder, which is removed in Dispose. A tree of two measures, each with
 * two folders, is written through the Write helper, which asserts what Open reports and returns
 * the tree Open put in Root. Readers then load the file with Read and CopyRead, and the trees are
 * compared as strings built by Text.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using zalvero.Common.Components.Utilities.Storage;
using zalvero.Common.Components.Utilities.Storage.Internal;

public class CMeasurementsInfoTests : IDisposable
{
    readonly String m_strDir = Directory.CreateTempSubdirectory().FullName;
    String FileName { get { return Path.Combine(m_strDir, "MeasurementsInfo.xml"); } }

    public void Dispose()
    {
        Directory.Delete(m_strDir, true);
    }

    static CStorageNode Node(ENodeType eType, String strName, String strPath, CStorageNode pParent)
    {
        CStorageNode pNode = new CStorageNode();
        pNode.Type = eType;
        pNode.Name = strName;
        pNode.Path = strPath;
        if (null != pParent) pParent.Children.Add(pNode);
        return pNode;
    }

    // Prints the measurements of a tree, with their ids and folders
    static String Text(CStorageNode pRoot)
    {
        // Only the root's flag and each child's Dump, id, flag and folders go into the string, so
        // these are all the values the comparisons check.
        return pRoot.ChangedByGuardian + "\n" + String.Join("\n", pRoot.Children.Select(p => p.Dump() + " " + p.MeasID.Serialize() + " " + p.ChangedByGuardian
            + String.Concat(p.Children.Select(pFolder => " [" + pFolder.Dump() + "]"))));
    }

    CStorageNode Write(CStorageNode pRoot, EOpenResult eExpected)
    {
        using (CMeasurementsInfoWriter cWriter = new CMeasurementsInfoWriter(FileName, null))
        {
            Assert.Equal(eExpected, cWriter.Open(200));
            CStorageNode pOld = cWriter.Root;
            cWriter.Root = pRoot;
            Assert.True(cWriter.Write());
            cWriter.Close();
            return pOld;
        }
    }

    static CStorageNode Tree()
    {
        CStorageNode pRoot = Node(ENodeType.folder, "root", "/data", null);
        for (int i = 1; i <= 2; i++)
        {
            CStorageNode pMeas = Node(ENodeType.measure, "meas" + i, "/data/m" + i, pRoot);
            pMeas.MeasID = new CMeasID(Guid.NewGuid());
            Node(ENodeType.folder, null, "/data/m" + i + "/raw", pMeas);
            Node(ENodeType.folder, null, "/data/m" + i + "/out", pMeas);
        }
        // Only the second measure and the root are flagged, so a flag read back on the wrong node
        // changes the string.
        pRoot.Children[1].ChangedByGuardian = true;
        pRoot.ChangedByGuardian = true;
        return pRoot;
    }

    [Fact]
    public void MeasurementsAreReadBack()
    {
        CStorageNode pRoot = Tree();
        // The string is taken before the next node is added, so equal strings after reading show
        // that a folder directly under the root is not in the tree read back.
        String strExpected = Text(pRoot);
        Node(ENodeType.folder, "not a measurement", "/data/x", pRoot);
        CMeasurementsInfoReader cReader = new CMeasurementsInfoReader(FileName);
        Assert.False(cReader.Exists);
        Write(pRoot, EOpenResult.create);
        Assert.True(cReader.Exists);

        Assert.Equal(EReadResult.read, cReader.Read());
        Assert.Equal(strExpected, Text(cReader.Root));
        cReader.Clear();
        Assert.Equal(EReadResult.read, cReader.CopyRead());
        Assert.Equal(strExpected, Text(cReader.Root));
        // CopyRead leaves no file of its own beside the original.
        Assert.Single(Directory.GetFiles(m_strDir));
    }

    [Fact]
    public void ExistingFileIsUpdated()
    {
        CStorageNode pRoot = Tree();
        Write(pRoot, EOpenResult.create);
        CStorageNode pOld = Write(Tree(), EOpenResult.open);
        // A second write to the same file reports open, and the tree Open found is the one from
        // the first write.
        Assert.Equal(Text(pRoot), Text(pOld));

        pOld.Children[0].Remove();
        pOld.Children[0].Children[1].Path = "/data/m2/new";
        Write(pOld, EOpenResult.open);
        CMeasurementsInfoReader cReader = new CMeasurementsInfoReader(FileName);
        Assert.Equal(EReadResult.read, cReader.Read());
        Assert.Equal(Text(pOld), Text(cReader.Root));
        // The rewrite replaces the measurements rather than adding to them.
        Assert.Single(cReader.Root.Children);
    }
}
