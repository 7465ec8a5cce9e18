/*
 * Draws a tree at every vertex it receives. The height is picked at random between MinH and MaxH,
 * the width follows from the tree texture's aspect ratio, and both go to the abstract RenderTree.
 * Primitive begin, end and index calls are ignored, so the primitive type does not matter. Render
 * calls Initialize with the object's model before base rendering starts.
 */
using System;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Beldalio.Core.UI
{
	public abstract partial class PolygonOfTreesRenderHandlerBase : RenderHandlerBase,IDrawBasicPrimitive
	{
		protected DrawingAttrsBase m_DrawAttrs;
		protected PolygonOfTreesDrawingAttrs m_PolygonOfTreesAttrs;
		private int m_TreeTextureWidth;
		private int m_TreeTextureHeight;
		private Random m_Random;
		private ProjectToTINFilter m_ProjectToTINs;
		private bool m_IsInitialized = false;
		private RenderFilter m_RandomTrees;

		/// <summary>
		/// Initializes a new instance of the <see cref="PolygonOfTreesRenderHandlerBase"/> class.
		/// </summary>
		public PolygonOfTreesRenderHandlerBase()
		{
		}


		public override DrawingAttributes DrawingAttributes
		{
			get { return DrawAttrs; }
			set
			{
				PolygonOfTreesDrawingAttrs treesAttrs = value as PolygonOfTreesDrawingAttrs;
				m_PolygonOfTreesAttrs = treesAttrs;
				m_DrawAttrs = treesAttrs;
			}
		}


		public override string Name => "PolygonOfTrees";


		public PolygonOfTreesDrawingAttrs DrawAttrs
		{
			get
			{
				if (null == m_PolygonOfTreesAttrs)
				{
					m_PolygonOfTreesAttrs = new PolygonOfTreesDrawingAttrs();
				}
				m_DrawAttrs = m_PolygonOfTreesAttrs;
				return m_PolygonOfTreesAttrs;
			}

			set
			{
				m_PolygonOfTreesAttrs = value;
				m_DrawAttrs = value;
			}
		}

		/// <summary>
		/// Begins the drawing of a primitive (triangle, line..)
		/// </summary>
		public virtual void beginDrawPrimitive(DrawPrimitiveType primitiveType)
		{
		}

		public virtual void vertex2D(double x, double y)
		{
			// 2D vertices are placed at z = 0.
			vertex3D(x, y, 0.0);
		}

		public virtual void vertex3D(double x, double y, double z)
		{
			// Uses the field directly rather than DrawAttrs, so the attributes, m_Random and the
			// texture size must already be set when vertices arrive.
			double treeHeight = m_PolygonOfTreesAttrs.MinH;
			double maxHeight = m_PolygonOfTreesAttrs.MaxH;
			// Example: MinH 5, MaxH 15 and NextDouble 0.3 give 0.3 * 10 + 5 = 8.
			treeHeight = m_Random.NextDouble() * (maxHeight - treeHeight) + treeHeight;

			// Keeps the texture's proportions: a 64 by 128 texture and height 8 give width 64 * 8
			// / 128 = 4. The division is done in double, so a texture height of 0 gives infinity
			// or NaN rather than an exception.
			double treeWidth = m_TreeTextureWidth * treeHeight / m_TreeTextureHeight;

			Point3D ptLocation = new Point3D(x, y, z);

			RenderTree(ptLocation, treeWidth, treeHeight);
		}

		public virtual void vertex3DWithUndefinedZ(double x, double y, double z)
		{
			vertex3D(x, y, z);
		}

		public virtual void vertex4D(double x, double y, double z, double w)
		{
			// The w component is dropped.
			vertex3D(x, y, z);
		}

		public virtual void index(uint index)
		{
		}

		public virtual void endDrawPrimitive()
		{
		}


		/// <summary>
		/// Called by the Owner (RenderEngine).
		/// </summary>
		/// <param name="objectItem"></param>
		/// <param name="args"></param>
		public override void Render(IObjectItem objectItem, RenderArgs args)
		{
			// The object must implement IModelBasedObject; any other type throws
			// InvalidCastException.
			ModelBase model = ((IModelBasedObject)objectItem).Model;

			Initialize(model);

			base.Render(objectItem, args);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					// Clean up managed resources. 
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					// Clean up unmanaged resources.
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}


		#region Abstract methods

		protected abstract void RenderTree(Point3D treeLocation, double treeWidth, double treeHeight);

		#endregion Abstract methods
	}
}
