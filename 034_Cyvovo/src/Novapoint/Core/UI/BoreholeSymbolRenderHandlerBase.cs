/*
 * Draws a borehole as an image symbol. A helper method, found by reflection, gives each feature an
 * icon file path, and the path selects a sub-handler. Each distinct icon gets one
 * SymbolRenderHandlerBase per rendering pass, created lazily in Render, sized from the image's
 * aspect ratio and begun on the render target that BeginRendering stored. EndRendering ends and
 * discards those handlers, so the next pass creates them again. Loaded images stay cached per path
 * for the handler's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.UI;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Reflection;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Base class for borehole symbol render handlers
    /// </summary>
    public abstract class BoreholeSymbolRenderHandlerBase : RenderHandlerBase, IDrawPrimitive
    {
        public BoreholeSymbolRenderHandlerBase()
            : base()
        {
            // Created before the try block, so the dictionary exists even if the reflection lookup
            // throws.
            m_SymbolRenderHandlersBySymbol = new Dictionary<string, SymbolRenderHandlerBase>();
            var isSucceeded = false;
            try
            {
                if (null == GetImageFromBoreholeFeatureFn)
                {
                    GetImageFromBoreholeFeatureFn = Type.GetType("Cyvovo.Novapoint.Core.UI.GeoSuiteBoreholeHelper, Novapoint.Core.UI.GeoSuiteRenderHandlers").GetMethod("GetImageFromBoreholeFeature");
                }
                isSucceeded = true;
            }
            finally
            {
                if (!isSucceeded)
                    base.Dispose(true);
            }
        }
        protected DrawingAttributes m_DrawingAttrs;
        private static MethodBase GetImageFromBoreholeFeatureFn = null;
        /// <summary>
        /// Loaded images keyed by file path. Created on first use and never cleared, so each file
        /// is read from disk at most once.
        /// </summary>
        private Dictionary<string, Image> m_Images;
        /// <summary>
        /// One handler per icon path, valid only between BeginRendering and EndRendering.
        /// </summary>
        private readonly Dictionary<string, SymbolRenderHandlerBase> m_SymbolRenderHandlersBySymbol;
        private double m_SymbolSize = 0.0;
        private double m_PointSize = 0.0;
        /// <summary>
        /// Kept so that handlers created later, during Render, can be begun on the same target.
        /// </summary>
        private IRenderTarget m_RenderTarget = null;

        /*******************************************************************************
          Methods
          =======
          ******************************************************************************/

        protected abstract SymbolRenderHandlerBase createSymbolRenderHandler();

        /*******************************************************************************
          Overrides
          =========
          ******************************************************************************/

        #region Access

        public override string Name
        {
            get
            {
                return "BoreholeSymbol";
            }
        }

        public override DrawingAttributes DrawingAttributes
        {
            get
            {
                return m_DrawingAttrs;
            }
            set
            {
                m_DrawingAttrs = value;
            }
        }


        #endregion Access

        #region Overridden methods

        /// <summary>
        /// The attribute type must expose double properties named SymbolSize and PointSize; a
        /// missing property or a different type throws here.
        /// </summary>
        public override void BeginRendering(IRenderTarget renderTarget)
        {
            var attrs = this.m_DrawingAttrs;
            m_SymbolSize = (double)attrs.GetType().GetProperty("SymbolSize").GetValue(attrs);
            m_PointSize = (double)attrs.GetType().GetProperty("PointSize").GetValue(attrs);
            m_RenderTarget = renderTarget;

            // Reaches only handlers already in the dictionary. Handlers created later in Render do
            // not get DrawingRuleNode assigned.
            foreach (var item in m_SymbolRenderHandlersBySymbol)
            {
                item.Value.DrawingRuleNode = DrawingRuleNode;
            }
        }


        #endregion
        #region Specific traversal methods

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool BeginDrawVisitor(string visitorId)
        {
            return true;
        }

        public override void EndDrawVisitor(string visitorId)
        {
        }
        #endregion

        #region draw methods

        /// <summary>
        /// Unlike the line handler, this does no BeginRenderObject or EndRenderObject itself; the
        /// per-icon handler's Render does the drawing.
        /// </summary>
        public override void Render(IObjectItem objectItem, Cyvovo.Core.UI.ObjectRenderSystem.RenderArgs args)
        {
            if (objectItem is QuadriFeatureItem item)
            {
                        var icon = GetImageFromBoreholeFeature(item);
                if (icon != null)
                {
                    if (!m_SymbolRenderHandlersBySymbol.ContainsKey(icon))
                    {
                        var handler = createSymbolRenderHandler();
                        // With no handler the item is dropped and nothing is cached, so the next
                        // item with this icon tries again.
                        if (handler == null)
                            return;

                        // Without an image, width and height are both PointSize, so the aspect
                        // ratio used below is 1.
                        double height = m_PointSize;
                        double width = m_PointSize;
                        var image = getOrCreateImage(icon);
                        if (image != null)
                        {
                            width = image.Width;
                            height = image.Height;
                        }
                        var symbolSize = m_SymbolSize; // m_PointSize = height of symbols
                        // Keeps at least symbolSize and grows with the height-to-width ratio. A 32
                        // wide by 64 high image with symbolSize 2 gives max(2, 4) = 4; a 64 by 32
                        // image gives max(2, 1) = 2.
                        double minSize = System.Math.Max(symbolSize, height / width * symbolSize); // minimum desired size of symbol in world coordinates
                        // Applies the 1.333 factor, so 4 becomes 5.332.
                        var size = minSize * 1.333; // since texture is maximized in arrow head, the physical size will be smaller than the logical one. Compensate for this.
                        handler.DrawAttrs.AbsoluteWidth = size;
                        handler.DrawAttrs.AbsoluteHeight = size;
                        handler.DrawAttrs.PointSize = size;
                        handler.DrawAttrs.TextureFile = icon;
                        // Begins the new handler at once on the stored target, because it missed
                        // this handler's BeginRendering.
                        handler.BeginRendering(m_RenderTarget);
                        m_SymbolRenderHandlersBySymbol[icon] = handler;
                    }
                    m_SymbolRenderHandlersBySymbol[icon].Render(objectItem, args);
                }
            }
        }

        public override void EndRendering()
        {
            // Clearing after ending means the next pass starts with no handlers and recreates them
            // with the attribute sizes current at that point.
            foreach (var item in m_SymbolRenderHandlersBySymbol)
            {
                item.Value.EndRendering();
            }
            m_SymbolRenderHandlersBySymbol.Clear();
        }
        #endregion



        private static string GetImageFromBoreholeFeature(QuadriFeatureItem featureItem)
        {
            // Passes -1 as the helper's second argument and casts the result to a path string,
            // which may be null.
            return (string)GetImageFromBoreholeFeatureFn.Invoke(null, new object[] { featureItem, -1 });
        }

        /// <summary>
        /// Returns null for a null path. Image.FromFile throws if the file cannot be loaded, and a
        /// failed load is not cached.
        /// </summary>
        private Image getOrCreateImage(string file)
        {
            if (file == null)
                return null;

            if (m_Images == null)
            {
                m_Images = new Dictionary<string, Image>();
            }
            if (!m_Images.ContainsKey(file))
            {
                var image = Image.FromFile(file);
                m_Images[file] = image;
            }
            return m_Images[file];
        }

        /// <summary>
        /// Passes the disposing flag through unchanged to the base class.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
            }
            else
            {
                base.Dispose(false);
            }
        }
    } // End class BoreholeSymbolRenderHandlerBase

} // End namespace
