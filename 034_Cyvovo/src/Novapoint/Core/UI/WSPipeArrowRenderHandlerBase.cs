using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Exceptions;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Default WaterSewerPipeArrowRenderer
    /// When an object has the value of the WSPipeInvertLevel set as its
    /// ObjectItems direction some arrows are drawed at the start and end nodes
    /// as well as at the middle of the pipe pointing in the 'right' direction.
    /// This class creates those arrows and has a render method which takes an
    /// ObjectItem decorator and a RenderQueue as parameters and render the arrows
    /// </summary>
    public abstract class WSPipeArrowRenderHandlerBase : RenderHandlerBase, IDrawPrimitive
	{
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Nothing of its own to release; both paths go straight to the base.
                base.Dispose(true);
                return;
            }

            base.Dispose(false);
        }

        /// <summary>
        /// Drawing attributes for an pipe arrow.
        /// </summary>
        protected WSPipeArrowDrawingAttrs m_DrawingAttrs;

        /// <summary>
        /// All coordinates for the unit arrow's back lid coordinates ( This gets expanded or shrinked in renderTarget ) and then translated to the correct points along the pipe.
        /// </summary>
        protected List<Point3D> m_unitArrowBackLid;

        /// <summary>
        /// All coordinates for the unit arrow's walls coordinates ( This gets expanded or shrinked in renderTarget ) and then translated to the correct points along the pipe.
        /// </summary>
        protected List<Point3D> m_unitArrowWall;

        /// <summary>
        /// All coordinates for the unit arrow's head coordinates ( This gets expanded or shrinked in renderTarget ) and then translated to the correct points along the pipe.
        /// </summary>
        protected List<Point3D> m_unitArrowHead;

        /// <summary>
        /// All coordinates for the unit arrow's head back lid coordinates ( This gets expanded or shrinked in renderTarget ) and then translated to the correct points along the pipe.
        /// </summary>
        protected List<Point3D> m_unitArrowHeadBackLid;

        /// <summary>
        /// The vertex indices describing how a vertex array defines triangles of the arrow back lid.
        /// </summary>
        protected List<uint> m_unitArrowBackLidIndices;

        /// <summary>
        /// The vertex indices describing how a vertex array defines triangles of the arrow wall.
        /// </summary>
        protected List<uint> m_unitArrowWallIndices;

        /// <summary>
        /// The vertex indices describing how a vertex array defines triangles of the arrow head.
        /// </summary>
        protected List<uint> m_unitArrowHeadIndices;

        /// <summary>
        /// The vertex indices describing how a vertex array defines triangles of the arrow head back lid.
        /// </summary>
        protected List<uint> m_unitArrowHeadBackLidIndices;

        /// <summary>
        /// RenderHandler for the text underneath.
        /// </summary>
        TextRenderHandlerBase m_TextRh;
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public WSPipeArrowRenderHandlerBase()
            :base()
        {
            // The text handler is created lazily on the first BeginRendering, because it comes
            // from an abstract factory.
            m_TextRh = null;
        }

        /// <summary>
        /// Checks if the supplied item decorator can be rendered with this render handler
        /// </summary>
        /// <param name="objectItem">Item to be checked</param>
        /// <returns>True if it can be rendered with this handler, false otherwise</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CanRender(IObjectItem objectItem)
        {
            QuadriFeatureItem fo = objectItem as QuadriFeatureItem;
            if(null == fo)
            { 
                return false;
            }

            QuadriBaseAttribute atrw = null;
            // The item must carry this attribute as an enum integer equal to 1; a missing
            // attribute or a value of another type means no arrows.
            if(false == fo.Attributes.TryGetAttribute(2750030, out atrw))
            {
                return false;
            }

            QuadriEnumIntValue quadriIntValue = atrw.GetValue() as QuadriEnumIntValue;
            if(null == quadriIntValue)
            { 
                return false;
            }

            return 1 == quadriIntValue.Value;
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
            get { return "WSPipeArrow"; }
        }

        /// <summary>
        /// May return null; every text call below is then skipped.
        /// </summary>
        protected abstract TextRenderHandlerBase initTextRenderHandler();

        /// <summary>
        /// Renders the arrows on the pipe.
        /// </summary>
        /// <param name="x">X position to draw at</param>
        /// <param name="y">Y position to draw at</param>
        /// <param name="z">Z position to draw at</param>
        /// <param name="yRot">Rotation about the Y axis.</param>
        /// <param name="zRot">Rotation about the Z axis.</param>
        public abstract void ArrowAt(double x, double y, double z, double yRot, double zRot);

        /// <summary>
        /// Gets the WSPipeArrowDrawingAttributes object.
        /// </summary>
        public WSPipeArrowDrawingAttrs PipeArrowAttrs
        {
            set { m_DrawingAttrs = value; }
            get { return m_DrawingAttrs; }
        }

        /// <summary>
        /// Sets the drawing attributes.
        /// </summary>
        public override DrawingAttributes DrawingAttributes
        {
            set { m_DrawingAttrs = value as WSPipeArrowDrawingAttrs; }
            get { return m_DrawingAttrs; }
        }

        /// <summary>
        /// Invoked when rendering begins.
        /// </summary>
        /// <param name="renderTarget">Specific rendering surface.</param>
        public override void BeginRendering(IRenderTarget renderTarget)
        {
            // Create the TextRenderHandler if it doesnt exist.
            if (null == m_TextRh)
            { m_TextRh = initTextRenderHandler(); }

            // When the factory returned null it is called again on every BeginRendering.
            TextRenderHandlerBase textRenderer = m_TextRh;
            if(null != textRenderer)
            { textRenderer.BeginRendering(renderTarget); }
        }

        /// <summary>
        /// Invoked when a draw visitor begins; passed on to the text render handler
        /// </summary>
        /// <param name="visitorId">Visitor id</param>
        /// <returns>Always true</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool BeginDrawVisitor(string visitorId)
        {
            TextRenderHandlerBase textRenderer = m_TextRh;
            if(null != textRenderer)
            { textRenderer.BeginDrawVisitor(visitorId); }

            // Always continues the visit, whatever the text handler returns.
            return true;
        }

        public override void EndDrawVisitor(string visitorId)
        {
            TextRenderHandlerBase textRenderer = m_TextRh;
            if(null != textRenderer)
            { textRenderer. EndDrawVisitor(visitorId); }
        }

        /// <summary>
        /// Override to perform custom finalization. Called when rendering
        /// operations are ended and before all resources are possibly being
        /// released.
        /// </summary>
        public override void EndRendering()
        {
            TextRenderHandlerBase textRenderer = m_TextRh;
            if(null != textRenderer)
            { textRenderer.EndRendering(); }
        }

    }
}
