// Stands in for DevExpress: a link as the designer writes it: the item and how its link is set.
namespace DevExpress.XtraBars
{
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, BarItemPaintStyle paintStyle) : this(item)
        {
            UserDefine = userDefine;
            PaintStyle = paintStyle;
        }

        public BarItem Item { get; private set; }

        public bool BeginGroup { get; private set; }

        public BarLinkUserDefines UserDefine { get; private set; }

        public BarItemPaintStyle PaintStyle { get; private set; }

        /// <summary>Adds the link this stands for to the links.</summary>
        internal void AddTo(BarItemLinkCollection links)
        {
            var link = links.Add(Item, BeginGroup);
            if (UserDefine == BarLinkUserDefines.PaintStyle) link.PaintStyle = PaintStyle;
        }
    }
}
