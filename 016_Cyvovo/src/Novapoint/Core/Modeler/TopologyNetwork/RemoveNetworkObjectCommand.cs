using System;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork
{
    /// <summary>
    /// Removes one object of the road network from its model: a feature, a net element (a ref link loses the
    /// features located on it first) or a ref link part. The model's content before the removal is kept as an undo
    /// step, which <see cref="Undo"/> puts back.
    /// </summary>
    public class RemoveNetworkObjectCommand : TopologyNetworkCommand
    {
        private readonly QuadriBaseObjectItem m_Item;

        public RemoveNetworkObjectCommand(QuadriFeatureItem feature)
            : this((QuadriBaseObjectItem)feature)
        {
        }

        public RemoveNetworkObjectCommand(QuadriNetElementItem netElement)
            : this((QuadriBaseObjectItem)netElement)
        {
        }

        public RemoveNetworkObjectCommand(QuadriRefLinkPart refLinkPart)
            : this((QuadriBaseObjectItem)refLinkPart)
        {
        }

        private RemoveNetworkObjectCommand(QuadriBaseObjectItem item)
        {
            if (null == item)
            {
                throw new ArgumentNullException("item");
            }
            m_Item = item;
        }

        /// <summary>
        /// The model of the object removed.
        /// </summary>
        protected override QuadriModel Model
        {
            get { return m_Item.Model; }
        }

        /// <summary>
        /// Removes the object.
        /// </summary>
        protected override void Apply(nvdb.ProjectData project)
        {
            ((IDeletableObject)m_Item).Delete();
        }
    }
}
