using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.Modeler.Sections;

namespace Cyvovo.Novapoint.Core.UI
{
    /// <summary>
    /// Abstract text render handler class designed to handle section
    /// text primitives
    /// </summary>
    public abstract class SectionTextRenderHandlerBase : TextRenderHandlerBase, IDrawSectionPrimitive
    {
	    /// <summary>
	    /// Null when the current render target is not a section target.
	    /// </summary>
	    protected ISectionRenderTarget m_SectionRenderTarget;

		/// <summary>
		/// Section index
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool sectionIndex(uint i);

		/// <summary>
		/// Current section
		/// </summary>
		/// <param name="sectionItem"></param>
		public abstract void currentSectionItem(ISectionItemWrapper sectionItem);

        /// <summary>
        /// Constructor
        /// </summary>
        public SectionTextRenderHandlerBase() : base()
        { }

        /// <summary>
        /// Determines render handler's ability to render the supplied item decorator.
        /// </summary>
        /// <param name="objectItem">Item to render</param>
        /// <returns>
        /// True if render handler can render item, false otherwise.
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
		public override bool CanRender(IObjectItem objectItem)
		{
			// Accepts every item; the section filter installed in BeginRendering decides what gets
			// through.
			return true;
		}

        /// <summary>
        /// Invoked when rendering begins.
        /// </summary>
        /// <param name="renderTarget">Rendering canvas</param>
        public override void BeginRendering(IRenderTarget renderTarget)
        {
            ISectionRenderTarget sectionRenderTarget = renderTarget as ISectionRenderTarget;
            m_SectionRenderTarget = sectionRenderTarget;
            if (null != sectionRenderTarget)
            {
                // Symbol section items are also where texts come from.
                SectionRenderFilter sectionRenderFilter = new SectionRenderFilter(sectionRenderTarget, ISectionItem.SectionItemType.Symbol);
                // Unlike the other section handlers, the existing chain is replaced: section
                // output goes straight into a text filter built from the current text attributes.
                sectionRenderFilter.Next = new ToTextRenderFilter(m_TextAttrs);
                setFilter(sectionRenderFilter);
            }
        }
	}

    /// <summary>
    /// Internal class is used to pass the text primitives
    /// from the render filter pipeline to the rendering visitor
    /// </summary>
    /// <remarks>
    /// To use this you must attach it after a render filter that
    /// invokes the DrawPrimitive functions in the render filter, e.g.
    /// <see cref="QuadriToDrawPrimitiveFilter"/>.
    /// </remarks>
    internal class ToTextRenderFilter : RenderFilter
    {
        private TextDrawingAttrs m_TextAttrs;
        private QuadriFeatureItem m_QuadriFeatureItem;
        private DrawPrimitiveType m_DrawPrimitiveType;

        private readonly List<Point3D> m_Points;
        private readonly List<uint> m_Indices;

        /// <summary>
        /// Attributes are captured when the filter is built; replacing m_TextAttrs afterwards does
        /// not reach this filter.
        /// </summary>
        public ToTextRenderFilter(TextDrawingAttrs textAttrs)
        {
            m_TextAttrs = textAttrs;
            m_Points = new List<Point3D>();
            m_Indices = new List<uint>();
        }

        /// <summary>
        /// Begin draw primitive
        /// </summary>
        /// <param name="primitiveType">Type of primitvie</param>
        public override void beginDrawPrimitive(DrawPrimitiveType primitiveType)
        {
            // Each primitive starts with empty point and index lists, so nothing carries over
            // between primitives.
            m_DrawPrimitiveType = primitiveType;
            m_Points.Clear();
            m_Indices.Clear();
        }

        /// <summary>
        /// Draw 2D vertex
        /// </summary>
        /// <param name="x">X coordinate</param>
        /// <param name="y">Y coordinate</param>
        public override void vertex2D(double x, double y)
        {
            // 2D vertices are stored with the fixed z value -999999.
            vertex3D(x, y, -999999);
        }

        /// <summary>
        /// Draw 3D vertex
        /// </summary>
        /// <param name="x">X coordinate</param>
        /// <param name="y">Y coordinate</param>
        /// <param name="z">Z coordinate</param>
        public override void vertex3D(double x, double y, double z)
        {
            Point3D point = new Point3D(x, y, z);
            m_Points.Add(point);
        }

        /// <summary>
        /// Draw 3D vertex (with undefined z coordinate)
        /// </summary>
        /// <param name="x">X coordinate</param>
        /// <param name="y">Y coordinate</param>
        /// <param name="z">Z coordinate</param>
        public override void vertex3DWithUndefinedZ(double x, double y, double z)
        {
            vertex3D(x, y, z);
        }

        /// <summary>
        /// Draw 4D vertex (with constant w coordinate)
        /// </summary>
        /// <param name="x">X coordinate</param>
        /// <param name="y">Y coordinate</param>
        /// <param name="z">Z coordinate</param>
        /// <param name="w">Ignored</param>
        public override void vertex4D(double x, double y, double z, double w)
        {
            // The w value is dropped.
            vertex3D(x, y, z);
        }

        /// <summary>
        /// Add index to finalize polygon handle
        /// </summary>
        /// <param name="index">Vertex index</param>
        public override void index(uint index)
        {
            m_Indices.Add(index);
        }

        /// <summary>
        /// Starting rendering of specific object
        /// </summary>
        /// <param name="objectItem">The object to render</param>
        /// <param name="args">Render arguments</param>
        /// <param name="traversalType">Traversal type. primary or secondary object</param>
        /// <returns>True to traverse the item</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool BeginRenderObject(IObjectItem objectItem, RenderArgs args, TraversalType traversalType)
        {
            // Remembers the feature being drawn; null if the item is not a feature item.
            m_QuadriFeatureItem = objectItem as QuadriFeatureItem;

            return base.BeginRenderObject(objectItem, args, traversalType);
        }

        /// <summary>
        /// Process items
        /// </summary>
        /// <param name="objectItem">Object to be processed</param>
        /// <param name="args">The arguments for the render</param>
        public override void Process(IObjectItem objectItem, RenderArgs args)
        {
            // The filter only collects primitives pushed into it, so calling it directly as the
            // first filter is an error.
            throw new InvalidOperationException("This filter cannot be used directly. Please attach it to             another one that provides the polygon DrawPrimitive to it             (e.g. QuadriToDrawPrimitiveFilter). Or, implement the data             filling in your subclass.");
        }
    }

}
