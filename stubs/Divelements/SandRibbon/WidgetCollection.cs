// Stands in for Divelements SandRibbon: the child widgets of a parent widget.
namespace Divelements.SandRibbon
{
    /// <summary>The children of a parent widget; each added widget learns its parent.</summary>
    public class WidgetCollection : OwnedCollection<WidgetBase>
    {
        private readonly ParentWidgetBase m_Owner;

        internal WidgetCollection(ParentWidgetBase owner)
        {
            m_Owner = owner;
        }

        internal override void Attach(WidgetBase item)
        {
            item.ParentItem = m_Owner;
        }

        internal override void Detach(WidgetBase item)
        {
            item.ParentItem = null;
        }

        internal override void Changed()
        {
            m_Owner.ChildrenChanged();
        }
    }
}
