using System.Collections.Generic;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;

/// <summary>
/// Orders picked objects for the network context menus: reference links before any other object, each group in
/// the objects' own order.
/// </summary>
public class RefLinkFirstComparator : Comparer<SelectedItemBase>
{
    public override int Compare(SelectedItemBase x, SelectedItemBase y)
    {
        bool xIsRefLink = x.ObjectItem is QuadriRefLink;
        bool yIsRefLink = y.ObjectItem is QuadriRefLink;
        if (xIsRefLink != yIsRefLink)
        {
            return xIsRefLink ? -1 : 1;
        }
        return x.ObjectItem.CompareTo(y.ObjectItem);
    }
}
