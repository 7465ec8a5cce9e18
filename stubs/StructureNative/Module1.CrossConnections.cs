// Stand-in for the native tunnel structure library: a cross connection group's connections as the
// CrossConnectionGroup wrapper in 058_structure calls them. The group keeps its connections in a
// list of its NativeRecord, in the order they were added.
using System;
using System.Collections.Generic;
using System.Linq;
using CyvoVo.Novapoint.DomainSupport.Structure;

public unsafe partial class Module1
{
    /// <summary>CCrossConnectionGroup.GetNCrossConnections</summary>
    public static int kal(CCrossConnectionGroup* @this) => CrossConnections(@this).Count;

    /// <summary>CCrossConnectionGroup.GetCrossConnectionAt: in the order added; null outside the group.</summary>
    public static CBaseCrossConnection* kak(CCrossConnectionGroup* @this, int index) => kak(@this, index, CrossConnectionSortSequence_e.CROSSCONNECTION_SORTSEQUENCE_DEFAULT);

    /// <summary>CCrossConnectionGroup.GetCrossConnectionAt, the index counted in the order given.</summary>
    public static CBaseCrossConnection* kak(CCrossConnectionGroup* @this, int index, CrossConnectionSortSequence_e sequence)
    {
        List<IntPtr> sorted = Sorted(@this, sequence);
        return index < 0 || index >= sorted.Count ? null : (CBaseCrossConnection*)sorted[index];
    }

    /// <summary>CCrossConnectionGroup.RemoveCrossConnection: takes off and frees the connection at the index in the order given.</summary>
    public static bool kam(CCrossConnectionGroup* @this, int index, CrossConnectionSortSequence_e sequence)
    {
        CBaseCrossConnection* connection = kak(@this, index, sequence);
        if (connection == null)
            return false;
        CrossConnections(@this).Remove((IntPtr)connection);
        NativeHeap.Delete(connection);
        return true;
    }

    /// <summary>CCrossConnectionGroup.AddCrossConnection: a new connection at the end of the group.</summary>
    public static CBaseCrossConnection* kaj(CCrossConnectionGroup* @this)
    {
        CBaseCrossConnection* connection = NativeRecord.New<CBaseCrossConnection>();
        CrossConnections(@this).Add((IntPtr)connection);
        return connection;
    }

    private static List<IntPtr> Sorted(CCrossConnectionGroup* group, CrossConnectionSortSequence_e sequence)
    {
        List<IntPtr> connections = CrossConnections(group);
        Func<IntPtr, double> chainage = connection => NativeRecord.Get<double>((void*)connection, "Chainage");
        switch (sequence)
        {
            case CrossConnectionSortSequence_e.CROSSCONNECTION_SORTSEQUENCE_CHAINAGE_ASCENDING:
                return connections.OrderBy(chainage).ToList();
            case CrossConnectionSortSequence_e.CROSSCONNECTION_SORTSEQUENCE_CHAINAGE_DESCENDING:
                return connections.OrderByDescending(chainage).ToList();
            default:
                return new List<IntPtr>(connections);
        }
    }

    private static List<IntPtr> CrossConnections(CCrossConnectionGroup* group)
    {
        if (!NativeRecord.Has(group, "CrossConnections"))
            NativeRecord.Set(group, "CrossConnections", new List<IntPtr>());
        return NativeRecord.Get<List<IntPtr>>(group, "CrossConnections");
    }
}
