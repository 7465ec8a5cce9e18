using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	/// This is base class for all surface render handlers. If you choose to
	/// subclass from this class then you must implement all of the methods.
	/// It would probablu be better that to subclass from the specific 
	/// render handler classes that is prepared for use
	/// </summary>
    public abstract class SurfaceRenderHandlerBase : RenderHandlerBase, IDrawTexture
	{
        /// <summary>
        /// Both paths end in the base Dispose even if releasing throws, so the base class is always
        /// disposed exactly once per call.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Releasing managed resources also releases the unmanaged ones, so the
                    // disposing path covers both.
                    ReleaseManagedResources();
                }
                finally
                {
                    base.Dispose(true);
                }
                // Returning here keeps the unmanaged release below from running a second time on
                // the disposing path.
                return;
            }
            
            try
            {
                ReleaseUnmanagedResources();
            }
            finally
            {
                base.Dispose(false);
            }
        }

        private void ReleaseManagedResources()
        {
            ReleaseUnmanagedResources();
        }

        private void ReleaseUnmanagedResources()
        {
        }

		/// <summary>
		/// DrawMode (Type of features that should be rendered)
		/// </summary>
		public enum DrawMode
        {
            /// <summary>
            /// Set draw mode to draw boundaries only.
            /// </summary>
            DrawBoundariesOnly = 0,

            /// <summary>
            /// Set draw mode to draw surface patches only.
            /// </summary>
            DrawSurfacePatchesOnly = 1,

            /// <summary>
            /// Set draw mode to draw both boundaries and surface patches.
            /// </summary>
            DrawBothBoundariesAndSurfacePatches = 2
        }

        /// <summary>
        /// Drawing attributes
        /// </summary>
        protected DrawingAttrsBase m_DrawAttrs;

        /// <summary>
        /// Surface drawing attributes
        /// </summary>
        protected SurfaceDrawingAttrs m_SurfaceAttrs;

        /// <summary>
        /// Egde render handler, might be null
        /// </summary>
        protected LineRenderHandlerBase m_EdgeRenderHandler;

        /// <summary>
        /// Gets the draw mode of this render handler
        /// </summary>
        public abstract SurfaceRenderHandlerBase.DrawMode Mode
        {
            // Subclasses choose whether boundaries, patches or both are drawn.
            get;
        }

        /// <summary>
        /// Begin drawing primitive.
        /// </summary>
        /// <param name="primitiveType">Draw primitive type</param>
        public abstract void beginDrawPrimitive(DrawPrimitiveType primitiveType);

        /// <summary>
        /// Adds a vertex to the current primitive (2D)
        /// </summary>
        /// <param name="x">X position</param>
        /// <param name="y">Y position</param>
        public abstract void vertex2D(double x, double y);

        /// <summary>
        /// Adds a vertex to the current primitive (3D)
        /// </summary>
        /// <param name="x">X position</param>
        /// <param name="y">Y position</param>
        /// <param name="z">Z position</param>
        public abstract void vertex3D(double x, double y, double z);

        /// <summary>
        /// Adds a 3D vertex with undefined z coordinate to the primitive.
        /// </summary>
        /// <param name="x">X position</param>
        /// <param name="y">Y position</param>
        /// <param name="z">Z position</param>
        public abstract void vertex3DWithUndefinedZ(double x, double y, double z);

        /// <summary>
        /// Adds a vertex to the current primitive (4D)
        /// </summary>
        /// <param name="x">X position</param>
        /// <param name="y">Y position</param>
        /// <param name="z">Z position</param>
        /// <param name="w">W position</param>
        public abstract void vertex4D(double x, double y, double z, double w);

        /// <summary>
        /// Adds an already defined point to the current primitive.
        /// </summary>
        /// <param name="index">Index of an already defined vertex in the current primitive.</param>
        public abstract void index(uint index);

        /// <summary>
        /// Ends the current primitive
        /// </summary>
        public abstract void endDrawPrimitive();

        /// <summary>
        /// DrawingAttributes
        /// </summary>
        public override DrawingAttributes DrawingAttributes
        {
            get { return DrawAttrs; }
            set
            {
                // A value of any other attribute type clears both fields; the next DrawAttrs read
                // then creates fresh default surface attributes.
                SurfaceDrawingAttrs surfaceAttributes = value as SurfaceDrawingAttrs;
                m_SurfaceAttrs = surfaceAttributes;
                // Both fields are kept pointing at the same object so base-class code reading
                // m_DrawAttrs sees the surface attributes.
                m_DrawAttrs = surfaceAttributes;
            }
        }

        /// <summary>
        /// Gets the name of this render handler
        /// </summary>
        /// <remarks>
        /// This property is used by the framework to determine which parts
        /// of a Format definition that are relevant to this specific render
        /// handler instance. A format definition contains a set of possible
        /// render handler names; you should check the output from the
        /// Configuration Manager to make sure that your handler is supported.
        /// </remarks>
        public override string Name
        {
            get { return "Surface"; }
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
        public SurfaceDrawingAttrs DrawAttrs
        {
            get
            {
                // Lazily creates default attributes, so DrawAttrs never returns null and callers
                // need no null check.
                if (null == m_SurfaceAttrs)
                {
                    m_SurfaceAttrs = new SurfaceDrawingAttrs();
                }
                SurfaceDrawingAttrs surfaceAttributes = m_SurfaceAttrs;

                // Re-syncs the base-typed field on every read in case it was assigned separately.
                m_DrawAttrs = surfaceAttributes;
                return surfaceAttributes;
            }
            set
            {
                m_SurfaceAttrs = value;
                m_DrawAttrs = value;
            }
        }

        /// <summary>
        /// Override to perform custom initialization. Called when rendering
        /// operations are started. If you require a render target to be
        /// given with this function then you should test the parameter to
        /// make sure it is operating on the specific type you require.
        /// </summary>
        /// <param name="renderTarget">Rendering surface</param>
        /// <remarks>
        /// If you require a specific target for this method, you must cast
        /// the supplied target type to the type that you require.
        /// </remarks>
        public override void BeginRendering(IRenderTarget renderTarget)
        {
            // The edge handler gets every lifecycle call only while DrawEdge is set; toggling
            // DrawEdge between BeginRendering and EndRendering leaves the edge handler's begin and
            // end calls unmatched.
            if (DrawAttrs.DrawEdge)
            {
                LineRenderHandlerBase edgeRenderHandler = m_EdgeRenderHandler;
                if (null != edgeRenderHandler)
                {
                    edgeRenderHandler.BeginRendering(renderTarget);
                }
            }
        }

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
            // Texture use must be pushed into the filter before base.Render drives the primitives
            // through it.
            QuadriToDrawPrimitiveFilter qdpFilter = m_RenderFilter as QuadriToDrawPrimitiveFilter;
            if (null != qdpFilter)
            {
                qdpFilter.UseBuiltinTextures = DrawAttrs.UseBuiltinTexture;
            }

            // Edges are rendered after the surface, so they are drawn over the fill.
            base.Render(objectItem, args);
            if (DrawAttrs.DrawEdge)
            {
                LineRenderHandlerBase edgeRenderHandler = m_EdgeRenderHandler;
                if (null != edgeRenderHandler)
                {
                    edgeRenderHandler.Render(objectItem, args);
                }
            }
        }

        /// <summary>
        /// Invoked before a new item is being rendered.
        /// </summary>
        /// <param name="objectItem">Item to render.</param>
        /// <param name="args">Render arguments.</param>
        /// <param name="traversalType">Specifies if the traversal is shallow or extended.</param>
        /// <returns>True to traverse the item, false otherwise.</returns>
        /// <remarks>
        /// Render handlers may cause the executing rendering visitor to traverse
        /// the graph in asymmetrical ways such as changing the the tree depth
        /// to be searched in the Object set that is currently being rendered.
        /// To support this a rendering handler can use the
        /// <see cref="RenderArgs"/> class to request that a rendering queue
        /// for this object item should be created for the specified
        /// object items when their headers are posted. Object items referenced
        /// by the header can in turn request rendering queues to be created
        /// and seek further through the object graph.
        ///
        /// There is also a built in secondary traversal type called shallow
        /// traversal which will give one the ability to render an object and
        /// all of its pimitive primitives in case they have one or not in one
        /// process step.
        /// </remarks>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            if (DrawAttrs.DrawEdge)
            {
                LineRenderHandlerBase edgeRenderHandler = m_EdgeRenderHandler;
                if (null != edgeRenderHandler)
                {
                    edgeRenderHandler.BeginRenderObject(objectItem, args, traversalType);
                }
            }

            // Always traverses the item, whatever the edge handler answers.
            return true;
        }

        /// <summary>
        /// Invoked after an object item has been rendered.
        /// </summary>
        /// <param name="objectItem">Item to render</param>
        /// <param name="traversalType">Shallow or deep (extended) traversal type</param>
        /// <remarks>
        /// Render handlers may cause the executing rendering visitor to traverse
        /// the graph in asymmetrical ways such as changing the the tree depth
        /// to be searched in the Object set that is currently being rendered.
        /// To support this a rendering handler can use the
        /// <see cref="RenderArgs"/> class to request that a rendering queue
        /// for this object item should be created for the specified
        /// object items when their headers are posted. Object items referenced
        /// by the header can in turn request rendering queues to be created
        /// and seek further through the object graph.
        ///
        /// There is also a built in secondary traversal type called shallow
        /// traversal which will give one the ability to render an object and
        /// all of its pimitive primitives in case they have one or not in one
        /// process step.
        /// </remarks>
        public override void EndRenderObject(IObjectItem objectItem, TraversalType traversalType)
        {
            if (DrawAttrs.DrawEdge)
            {
                LineRenderHandlerBase edgeRenderHandler = m_EdgeRenderHandler;
                if (null != edgeRenderHandler)
                {
                    edgeRenderHandler.EndRenderObject(objectItem, traversalType);
                }
            }
        }

        /// <summary>
        /// Override to perform custom finalization. Called when rendering
        /// operations are ended and before all resources are possibly being
        /// released.
        /// </summary>
        public override void EndRendering()
        {
            if (DrawAttrs.DrawEdge)
            {
                LineRenderHandlerBase edgeRenderHandler = m_EdgeRenderHandler;
                if (null != edgeRenderHandler)
                {
                    edgeRenderHandler.EndRendering();
                }
            }
        }

        /// <summary>
        /// Empty by default; subclasses that draw built-in textures override this and endTexture as
        /// a pair.
        /// </summary>
        public virtual void beginTexture(FeatureBuiltinTextureWrapper builtinTexture)
        {
        }

        public virtual void endTexture()
        {
        }

        /// <summary>
        /// Get the edge render handler, might be null
        /// </summary>
        protected abstract LineRenderHandlerBase getEdgeRenderHandler();

        /// <summary>
        /// Check if the previous primitive complete the current polygon and the new one is a new polygon
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool isPolygonCompleted(DrawPrimitiveType prevPrimitive, DrawPrimitiveType newPrimitive)
        {
            // A hole never starts a new polygon: it belongs to the shell before it, so it must not
            // close that polygon.
            switch (newPrimitive)
            {
                case DrawPrimitiveType.POLYGON_HOLE:
                case DrawPrimitiveType.POLYGON_HOLE_INDEXED:
                    return false;
            }

            // Any other new primitive completes the polygon only if the previous one was a shell
            // or a hole. Example: shell, hole, shell gives false then true.
            switch (prevPrimitive)
            {
                case DrawPrimitiveType.POLYGON_HOLE:
                case DrawPrimitiveType.POLYGON_HOLE_INDEXED:
                case DrawPrimitiveType.POLYGON_SHELL:
                case DrawPrimitiveType.POLYGON_SHELL_INDEXED:
                    return true;
            }

            return false;
        }
    }
}
