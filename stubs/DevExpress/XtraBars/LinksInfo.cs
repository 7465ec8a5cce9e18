// Stands in for DevExpress: the designer's list of links of a bar or menu; each one added becomes a link.
using System.Collections.Generic;

namespace DevExpress.XtraBars
{
    public class LinksInfo : List<LinkPersistInfo>
    {
        private readonly BarItemLinkCollection m_links;

        internal LinksInfo(BarItemLinkCollection links)
        {
            m_links = links;
        }

        public new void AddRange(IEnumerable<LinkPersistInfo> infos)
        {
            foreach (var info in infos)
            {
                Add(info);
                info.AddTo(m_links);
            }
        }
    }
}
