using System;
using System.Collections.Generic;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Exceptions;
using Cyvovo.Novapoint.Core.UI.ExternalModels;
using Cyvovo.Novapoint.Core.IO;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using log4net;
using System.Drawing;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// This render handler draws the terrain in TIN and texture mode.
    /// </summary>
    public abstract partial class TerrainRenderHandlerBase : RenderHandlerBase, IDrawBasicPrimitive
    {
        /// <summary>
        /// Tells which child handler should draw a tile item: none, the surface handler or the
        /// solid handler.
        /// </summary>
        protected enum ValidItem
        {
            NOT_VALID,
            SURFACE,
            SOLID
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
                return;
            }

            base.Dispose(false);
        }

		/// <summary>
		/// Drawing attributes
		/// </summary>
		protected DrawingAttrsBase m_DrawAttrs;

		/// <summary>
		/// Terrain drawing attributes
		/// </summary>
		protected TerrainDrawingAttrs m_TerrainAttributes;

		/// <summary>
		/// The item that should be rendered
		/// </summary>
		protected TerrainObjectItem m_TerrainItem;

        /// <summary>
        /// Set in Render from the current terrain item; null until the first Render.
        /// </summary>
        protected TerrainModel m_TerrainModel;

		/// <summary>
		/// The pixel size ( measurement is defined in m_PixelSizeConcepts )
		/// </summary>
		protected double m_PixelSize;

		/// <summary>
		/// How is the pixelSize used
		/// </summary>
		protected VRPresentationTaskSerializer.ImageResolutionConcepts m_PixelSizeConcepts;

		/// <summary>
		/// Pixel size in meters, this is the value in m_PixelSize converted into meters
		/// </summary>
		protected double m_TexturePixelSizeInMeters = -1;

        /// <summary>
        /// Maximum size of texture that can be created
        /// </summary>
        protected int MaxTextureSize = 4227136;

        /// <summary>
        /// Base implementation of Surface render handler
        /// </summary>
        protected SurfaceRenderHandlerBase m_SurfaceRenderHandler = null;

        /// <summary>
        /// Base implementation of solid render handler
        /// </summary>
        protected SolidRenderHandlerBase m_SolidRenderHandler = null;
 
        private RenderFilter m_SurfaceTerrainFilter = null;
        private RenderFilter m_SolidTerrainFilter = null;

        protected abstract SurfaceRenderHandlerBase CreateSurfaceRenderHandler();
        protected abstract SolidRenderHandlerBase CreateSolidRenderHandler();

        /// <summary>
        /// If construction throws, the base is disposed in finally so a half-built handler does not
        /// hold its resources.
        /// </summary>
        public TerrainRenderHandlerBase() : base()
        {
            bool successfulConstruction = false;
            try
            {
                m_SurfaceRenderHandler = CreateSurfaceRenderHandler();
                if (null != m_SurfaceRenderHandler)
                {
                    Color color = Color.White;
                    // White is used so the built-in texture shows its own colours instead of being
                    // tinted.
                    m_SurfaceRenderHandler.DrawAttrs.Color = color;
                    m_SurfaceRenderHandler.DrawAttrs.UseBuiltinTexture = true;
                    m_SurfaceRenderHandler.DrawAttrs.UseMaterial = true;
                    // The children share the material of this handler's terrain attributes, read
                    // through DrawAttrs, which creates defaults if none were set.
                    m_SurfaceRenderHandler.DrawAttrs.Material = DrawAttrs.Material;
                    m_SurfaceRenderHandler.DrawingRuleNode = DrawingRuleNode;
                }

                // A missing solid handler is allowed; construction still counts as successful and
                // solid tiles are then skipped.
                SolidRenderHandlerBase phSolidRender = CreateSolidRenderHandler();
                m_SolidRenderHandler = phSolidRender;
                if(null == phSolidRender)
                {
                    successfulConstruction = true;
                    return;
                }
                
                {
                    Color color = Color.White;
                    m_SolidRenderHandler.DrawAttrs.Color = color;
                    m_SolidRenderHandler.DrawAttrs.UseBuiltinTexture = true;
                    m_SolidRenderHandler.DrawAttrs.UseMaterial = true;
                    m_SolidRenderHandler.DrawAttrs.Material = DrawAttrs.Material;
                }
                successfulConstruction = true;
            }
            finally
            {
                if (!successfulConstruction)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// DrawingAttributes
        /// </summary>
        public override DrawingAttributes DrawingAttributes
        {
            get { return DrawAttrs; }
            set
            {
                // A value of another type clears both fields; DrawAttrs then creates default
                // terrain attributes on the next read.
                TerrainDrawingAttrs terrainAttributes = value as TerrainDrawingAttrs;
                m_TerrainAttributes = terrainAttributes;
                m_DrawAttrs = terrainAttributes;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CanRender(IObjectItem objectItem)
        {
            // Only terrain items are rendered; every other item is refused.
            return null != objectItem as TerrainObjectItem;
        }

        public override string Name
        {
            get { return "Terrain"; }
        }

        /// <summary>
        /// Gets the drawing attributes for this render handler.
        /// </summary>
        /// <remarks>
        /// These attributes can be manipulated in code to adjust
        /// the drawing effect of the render handler. Note that the
        /// attributes must be explicitly assigned to the loaded
        /// drawing objects using the ChangeFormat method for the
        /// application.
        /// </remarks>
        public TerrainDrawingAttrs DrawAttrs
        {
            get
            {
                if (null == m_TerrainAttributes)
                {
                    m_TerrainAttributes = new TerrainDrawingAttrs();
                }
                TerrainDrawingAttrs terrainAttributes = m_TerrainAttributes;
                m_DrawAttrs = terrainAttributes;
                return terrainAttributes;
            }
            set
            {
                m_TerrainAttributes = value;
                m_DrawAttrs = value;
            }
        }
        #region Drawing primitives/vertices
        /// <summary>
        /// Begin drawing primitive.
        /// </summary>
        /// <param name="primitiveType">Draw primitive type defined by the class <see cref="DrawPrimitiveType"/></param>
        /// <remarks>
        /// This method informs the layer that a new primitive is being drawn.
        /// The primitive may in its turn be one or more triangles, a quadrilateral
        /// or a 2D or 3D polygon depending on the supplied argument. Some of the
        /// requested types may be simulated by the implementing layer, such as
        /// an implementation that cannot draw quadrilaterals.
        ///
        /// Each primitive can be either closed or filled, where the latter implies
        /// that the primitive should be stroked according to its outline regardless
        /// of the outline attribute setting. In the sucessive calls to vertex2D or
        /// vertex3D that follows after this call, the colour is taken from the
        /// stroke colour attribute unless the primitive is filled in which case
        /// fill colour is set.
        /// </remarks>
        public virtual void beginDrawPrimitive(DrawPrimitiveType primitiveType)
        {
            // All primitive calls go only to the surface handler; when it is null they are
            // silently dropped.
            var renderHandler = m_SurfaceRenderHandler;
            if (null != renderHandler)
            {
                renderHandler.beginDrawPrimitive(primitiveType);
            }
        }

        /// <summary>
        /// Adds a vertex to the current primitive (2D)
        /// </summary>
        /// <param name="x">X position</param>
        /// <param name="y">Y position</param>
        public virtual void vertex2D(double x, double y)
        {
            var renderHandler = m_SurfaceRenderHandler;
            if (null != renderHandler)
            {
                renderHandler.vertex2D(x, y);
            }
        }

        /// <summary>
        /// Adds a vertex to the current primitive (3D)
        /// </summary>
        /// <param name="x">X position</param>
        /// <param name="y">Y position</param>
        /// <param name="z">Z position</param>
        public virtual void vertex3D(double x, double y, double z)
        {
            var renderHandler = m_SurfaceRenderHandler;
            if (null != renderHandler)
            {
                renderHandler.vertex3D(x, y, z);
            }
        }

        /// <summary>
        /// Adds a 3D vertex with undefined z coordinate to the primitive.
        /// </summary>
        /// <param name="x">X coordinate position.</param>
        /// <param name="y">Y coordinate position.</param>
        /// <param name="z">Z coordinate position.</param>
        public virtual void vertex3DWithUndefinedZ(double x, double y, double z)
        {
            var renderHandler = m_SurfaceRenderHandler;
            if (null != renderHandler)
            {
                renderHandler.vertex3DWithUndefinedZ(x, y, z);
            }
        }

        /// <summary>
        /// Adds a vertex to the current primitive (4D)
        /// </summary>
        /// <param name="x">X position</param>
        /// <param name="y">Y position</param>
        /// <param name="z">Z position</param>
        /// <param name="w">W position</param>
        public virtual void vertex4D(double x, double y, double z, double w)
        {
            var renderHandler = m_SurfaceRenderHandler;
            if (null != renderHandler)
            {
                renderHandler.vertex4D(x, y, z, w);
            }
        }

        /// <summary>
        /// Adds an already defined point to the current primitive.
        /// </summary>
        /// <param name="index">Index of an already defined vertex in the current primitive.</param>
        public virtual void index(uint index)
        {
            var renderHandler = m_SurfaceRenderHandler;
            if (null != renderHandler)
            {
                renderHandler.index(index);
            }
        }

        /// <summary>
        /// Ends the current primitive
        /// </summary>
        public virtual void endDrawPrimitive()
        {
            var renderHandler = m_SurfaceRenderHandler;
            if (null != renderHandler)
            {
                renderHandler.endDrawPrimitive();
            }
        }
        #endregion
        /// <summary>
        /// Invoked after the render handler has been assigned to an object decorator,
        /// and it has tested all of objects features that can be rendered with it.
        /// </summary>
        /// <param name="objectItem">Item to render</param>
        /// <param name="args">Render arguments.</param>
        /// <remarks>
        /// This method is useful if function calls should be passed to
        /// primitive decorators in the render queue that do not
        /// contain any of the head object decorator information.
        /// </remarks>
        public override void Render(IObjectItem objectItem, RenderArgs args)
        {
            // Uses the surface handler's answer, so without a surface handler nothing is rendered
            // at all.
            if (BeginRenderObject(objectItem, args, TraversalType.FEATURE_TRAVERSAL))
            {
                m_TerrainItem = objectItem as TerrainObjectItem;
                // Throws if the item is not a terrain item; CanRender is expected to have filtered
                // those out.
                m_TerrainModel = (TerrainModel)m_TerrainItem.Model;
                // -1 marks the texture size as not yet computed; it is worked out once and kept
                // for later renders.
                if (m_TexturePixelSizeInMeters == -1)
                {
                    if (m_PixelSizeConcepts == VRPresentationTaskSerializer.ImageResolutionConcepts.MetersPerPixel)
                    {
                        m_TexturePixelSizeInMeters = m_PixelSize;
                    }
                    else
                    {
                        double tFactor = 30;
                        double mPixelWidth = System.Math.Abs(m_TerrainModel.GetPixelWidth());
                        double mPixelHeight = System.Math.Abs(m_TerrainModel.GetPixelHeight());
                        double mPixelValue = System.Math.Min(mPixelWidth, mPixelHeight);
                        // Blends the model pixel size toward 30 by the factor m_PixelSize.
                        // Example: model pixel 1 and factor 0.1 give 0.1 × (30 − 1) + 1 = 3.9
                        // metres per pixel.
                        m_TexturePixelSizeInMeters = (m_PixelSize * (tFactor - mPixelValue)) + mPixelValue;
                    }
                }
                

                //ask the data base manager for tins
                IObjectSet terrainModelObjectSet = ApplicationBase.DataManager.RunQuery(m_TerrainModel.TargetQuery);

                TerrainTileTinsFilter renderFilter = new TerrainTileTinsFilter();
                renderFilter.TerrainModel = m_TerrainModel;

                double texturePixelSizeInM = m_TexturePixelSizeInMeters;
                // Zero or negative sizes fall back to 0.5 metres per pixel, and the fallback is
                // stored so it is not recomputed.
                if (texturePixelSizeInM <= 0.0)
                {
                    renderFilter.m_Log.InfoFormat("Chosen pixel size value is invalid ({0} meters per pixel), falling back to {1} meters per pixel", texturePixelSizeInM, 0.5);
                    m_TexturePixelSizeInMeters =
                    texturePixelSizeInM = 0.5;
                }

                renderFilter.TexturePixelSizeInMeters = m_TexturePixelSizeInMeters;
                renderFilter.m_Log.InfoFormat("Using a terrain resolution of {0} meters per pixel", m_TexturePixelSizeInMeters);

                for (int i = 0; i < terrainModelObjectSet.Count; ++i)
                {
                    IObjectItem o = terrainModelObjectSet.GetItem(i) as IObjectItem;
                    if (null != o)
                    {
                        RenderHandlerBase renderHandler = null;


                        ValidItem valid = ContainsValidItem(o);
                        if (ValidItem.NOT_VALID != valid)
                        {
                            if (ValidItem.SURFACE == valid)
                            {
                                SurfaceRenderHandlerBase surfaceRenderHandler = m_SurfaceRenderHandler;
                                if (null != surfaceRenderHandler)
                                {
                                    // The tile filter is installed in the child's chain only once;
                                    // later renders reuse it, so a new renderFilter built on a
                                    // later call is not used by the child.
                                    if (null == m_SurfaceTerrainFilter)
                                    {
                                        m_SurfaceTerrainFilter = renderFilter;
                                        RenderFilter f = surfaceRenderHandler.m_RenderFilter;
                                        // ReplaceFilterBy is not public, so it is reached by
                                        // reflection and is looked up on this handler's runtime
                                        // type.
                                        this.GetType().GetMethod("ReplaceFilterBy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(m_SurfaceRenderHandler, new object[] {f,renderFilter});
                                    }

                                    renderHandler = m_SurfaceRenderHandler;
                                }
                            }
                            else if (ValidItem.SOLID == valid)
                            {
                                SolidRenderHandlerBase solidRenderHandler = m_SolidRenderHandler;
                                if (null != solidRenderHandler)
                                {
                                    if (null == m_SolidTerrainFilter)
                                    {
                                        m_SolidTerrainFilter = renderFilter;
                                        RenderFilter f = solidRenderHandler.m_RenderFilter;
                                        this.GetType().GetMethod("ReplaceFilterBy", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(m_SolidRenderHandler, new object[] { f,renderFilter });
                                    }

                                    renderHandler = m_SolidRenderHandler;
                                }
                            }

                            if (null != renderHandler)
                            {
                                renderHandler.Render(o, args);
                            }
                        }
                    }
                }
            }
        }

        public override void BeginRendering(IRenderTarget renderTarget)
        {
            SurfaceRenderHandlerBase surfaceRenderHandler = m_SurfaceRenderHandler;
            if (null != surfaceRenderHandler)
            {
                surfaceRenderHandler.BeginRendering(renderTarget);
            }

            SolidRenderHandlerBase solidRenderHandler = m_SolidRenderHandler;
            if (null != solidRenderHandler)
            {
                solidRenderHandler.BeginRendering(renderTarget);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            SurfaceRenderHandlerBase surfaceRenderHandler = m_SurfaceRenderHandler;
            if (null != surfaceRenderHandler)
            {
                // The solid handler is not asked here, so its begin-object call is skipped while
                // its end-object call below still runs.
                return surfaceRenderHandler.BeginRenderObject(objectItem, args, traversalType);
            }

            return false;
        }

        public override void EndRenderObject(IObjectItem objectItem, TraversalType traversalType)
        {
            SurfaceRenderHandlerBase surfaceRenderHandler = m_SurfaceRenderHandler;
            if (null != surfaceRenderHandler)
            {
                surfaceRenderHandler.EndRenderObject(objectItem, traversalType);
            }

            SolidRenderHandlerBase solidRenderHandler = m_SolidRenderHandler;
            if (null != solidRenderHandler)
            {
                solidRenderHandler.EndRenderObject(objectItem, traversalType);
            }
        }

        public override void EndRendering()
        {
            SurfaceRenderHandlerBase surfaceRenderHandler = m_SurfaceRenderHandler;
            if (null != surfaceRenderHandler)
            {
                surfaceRenderHandler.EndRendering();
            }

            SolidRenderHandlerBase solidRenderHandler = m_SolidRenderHandler;
            if (null != solidRenderHandler)
            {
                solidRenderHandler.EndRendering();
            }
        }

        /// <summary>
        /// These values take effect only while m_TexturePixelSizeInMeters is still -1, because the
        /// computed size is cached on the first render.
        /// </summary>
        public void SetTextureProperties(double pixelSize, VRPresentationTaskSerializer.ImageResolutionConcepts concepts)
        {
            m_PixelSize = pixelSize;
            m_PixelSizeConcepts = concepts;
        }

        /// <summary>
        /// Do the actual user defined loading of texture
        /// </summary>
        /// <param name="extent"></param>
        /// <returns>
        /// Always null
        /// </returns>
        protected string ComputeTexture(BoundingBox2D extent)
        {
            // Always returns null; no texture is loaded here.
            return null;
        }
    }

    /// <summary>
    /// Checks if the render design want to draw tins
    /// </summary>
    internal class TerrainTileTinsFilter : RenderFilter
    {
        public double TexturePixelSizeInMeters;
        public Cyvovo.Novapoint.Core.UI.ExternalModels.TerrainModel TerrainModel;

        public List<IndexedTriangleSet3D> ComputeTiledTINs(IObjectItem item, double tileSize)
        {
            QuadriFeatureItem feature = item as QuadriFeatureItem;
            if (null == feature)
            {
                // Non-feature items give an empty list, never null.
                return new List<IndexedTriangleSet3D>();
            }

            return Modeler.TinSurfaceService.TinSurfaceServiceWrapper.ComputeTiledTINs(feature, tileSize);
        }

        /// <summary>
        /// Internal class to get the extent for the texture functoion
        /// </summary>
        public class MyTextureHelper : ITextureCoordinateHelper
        {
            public BoundingBox2D Extent;
            
            /// <summary>
            /// Get absolute alpha-values from point
            /// </summary>
            /// <param name="p">3D point </param>
            /// <param name="alphaXout"> Return: Alpha X </param>
            /// <param name="alphaYout"> Return: Alpha Y </param>
            /// <returns> Always true </returns>
            [return: MarshalAs(UnmanagedType.U1)]
            public virtual bool ComputeTextureCoordByPoint(ref Point3D p, ref double alphaXout, ref double alphaYout)
            {
                // Maps a point to 0..1 across the extent. Example: extent from x 100 with width 50
                // gives 0.5 for x 125. A zero-size extent divides by zero.
                double x = p.X - Extent.MinPoint.X;
                alphaXout = x / Extent.Size.X;
                double y = p.Y - Extent.MinPoint.Y;
                alphaYout = y / Extent.Size.Y;
                return true;
            }
        }

        /// <summary>
        /// The terrain handler writes its resolution messages through this logger.
        /// </summary>
        public log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
