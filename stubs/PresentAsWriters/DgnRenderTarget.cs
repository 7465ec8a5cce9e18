// Stand-in for the native DGN writer (DgnRenderTarget, C++/CLI over the Teigha DGN database, which cannot be built
// here). It keeps the members our C# callers use. No DGN is written: the elements the DGN render handlers draw are
// written as plain text (a "dgn-text 1" header, then one line a level and one an element) so a result can be read back.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Novapoint.Core.PresentAs.Dgn
{
    /// <summary>
    /// The render target of a DGN file: its levels (one a drawing rule node and handler) and the elements drawn on them.
    /// </summary>
    public class DgnRenderTarget : IRenderTarget, IDisposable
    {
        private readonly List<string> m_levels = new List<string>();
        private readonly List<string> m_elements = new List<string>();
        private StringBuilder m_element;
        private int m_vertices;
        private string m_level;
        private string m_object;
        private CancelRendering m_CancelRendering;

        public string FileName;

        private Color m_bgColor;
        private bool m_useGemetryTypeAsSurfix;
        private bool m_is3dWindow;

        /// <summary>
        /// Makes the drawing of the file, its background colour and whether it is 3D.
        /// </summary>
        public bool Initialize(string dgnFileName, Color bgColor, bool useGemetryTypeAsSurfix, bool is3dWindow, QuadriModel model, RenderManager renderMgr)
        {
            if (string.IsNullOrWhiteSpace(dgnFileName))
                return false;
            FileName = dgnFileName;
            m_bgColor = bgColor;
            m_useGemetryTypeAsSurfix = useGemetryTypeAsSurfix;
            m_is3dWindow = is3dWindow;
            m_levels.Clear();
            m_elements.Clear();
            return true;
        }

        /// <summary>
        /// Writes the file.
        /// </summary>
        public void Close()
        {
            var text = new StringBuilder("dgn-text 1\n");
            text.AppendFormat(CultureInfo.InvariantCulture, "MODEL {0} {1}\n", m_is3dWindow ? "3D" : "2D", ColorTranslator.ToHtml(m_bgColor));
            foreach (string level in m_levels)
                text.Append("LEVEL ").Append(level).Append('\n');
            foreach (string element in m_elements)
                text.Append(element).Append('\n');
            File.WriteAllText(FileName, text.ToString(), Encoding.UTF8);
        }

        /// <summary>
        /// The level of a handler: its drawing rule node's text, followed by "_" and the handler's name when the options ask.
        /// </summary>
        public string getLevelName(IRenderHandler renderHandler)
        {
            var handler = renderHandler as RenderHandlerBase;
            string name = handler != null && handler.DrawingRuleNode != null ? handler.DrawingRuleNode.Text : null;
            if (string.IsNullOrWhiteSpace(name))
                name = "Default";
            if (m_useGemetryTypeAsSurfix)
                name += "_" + renderHandler.Name;
            return name.Trim().Replace(' ', '_');
        }

        /// <summary>
        /// The elements drawn next belong to this handler's level and this object.
        /// </summary>
        public void BeginObject(IRenderHandler renderHandler, IObjectItem item)
        {
            m_level = getLevelName(renderHandler);
            if (!m_levels.Contains(m_level))
                m_levels.Add(m_level);
            m_object = (item != null ? item.ToString() : string.Empty).Replace(' ', '_');
        }

        /// <summary>
        /// Starts an element of the kind the primitive draws.
        /// </summary>
        public void BeginElement(DrawPrimitiveType primitiveType)
        {
            string kind;
            switch (primitiveType)
            {
                case DrawPrimitiveType.POINTS:
                case DrawPrimitiveType.POINTS_INDEXED:
                    kind = "POINT";
                    break;
                case DrawPrimitiveType.POLYGON:
                case DrawPrimitiveType.LineLoop:
                    kind = "SHAPE";
                    break;
                case DrawPrimitiveType.TRIANGLE:
                case DrawPrimitiveType.INDEXED_TRIANGLE:
                case DrawPrimitiveType.TRIANGLE_STRIP:
                case DrawPrimitiveType.QUAD_STRIP:
                    kind = "MESH";
                    break;
                case DrawPrimitiveType.TEXT:
                    kind = "TEXT";
                    break;
                default:
                    kind = "LINE";
                    break;
            }
            m_element = new StringBuilder(kind).Append(' ').Append(m_level ?? "Default").Append(' ').Append(m_object ?? string.Empty);
            m_vertices = 0;
        }

        /// <summary>
        /// Adds a vertex to the element (its height dropped in a 2D model).
        /// </summary>
        public void Vertex(double x, double y, double z)
        {
            if (m_element == null)
                return;
            m_element.AppendFormat(CultureInfo.InvariantCulture, " {0:0.###},{1:0.###},{2:0.###}", x, y, m_is3dWindow ? z : 0.0);
            m_vertices++;
        }

        /// <summary>
        /// Ends the element; one without vertices is not written. A text is written at its point.
        /// </summary>
        public void EndElement(string text = null)
        {
            if (m_element != null && m_vertices > 0)
                m_elements.Add(text == null ? m_element.ToString() : m_element.Append(' ').Append(text).ToString());
            m_element = null;
        }

        #region IRenderTarget Members
        public virtual CancelRendering CancelRendering
        {
            get { return m_CancelRendering ?? (m_CancelRendering = new DefaultCancelRenderingImpl()); }
        }

        public virtual ViewportBase Viewport { get; set; }

        public virtual DrawingArea DrawingArea { get; set; }

        public IDrawingCache DrawingCacheRegister => null;

        public virtual void BeginRendering()
        {
        }

        public virtual void EndRendering()
        {
        }
        #endregion

        public void Dispose()
        {
        }
    }
}
