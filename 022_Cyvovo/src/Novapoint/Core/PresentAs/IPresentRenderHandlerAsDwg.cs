using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    /// <summary>
    /// Presents the objects a render handler of one type draws in a window as entities of the DWG writer
    /// (<see cref="MapAsDwg"/>), which registers one presenter a handler type.
    /// </summary>
    public abstract class IPresentRenderHandlerAsDwg
    {
        /// <summary>
        /// The render handler type (<see cref="RenderHandlerProxy.Type"/>) this presenter presents.
        /// </summary>
        public abstract string RenderHandlerClassId { get; }

        /// <summary>
        /// The writer the presenter draws into.
        /// </summary>
        public MapAsDwg MapAsDWGObj { get; set; }

        /// <summary>
        /// Only features have the geometry presented.
        /// </summary>
        public virtual bool CanRender(IObjectItem obj)
        {
            return obj is QuadriFeatureItem;
        }

        /// <summary>
        /// The handler types that draw a feature's points (as a point or a symbol), and those that draw its surfaces:
        /// the other handlers draw its curves.
        /// </summary>
        private static readonly string[] s_PointHandlers = { "Point", "Text", "TextSymbol", "VectorSymbol", "BoreholeSymbol" };
        private static readonly string[] s_SurfaceHandlers = { "Surface", "Solid", "TIN", "PatternStyle" };

        /// <summary>
        /// Draws on the given layer what the presenter's handler type draws of each feature: its point geometry as
        /// points (point and symbol handlers), its surfaces' outlines as polygons (surface handlers) or its curves as
        /// polylines (line handlers).
        /// </summary>
        public virtual void Renders(IEnumerable<IObjectItem> objs, IRenderTarget __unnamed001, DrawingAttributes drawingAttr, string fileName, IntPtr database, IntPtr layerPtr, PresentAsDwgOptions options)
        {
            foreach (QuadriFeatureItem feature in objs.OfType<QuadriFeatureItem>())
            {
                for (int i = 0; i < feature.SpatialAttributes.Count; i++)
                {
                    QuadriBaseSpatialAttribute spatial = feature.SpatialAttributes.GetAttributeAt(i);
                    bool drawsPoints = s_PointHandlers.Contains(RenderHandlerClassId);
                    var points = drawsPoints ? spatial as QuadriPoint3DAttribute : null;
                    var curves = drawsPoints || s_SurfaceHandlers.Contains(RenderHandlerClassId) ? null : spatial as QuadriCurve3DAttribute;
                    if (points != null)
                    {
                        for (int p = 0; p < points.Points.Count; p++)
                            MapAsDWGObj.AddEntity(layerPtr, "POINT", feature, new[] { points.Points.GetPointAt(p).GetPoint3D() });
                    }
                    else if (curves != null)
                    {
                        for (int c = 0; c < curves.Curves.Count; c++)
                            MapAsDWGObj.AddEntity(layerPtr, "POLYLINE", feature, curves.Curves.GetCurveAt(c).GetLineString3D().Cast<Point3D>().ToList());
                    }
                    else if (s_SurfaceHandlers.Contains(RenderHandlerClassId))
                    {
                        QuadriSurfaceSet surfaces = (spatial as QuadriSurface3DAttribute)?.Surfaces ?? (spatial as QuadriSurface2DAttribute)?.Surfaces;
                        for (int s = 0; surfaces != null && s < surfaces.Count; s++)
                            MapAsDWGObj.AddEntity(layerPtr, "POLYGON", feature, surfaces.GetSurfaceAt(s).GetPolygonAsLineString3D().Cast<Point3D>().ToList());
                    }
                }
            }
        }
    }
}
