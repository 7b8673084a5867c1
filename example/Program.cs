/*
 * Builds a root folder node with two measure nodes, each with a raw and a processed folder, and
 * passes that one tree to both writers in turn. Each writer goes through Open, Root, Write and
 * Close inside a using block. Each reader is then asked twice, so the second tree printed for a
 * file is the one from CopyRead. Outcomes are printed and never checked, so the exit code is 0
 * whatever the writers or readers report.
 */
using System;
using System.IO;
using zalvero.Common.Components.Utilities.Storage;
using zalvero.Common.Components.Utilities.Storage.Internal;

// Writes a small tree as a storage-info and a measurements-info file into the given folder,
// reads both back with Read and CopyRead and prints the trees read.
class Program
{
    static int Main(string[] args)
    {
        // Without a folder argument the program stops with exit code 1 before touching the disk.
        if (1 > args.Length)
        {
            Console.WriteLine("Usage: Example <folder>");
            return 1;
        }
        Directory.CreateDirectory(args[0]);
        String strStorageFile = Path.Combine(args[0], "StorageInfo.xml");
        String strMeasurementsFile = Path.Combine(args[0], "MeasurementsInfo.xml");

        CStorageNode pRoot = new CStorageNode();
        pRoot.Name = "Session";
        pRoot.Type = ENodeType.folder;
        pRoot.Path = args[0];
        // Run i starts 10*i minutes after this base and ends 5 minutes later: run 1 spans +10 to
        // +15 minutes, run 2 spans +20 to +25.
        DateTime dtStart = new DateTime(2026, 12, 14, 8, 0, 0, 250);
        for (int i = 1; i <= 2; i++)
        {
            CStorageNode pMeas = new CStorageNode();
            pMeas.Name = "Run " + i;
            pMeas.Type = ENodeType.measure;
            pMeas.Path = Path.Combine(args[0], "run" + i);
            pMeas.MeasID = new CMeasID(Guid.NewGuid());
            pMeas.StartTime = dtStart.AddMinutes(10 * i);
            pMeas.EndTime = dtStart.AddMinutes(10 * i + 5);
            pMeas.TriggerName = "Trigger " + i;
            pMeas.TriggerNumber = i;
            foreach (String strFolder in new String[] { "raw", "processed" })
            {
                CStorageNode pFolder = new CStorageNode();
                pFolder.Name = strFolder;
                pFolder.Type = ENodeType.folder;
                pFolder.Path = Path.Combine(pMeas.Path, strFolder);
                pMeas.Children.Add(pFolder);
            }
            pRoot.Children.Add(pMeas);
        }
        Print("Written", pRoot, 0);

        using (CStorageInfoWriter cWriter = new CStorageInfoWriter(strStorageFile, null))
        {
            Console.WriteLine("Storage-info Open: " + cWriter.Open(1000));
            // Open can leave the tree already in the file in Root; assigning it here makes Write
            // store the new tree instead.
            cWriter.Root = pRoot;
            Console.WriteLine("Storage-info Write: " + cWriter.Write());
            cWriter.Close();
        }
        using (CMeasurementsInfoWriter cWriter = new CMeasurementsInfoWriter(strMeasurementsFile, null))
        {
            Console.WriteLine("Measurements-info Open: " + cWriter.Open(1000));
            cWriter.Root = pRoot;
            Console.WriteLine("Measurements-info Write: " + cWriter.Write());
            cWriter.Close();
        }

        CStorageInfoReader cStorageReader = new CStorageInfoReader(strStorageFile);
        // Arguments are evaluated left to right, so Read runs before Root is fetched and Print
        // shows the tree just read.
        Print("Storage-info Read: " + cStorageReader.Read(), cStorageReader.Root, 0);
        Print("Storage-info CopyRead: " + cStorageReader.CopyRead(), cStorageReader.Root, 0);
        CMeasurementsInfoReader cMeasurementsReader = new CMeasurementsInfoReader(strMeasurementsFile);
        Print("Measurements-info Read: " + cMeasurementsReader.Read(), cMeasurementsReader.Root, 0);
        Print("Measurements-info CopyRead: " + cMeasurementsReader.CopyRead(), cMeasurementsReader.Root, 0);
        return 0;
    }

    static void Print(String strTitle, CStorageNode pNode, int nDepth)
    {
        if (null != strTitle) Console.WriteLine(strTitle);
        if (null == pNode) return;
        // The indent is two spaces per level plus two: the root gets 2 spaces, a run 4 and its
        // folders 6.
        Console.WriteLine(new String(' ', 2 * nDepth + 2) + pNode.Dump());
        foreach (CStorageNode pChild in pNode.Children) Print(null, pChild, nDepth + 1);
    }
}
