using System.Collections.Generic;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// The layers a drawing rule presents as DWG (one a render handler) and the layer name schemas they are named
    /// under, as the layer mapping editor edits them and the DWG writer reads and saves them beside the drawing rule.
    /// </summary>
    public class PresentAsLayerTable
    {
        private readonly List<PresentAsLayer> m_layers = new List<PresentAsLayer>();
        private readonly List<string> m_nameSchemas = new List<string>();

        /// <summary>
        /// Gets the layers, in the order of the drawing rule's render handlers.
        /// </summary>
        public IList<PresentAsLayer> Layers => m_layers;

        /// <summary>
        /// Gets the names of the layer name schemas.
        /// </summary>
        public IList<string> NameSchemas => m_nameSchemas;

        /// <summary>
        /// Gets or sets the render manager whose drawing the layers count their objects in.
        /// </summary>
        public RenderManager RenderMgr { get; set; }

        public void AddLayer(PresentAsLayer layer)
        {
            m_layers.Add(layer);
        }

        public void ClearLayers()
        {
            m_layers.Clear();
        }

        /// <summary>
        /// Adds a name schema; a name already there is not added twice.
        /// </summary>
        public void AddNameSchema(string schema)
        {
            if (!m_nameSchemas.Contains(schema))
                m_nameSchemas.Add(schema);
        }

        public void ClearNameSchema()
        {
            m_nameSchemas.Clear();
        }

        /// <summary>
        /// Gets the layers by their id.
        /// </summary>
        public Dictionary<string, PresentAsLayer> CreateIndexByLayerId()
        {
            var index = new Dictionary<string, PresentAsLayer>();
            foreach (PresentAsLayer layer in m_layers)
            {
                if (!string.IsNullOrEmpty(layer.Id))
                    index[layer.Id] = layer;
            }
            return index;
        }
    }
}
