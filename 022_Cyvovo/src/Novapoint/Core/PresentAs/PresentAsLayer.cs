using System.Collections.Generic;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// One layer of a drawing presented as DWG: the layer a render handler of the drawing rule draws on, with its
    /// lasting id, its default name (from the rule) and its name under each layer name schema.
    /// </summary>
    public class PresentAsLayer
    {
        /// <summary>
        /// Creates the layer of the render handler (null for a layer read back from a layer table file only).
        /// </summary>
        public PresentAsLayer(RenderHandlerProxy renderHandler)
        {
            RenderHandler = renderHandler;
            Schema2Name = new Dictionary<string, string>();
        }

        /// <summary>
        /// Gets the render handler that draws on this layer.
        /// </summary>
        public RenderHandlerProxy RenderHandler { get; }

        /// <summary>
        /// Gets or sets the id that keys the layer in the layer table file and in exported tables.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the name the layer has when no name schema is chosen.
        /// </summary>
        public string DefaultName { get; set; }

        /// <summary>
        /// Gets the layer's name by name schema.
        /// </summary>
        public Dictionary<string, string> Schema2Name { get; }

        /// <summary>
        /// Gets the layer's name in the name schema, empty when the schema names it not.
        /// </summary>
        public string GetName(string schema)
        {
            string name;
            return schema != null && Schema2Name.TryGetValue(schema, out name) ? name : string.Empty;
        }

        /// <summary>
        /// Gets how many objects the layer's render handler draws in the render manager's drawing.
        /// </summary>
        public int GetObjectCount(RenderManager renderManager)
        {
            if (RenderHandler == null || renderManager == null)
                return 0;
            DrawingObjects objects = renderManager.DrawingList.FindObjectsForRenderHandler(RenderHandler);
            return objects == null ? 0 : objects.ObjectsCount;
        }
    }
}
