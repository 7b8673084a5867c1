/*
 * Tests the CStorageNode tree: Add and AddRange set Parent, CompareByName orders names, Remove
 * detaches a node, Dump prints it, and times convert to strings and back with either decimal
 * separator.
 */
using System;
using System.Collections.Generic;
using Xunit;
using zalvero.Common.Components.Utilities.Storage;

public class CStorageNodeTests
{
    static CStorageNode Node(String strName)
    {
        CStorageNode pNode = new CStorageNode();
        pNode.Name = strName;
        return pNode;
    }

    [Fact]
    public void TreeKeepsParentsAndSortsByName()
    {
        CStorageNode pRoot = Node("root");
        CStorageNode pB = Node("b");
        CStorageNode pA = Node("A");
        CStorageNode pUnnamed = Node(null);
        pRoot.Children.Add(pB);
        pRoot.Children.AddRange(new List<CStorageNode> { pA, pUnnamed });
        Assert.All(pRoot.Children, p => Assert.Same(pRoot, p.Parent));

        pRoot.Children.Sort(CStorageNode.CompareByName);
        // A null name sorts before any name.
        Assert.Equal(new[] { pUnnamed, pA, pB }, pRoot.Children);

        pA.Remove();
        Assert.Null(pA.Parent);
        Assert.Equal(new[] { pUnnamed, pB }, pRoot.Children);
        // Remove on a node without a parent leaves it and its children in place.
        pRoot.Remove();
        Assert.Equal(2, pRoot.Children.Count);

        pB.Type = ENodeType.folder;
        pB.Path = "/data/b";
        Assert.Equal("Name=b Type=folder Path=/data/b", pB.Dump());
    }

    [Fact]
    public void TimeStringsGiveTheTimeBack()
    {
        DateTime dt = new DateTime(2026, 12, 14, 8, 30, 15, 123);
        String strTime = CStorageNode.StringFromDmTime(dt);
        // The string is whole seconds, a point and nine decimals; reading it back may be off by up
        // to 1 ms.
        Assert.Matches(@"^\d+\.\d{9}$", strTime);
        Assert.Equal(dt, CStorageNode.DmTimeFromString(strTime), TimeSpan.FromMilliseconds(1));
        // The zalvero-formatted form, with a decimal comma
        Assert.Equal(dt, CStorageNode.DmTimeFromString(strTime.Replace('.', ',')), TimeSpan.FromMilliseconds(1));
    }

    [Fact]
    public void TimeStringInNoFormGivesMinValue()
    {
        // Text in neither form gives MinValue, not an exception.
        Assert.Equal(DateTime.MinValue, CStorageNode.DmTimeFromString("14.12.2026 08:30"));
    }
}
