/*
 * xUnit tests of the storage-info writer and reader, each test in its own temp folder. They cover
 * a round trip of every node value, a rewrite of an existing file, the lock a writer holds between
 * Open and Dispose, and missing or foreign files. The Write helper asserts the result of Open and
 * returns the tree Open left in Root.
 */
using System;
using System.IO;
using Xunit;
using zalvero.Common.Components.Utilities.Storage;
using zalvero.Common.Components.Utilities.Storage.Internal;
using zalvero.Common.Unmanaged.Utilities;

public class CStorageInfoTests : IDisposable
{
    readonly String m_strDir = Directory.CreateTempSubdirectory().FullName;
    String FileName { get { return Path.Combine(m_strDir, "StorageInfo.xml"); } }

    public void Dispose()
    {
        Directory.Delete(m_strDir, true);
    }

    static CStorageNode Node(String strName, CStorageNode pParent)
    {
        CStorageNode pNode = new CStorageNode();
        pNode.Name = strName;
        if (null != pParent) pParent.Children.Add(pNode);
        return pNode;
    }

    // Prints a tree with every value, one line a node
    static String Text(CStorageNode pNode, String strIndent = "")
    {
        // Times are printed in round-trip form, so they must come back to the tick; a node without
        // an id prints an empty field there.
        String s = strIndent + pNode.Dump() + "|" + pNode.HasChangedByGuardian + "|" + pNode.FileAccessType + "|" + (pNode.HasMeasID ? pNode.MeasID.Serialize() : "")
            + "|" + pNode.StartTime.ToString("O") + "|" + pNode.EndTime.ToString("O") + "|" + pNode.TriggerName + "|" + pNode.TriggerNumber + "\n";
        foreach (CStorageNode pChild in pNode.Children) s += Text(pChild, strIndent + "  ");
        return s;
    }

    CStorageNode Write(CStorageNode pRoot, EOpenResult eExpected)
    {
        using (CStorageInfoWriter cWriter = new CStorageInfoWriter(FileName, null))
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
        CStorageNode pRoot = Node("root", null);
        pRoot.Type = ENodeType.folder;
        pRoot.ChangedByGuardian = true;
        CStorageNode pMeas = Node("meas", pRoot);
        pMeas.Type = ENodeType.measure;
        pMeas.Path = "/data/meas";
        // This value has no name, so the round trip must keep bare numbers.
        pMeas.FileAccessType = (EFileAccessType)3;
        pMeas.MeasID = new CMeasID(Guid.NewGuid());
        pMeas.StartTime = new DateTime(2026, 12, 14, 8, 0, 0, 500);
        pMeas.EndTime = new DateTime(2026, 12, 14, 9, 0, 0);
        pMeas.TriggerName = "start";
        pMeas.TriggerNumber = 0;
        Node("raw", pMeas).Type = ENodeType.folder;
        // An unnamed node with no type set; its Dump must still match after reading.
        Node(null, pMeas);
        Node("second", pRoot);
        return pRoot;
    }

    [Fact]
    public void WrittenTreeIsReadBack()
    {
        CStorageNode pRoot = Tree();
        CStorageInfoReader cReader = new CStorageInfoReader(FileName);
        Assert.False(cReader.Exists);
        Write(pRoot, EOpenResult.create);
        Assert.True(cReader.Exists);

        Assert.Equal(EReadResult.read, cReader.Read());
        Assert.Equal(Text(pRoot), Text(cReader.Root));
        cReader.Clear();
        Assert.Equal(EReadResult.read, cReader.CopyRead());
        Assert.Equal(Text(pRoot), Text(cReader.Root));
        Assert.Single(Directory.GetFiles(m_strDir));
    }

    [Fact]
    public void ExistingFileIsUpdated()
    {
        CStorageNode pRoot = Tree();
        Write(pRoot, EOpenResult.create);
        CStorageNode pOld = Write(Tree(), EOpenResult.open);
        Assert.Equal(Text(pRoot), Text(pOld));

        // Removing meas makes second the first child; the checks below show that the rewritten
        // file follows the changed tree.
        pOld.Children[0].Remove();
        Node("third", pOld.Children[0]);
        Write(pOld, EOpenResult.open);
        CStorageInfoReader cReader = new CStorageInfoReader(FileName);
        Assert.Equal(EReadResult.read, cReader.Read());
        Assert.Equal("Name=second Type=unknown", cReader.Root.Children[0].Dump());
        Assert.Equal("Name=third Type=unknown", cReader.Root.Children[0].Children[0].Dump());
    }

    [Fact]
    public void OpenWriterLocksTheFile()
    {
        // The file must exist for the locking writer to report open rather than create.
        Write(Tree(), EOpenResult.create);
        using (CStorageInfoWriter cWriter = new CStorageInfoWriter(FileName, null))
        {
            Assert.Equal(EOpenResult.open, cWriter.Open(100));
            // While a writer is open, CopyRead waits on the lock just as Read does.
            Assert.Equal(EReadResult.timeout, new CStorageInfoReader(FileName).Read(100));
            Assert.Equal(EReadResult.timeout, new CStorageInfoReader(FileName).CopyRead(100));
            using (CStorageInfoWriter cOther = new CStorageInfoWriter(FileName, null))
            {
                // A second writer waits too and gives up with timeout.
                Assert.Equal(EOpenResult.timeout, cOther.Open(100));
            }
        }
        // The writer was disposed without Close and reading works again, so Dispose alone releases
        // the file.
        Assert.Equal(EReadResult.read, new CStorageInfoReader(FileName).Read(100));
    }

    [Fact]
    public void MissingOrForeignFileIsAnError()
    {
        CStorageInfoReader cReader = new CStorageInfoReader(FileName);
        // A missing file is an error, not a timeout.
        Assert.Equal(EReadResult.error, cReader.Read());
        Assert.Equal(EReadResult.error, cReader.CopyRead());
        // Well-formed XML with a root that the storage-info reader does not take.
        File.WriteAllText(FileName, "<zalveroMeasurement><Measurements/></zalveroMeasurement>");
        Assert.Equal(EReadResult.error, cReader.Read());
        Assert.Equal(EReadResult.error, cReader.CopyRead());
        // Failed reads leave no extra file in the folder.
        Assert.Single(Directory.GetFiles(m_strDir));
    }
}
