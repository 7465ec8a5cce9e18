/*
 * Renders the cross-slope and width information of corridor surfaces by fanning one composite
 * drawing-attribute set out to three symbol presenters. The incoming attributes must be the
 * corridor cross-slope-and-width kind; otherwise nothing is drawn. Its symbol set is walked item
 * by item, and each item's exact runtime type picks the cross-slope symbol, width annotation or
 * slope annotation presenter. The chosen presenter gets this presenter's DWG object mapping and is
 * rendered with the item's own attributes and the same objects, target, database, layer and
 * options.
 */
using System;
using System.Collections.Generic;

using OdDb;
using OdGe;

using Teigha.Runtime;

using Cyvovo.Core.IO.ConfigFile;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Beldalio.Core.UI;
using Cyvovo.Beldalio.Core.UI.OSG;
using Cyvovo.Beldalio.Core.UI.Processing.Alignment;
using System.Runtime.ExceptionServices;
using log4net;

namespace Cyvovo.Beldalio.Core.PresentAs
{
    class SurfaceCrossSlopeWithRenderInfoPresenter : IPresentRenderHandlerAsDwg, IDisposable
    {
        public static ILog m_log = LogManager.GetLogger(typeof(SurfaceCrossSlopeWithRenderInfoPresenter));

        /// <summary>
        /// Unlike the three symbol presenters it dispatches to, this one reports a non-empty class
        /// id.
        /// </summary>
        public override string RenderHandlerClassId { get { return "SurfaceCrossSlopeAndWidthInfo"; } }

        protected OSGCrossSlopeSymbolPresenter m_slopeSymbol;
        protected OSGWidthAnnotationSymbolPresenter m_widthAnno;
        protected OSGSlopeAnnotationSymbolPresenter m_slopeAnno;

        public override void Renders(IEnumerable<Cyvovo.Core.Model.IObjectItem> objs, IRenderTarget __unnamed001, DrawingAttributes drawingAttr, string fileName, IntPtr database, IntPtr layerPtr, PresentAsDwgOptions options)
        {

            IPresentRenderHandlerAsDwg handler;
            DrawingAttributesBase da;
            Type daType;

            CorridorSurfaceCrossSlopeAndWidthDrawingAttributes crosSlope = drawingAttr as CorridorSurfaceCrossSlopeAndWidthDrawingAttributes ;

            if (null != crosSlope)
            {
                CorridorSymbolsAttributes coll = crosSlope.SymbolSet as CorridorSymbolsAttributes;

                for (int j = 0; j < coll.Count(); j++)
                {
                    da = coll.GetItem(j);
                    daType = da.GetType();

                    handler = null;
                    // Type equality matches the exact class only, so a subclass of any of these
                    // attribute types selects no handler and is skipped.
                    if (typeof(CrossSlopeSymbolDrawingAttributes) == daType)
                    {
                        handler = m_slopeSymbol;
                    }
                    else if (typeof(WidthAnnotationSymbolDrawingAttributes) == daType)
                    {
                        handler = m_widthAnno;
                    }
                    else if (typeof(SlopeAnnotationSymbolDrawingAttributes) == daType)
                    {
                        handler = m_slopeAnno;
                    }

                    // Items matching none of the three types, or a handler field left null, are
                    // skipped without error.
                    if (null != handler)
                    {
                        // Copying the mapping before each call makes every sub-presenter write
                        // into the same DWG object map as this presenter.
                        handler.MapAsDWGObj = this.MapAsDWGObj;

                        handler.Renders(objs, __unnamed001, da, fileName, database, layerPtr, options);
                    }
                }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(Boolean disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }




    }
}
