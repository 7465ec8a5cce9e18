/*
 * Abstract base for pattern-style handlers. Subclasses implement the IDrawBasicPrimitive calls,
 * while the base names the handler and holds PatternStyleDrawingAttrs, created on first read and
 * mirrored into the general m_DrawAttrs field.
 */
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Beldalio.Core.UI
{
	public abstract class PatternStyleRenderHandlerBase : RenderHandlerBase,IDrawBasicPrimitive
	{
		/// <summary>
		/// Points at whichever attribute object was last set or read; subclasses such as
		/// ColorStripeRenderHandlerBase store their own attribute type here.
		/// </summary>
		protected DrawingAttrsBase m_DrawAttrs;
		protected PatternStyleDrawingAttrs m_PatternStyleAttrs;

		public abstract void beginDrawPrimitive(DrawPrimitiveType primitiveType);
		public abstract void vertex2D(double x, double y);
		public abstract void vertex3D(double x, double y, double z);
		public abstract void vertex3DWithUndefinedZ(double x, double y, double z);
		public abstract void vertex4D(double x, double y, double z, double w);
		public abstract void index(uint index);
		public abstract void endDrawPrimitive();
		
		/// <summary>
		/// Nothing is released here; both branches just pass the disposing flag to the base.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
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

		public override DrawingAttributes DrawingAttributes
		{
			get { return DrawAttrs; }
			set 
			{
				// Any value that is not PatternStyleDrawingAttrs becomes null, and the next
				// DrawAttrs read creates defaults.
				PatternStyleDrawingAttrs patternStyleDrawingAttributes = value as PatternStyleDrawingAttrs;
				m_PatternStyleAttrs = patternStyleDrawingAttributes;
				m_DrawAttrs = patternStyleDrawingAttributes;
			}
		}

		public override string Name
		{
			get {return "PatternStyle";}
		}

		public PatternStyleDrawingAttrs DrawAttrs
		{
			get
			{
				if(null == m_PatternStyleAttrs)
				{
					m_PatternStyleAttrs = new PatternStyleDrawingAttrs();
				}
				m_DrawAttrs = m_PatternStyleAttrs;
				return m_PatternStyleAttrs;
			}

			set
			{
				m_PatternStyleAttrs = value;
				m_DrawAttrs = value;
			}
		}
	}
}
