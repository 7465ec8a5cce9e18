/*
 * Adapts a network element into a row for the object-size listing, with an ID, a display name, a
 * type name, a size and a server status, plus text filtering. Unlike the feature row, it never
 * measures its own size: Size stays zero until SetSize supplies a value. Status is read lazily
 * from the element unless the constructor marked the element as deleted.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;
using Cyvovo.Beldalio.Forms.ObjectSizeWindow;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.Collections;

namespace Cyvovo.Novapoint.Forms.ObjectSizeWindow
{
    internal class NetElementSizeItem : IObjectSizeItem, ITextFilterable
    {
        public NetElementSizeItem(QuadriNetElementItem netElement, Boolean deleted)
        {
            m_NetElement = netElement;
            Id = new SpecialInteger(netElement.NetElementId);
            if (deleted)
                m_Status = QuadriItemServerState.Deleted;
        }
        public String CategoryName
            => Properties.Resources.NetworkCategory;

        public SpecialInteger Id { get; }

        public String Name
        {
            get
            {
                // Name is a fixed resource string chosen by element type: RefLink gets the link
                // name and every other type gets the node name, so filtering on Name matches those
                // labels rather than anything specific to the element.
                return m_NetElement.NetElementType == QuadriNetElementItemType.RefLink
                    ? Properties.Resources.RefLinkName : Properties.Resources.NodeName;
            }
        }

        public MemorySize Size
        {
            get { return m_Size; }
        }

        public void SetSize(UInt64 size)
        {
            m_Size.Value = size;
        }

        public String TypeName
            => m_NetElement.NetElementTypeItem.Name;

        public String Status
        {
            get
            {
                // The state is read once and then cached, so later changes to the element's state
                // are not reflected here.
                if (!m_Status.HasValue)
                    m_Status = m_NetElement.NetElementState;
                return m_Status.ToString();
            }
        }

        public Boolean ContainsText(String text)
        {
            StringComparison comparisonType = StringComparison.InvariantCultureIgnoreCase;
            return (Name.IndexOf(text, comparisonType) != -1) || (TypeName.IndexOf(text, comparisonType) != -1);
        }

        public Boolean ContainsWords(IEnumerable<String> words)
        {
            foreach (String word in words)
            {
                if (!ContainsText(word))
                    return false;
            }
            return true;
        }

        public IObjectBase Object
            => m_NetElement;

        private readonly QuadriNetElementItem m_NetElement;
        private MemorySize m_Size;
        private QuadriItemServerState? m_Status;
    }
}
