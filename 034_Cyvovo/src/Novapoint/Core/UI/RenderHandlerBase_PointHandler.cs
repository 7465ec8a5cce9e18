using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Model;
using Cyvovo.Core.Math;


namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	/// Base for handlers that draw points; derived classes supply the vertex handling, while this
	/// class keeps the drawing attributes and the visitor registration.
	/// </summary>
	public abstract class PointRenderHandlerBase : RenderHandlerBase, IDrawBasicPrimitive
	{
		/// <summary>
		/// Reference to the current drawing attributes.
		/// </summary>
		protected DrawingAttrsBase m_DrawAttrs = null;

		/// <summary>
		/// Holds a type of attributes for the class we implemented here.
		/// </summary>
		protected PointDrawingAttrs m_PointAttributes;

		/// <summary>
		/// This method is declared abstract and is expected to be implemented in the
		/// derived class. It takes care of the common beginning to drawing primitives.
		/// It is the basis of applying the values from the attributes to the drivers
		/// current line style version.
		/// </summary>
		/// <param name="primitiveType">e.g. Solid Line, Arc etc.</param>
		public abstract void beginDrawPrimitive( DrawPrimitiveType primitiveType );

		/// <summary>
		/// If you don't need the z-value, then use this method instead of the vertex3D!
		/// </summary>
		/// <param name="x">Horixontal x-value</param>
		/// <param name="y">Horixontal y-value</param>
		public abstract void vertex2D( double x, double y );

		/// <summary>
		/// Should only be called if it is definitely known that the processed shape has 3D-points associated with it.
		/// </summary>
		/// <param name="x">Horixontal x-value</param>
		/// <param name="y">Horixontal y-value</param>
		/// <param name="z">Vertical z-value</param>
		public abstract void vertex3D( double x, double y, double z );

		/// <summary>
		/// If it is unknown whether the shape has 3D-info (e.g. if there is more than one 3D linear primititve in the same shape this will
		/// be the case), then use this method instead of vertex3D.
		/// </summary>
		/// <param name="x">Horixontal x-value</param>
		/// <param name="y">Horixontal y-value</param>
		/// <param name="z">Vertical z-value</param>
		public abstract void vertex3DWithUndefinedZ( double x, double y, double z );

		/// <summary>
		/// Should be used instead of vertex3D if the shape consists of QuadriRGBVertex3DAttributes.
		/// A QuadriRGBVertex3DAttribute has color associated with it. Will be splitted by QuadriDrawRGBTriStripPrimitiveNVDBVisitor
		/// into two calls: vertex3D and fourthDimension (for the color).
		/// </summary>
		/// <param name="x">Horixontal x-value</param>
		/// <param name="y">Horixontal y-value</param>
		/// <param name="z">Vertical z-value</param>
		/// <param name="w">Color channel for selection (alpha)</param>
		public abstract void vertex4D( double x, double y, double z, double w );

		/// <summary>
		/// Method will only be called if the current NVDBQuadriDraw object/the current QuadriItem is an QuadriFeatureItem and uses indexed geometry.
		/// </summary>
		/// <param name="index">Index of the feature. What this number represents is decided by the plugin deoveloper.</param>
		public abstract void index( uint index );

		public abstract void endDrawPrimitive();

		/// <summary>
		/// Registers the point drawing visitor.
		/// </summary>
		public PointRenderHandlerBase()
			: base()
		{
			m_DrawAttrs = null;
			// The filter turns model data into draw calls on this handler; only the point visitor
			// is registered, so only point geometry reaches it.
			QuadriToDrawPrimitiveFilter filter = new QuadriToDrawPrimitiveFilter( this );
			filter.registerDrawVisitor( "QuadriDrawPointsNVDBVisitor", new QuadriDrawPointsNVDBVisitor() );
			setFilter( filter );
		}

		/// <summary>
		/// Get and set the drawing attributes
		/// </summary>
		public override DrawingAttributes DrawingAttributes
		{
			get { return DrawAttrs; }
			set
			{
				// A value of another attributes type becomes null here, so the next read of
				// DrawAttrs creates fresh default point attributes.
				PointDrawingAttrs attrs = value as PointDrawingAttrs;
				m_PointAttributes = attrs;
				m_DrawAttrs = attrs;
			}
		}

		/// <summary>
		/// Name of the render handler
		/// </summary>
		public override string Name
		{
			get { return "Point"; }
		}

		/// <summary>
		/// Get and set the point drawing attributes, created on first use
		/// </summary>
		public PointDrawingAttrs DrawAttrs
		{
			get
			{
				if (null == m_PointAttributes)
				{
					m_PointAttributes = new PointDrawingAttrs();
				}
				// Reading keeps m_DrawAttrs pointing at the same object as m_PointAttributes, even
				// after they were set separately.
				m_DrawAttrs = m_PointAttributes;
				return m_PointAttributes;
			}
			set
			{
				m_PointAttributes = value;
				m_DrawAttrs = value;
			}
		}
	}

	public abstract partial class TextRenderHandlerBase : RenderHandlerBase, IDrawBasicPrimitive, IDrawTextPrimitive
	{
		/// <summary>
		/// Reference to the current drawing attributes.
		/// </summary>
		protected DrawingAttrsBase m_DrawAttrs = null;

		/// <summary>
		/// Holds a type of attributes for the class we implemented here.
		/// </summary>
		protected TextDrawingAttrs m_TextAttrs;

		/// <summary>
		/// Text information from the drawing attributes
		/// </summary>
		protected readonly TextInformation m_DefaultTextInformation;

		/// <summary>
		/// Information about the currently drawn text
		/// </summary>
		protected TextInformation m_CurrentTextInformation;

		/// <summary>
		/// is TEXT if the primitive drawn is text
		/// </summary>
		protected DrawPrimitiveType m_CurrentPrimitiveType;

		/// <summary>
		/// Sets up a default text rendering (from the drawing attributes) and registers the text
		/// drawing visitor.
		/// </summary>
		public TextRenderHandlerBase()
			: base()
		{
			m_DrawAttrs = null;
			m_DefaultTextInformation = new TextInformation();
			m_CurrentTextInformation = null;
			// Only the text visitor is registered, so this handler receives text primitives and
			// their positions.
			QuadriToDrawPrimitiveFilter filter = new QuadriToDrawPrimitiveFilter( this );
			filter.registerDrawVisitor( "QuadriDrawTextNVDBVisitor", new QuadriDrawTextNVDBVisitor() );
			setFilter( filter );
		}

		/// <summary>
		/// Get and set the drawing attributes
		/// </summary>
		public override DrawingAttributes DrawingAttributes
		{
			get { return DrawAttrs; }
			set
			{
				// A value of another attributes type becomes null here, so the next read of
				// DrawAttrs creates fresh default text attributes.
				TextDrawingAttrs attrs = value as TextDrawingAttrs;
				m_TextAttrs = attrs;
				m_DrawAttrs = attrs;
			}
		}

		/// <summary>
		/// Name of the render handler
		/// </summary>
		public override string Name
		{
			get { return "Text"; }
		}

		/// <summary>
		/// Get and set the text drawing attributes, created on first use
		/// </summary>
		public TextDrawingAttrs DrawAttrs
		{
			get
			{
				if (null == m_TextAttrs)
				{
					m_TextAttrs = new TextDrawingAttrs();
				}
				m_DrawAttrs = m_TextAttrs;
				return m_TextAttrs;
			}
			set
			{
				m_TextAttrs = value;
				m_DrawAttrs = value;
			}
		}

		/// <summary>
		/// Starts new text information if the primitive is text
		/// </summary>
		public virtual void beginDrawPrimitive( DrawPrimitiveType primitiveType )
		{
			// Only a TEXT primitive starts new text information, copied from the defaults. Other
			// primitive types keep the previous instance, which is null before any text, so vertex
			// and text calls then throw.
			if (DrawPrimitiveType.TEXT == primitiveType)
			{
				m_CurrentTextInformation = new TextInformation( m_DefaultTextInformation );
			}
			m_CurrentPrimitiveType = primitiveType;
		}

		/// <summary>
		/// Gets the text position in 2d
		/// </summary>
		public virtual void vertex2D( double x, double y )
		{
			// A 2D position is placed at height 0 and ignores VerticalDistanceToObject, unlike the
			// 3D variants.
			m_CurrentTextInformation.point.SetCoordinates( x, y, 0 );
		}

		/// <summary>
		/// Gets the text position in 3d
		/// </summary>
		public virtual void vertex3D( double x, double y, double z )
		{
			// The label is raised by the configured vertical distance; for example z 12.0 with
			// distance 2.5 puts it at 14.5.
			m_CurrentTextInformation.point.SetCoordinates( x, y, DrawAttrs.VerticalDistanceToObject + z );
		}

		/// <summary>
		/// Gets the text position in 3d
		/// </summary>
		public virtual void vertex3DWithUndefinedZ( double x, double y, double z )
		{
			m_CurrentTextInformation.point.SetCoordinates( x, y, DrawAttrs.VerticalDistanceToObject + z );
		}

		/// <summary>
		/// Not used for text
		/// </summary>
		/// <param name="x">Horixontal x-value</param>
		/// <param name="y">Horixontal y-value</param>
		/// <param name="z">Vertical z-value</param>
		/// <param name="w">Color channel for selection (alpha)</param>
		public virtual void vertex4D( double x, double y, double z, double w ) { }

		/// <summary>
		/// Not used for text
		/// </summary>
		public virtual void index( uint index ) { }

		/// <summary>
		/// Nothing to do here
		/// </summary>
		public virtual void endDrawPrimitive() { }


		#region IDrawTextPrimitive methods

		/// <summary>
		/// Sets the message to display
		/// </summary>
		public virtual void textString( string text )
		{
			m_CurrentTextInformation.text = text;
		}
		/// <summary>
		/// The direction and size for the next text string. The direction is defined
		/// in radians, 0 points along the positive x-axis and Pi/2 along the positive y-axis.
		/// </summary>
		public virtual void textRotation( double rotation )
		{
			m_CurrentTextInformation.rotation = rotation;
		}

		/// <summary>
		/// Sets text height in meters
		/// </summary>
		public virtual void textHeight( double height )
		{
			m_CurrentTextInformation.height = height;
		}

		/// <summary>
		/// Sets the font that should be used when drawing the text
		/// </summary>
		public virtual void textFont( string font )
		{
			// A null, empty or whitespace font keeps the font already held, which comes from the
			// defaults.
			if (!System.String.IsNullOrWhiteSpace( font ))
			{
				m_CurrentTextInformation.font = font;
			}
		}

		/// <summary>
		/// Defines the alignment of a string relative to the given point in space
		/// </summary>
		public virtual void textAlignment( IDrawTextPrimitive.HorizontalAlignment horizontalAlignment, IDrawTextPrimitive.VerticalAlignment verticalAlignment,
			double relativeHorizontalOffset, double relativeVerticalOffset )
		{
			m_CurrentTextInformation.horizontalAlignment = horizontalAlignment;
			m_CurrentTextInformation.verticalAlignment = verticalAlignment;
			m_CurrentTextInformation.offset.X = relativeHorizontalOffset;
			m_CurrentTextInformation.offset.Y = relativeVerticalOffset;
		}

		#endregion

		#region public methods

		/// <summary>
		/// Nothing to clean up after rendering
		/// </summary>
		public override void EndRenderObject( IObjectItem objectItem, TraversalType traversalType )
		{ }

		/// <summary>
		/// Splits the drawing attribute TextDrawingAttrs.AlignmentType enumeration to the correct
		/// text alignment for the IDrawTextPrimitive.HorizontalAlignment and 
		/// IDrawTextPrimitive.VerticalAlignment types. It's designed to be used where it is practical
		/// to use the simplified drawing attribute representation.
		/// </summary>
		/// <param name="alignmentType"></param>
		/// <param name="horizontalAlignment"></param>
		/// <param name="verticalAlignment"></param>
		public static void SplitTextDrawingAttrAlignment( TextDrawingAttrs.AlignmentType alignmentType,
			ref IDrawTextPrimitive.HorizontalAlignment horizontalAlignment,
			ref IDrawTextPrimitive.VerticalAlignment verticalAlignment )
		{
			// Alignment types not listed here leave both ref arguments unchanged, so callers
			// should initialise them first.
			switch (alignmentType)
			{
				case TextDrawingAttrs.AlignmentType.LEFT_TOP:
					{
						horizontalAlignment =
							IDrawTextPrimitive.HorizontalAlignment.LEFT;
						verticalAlignment =
							IDrawTextPrimitive.VerticalAlignment.TOP;
					}
					break;
				case TextDrawingAttrs.AlignmentType.LEFT_CENTER:
					{
						horizontalAlignment =
							IDrawTextPrimitive.HorizontalAlignment.LEFT;
						verticalAlignment =
							IDrawTextPrimitive.VerticalAlignment.CENTER;
					}
					break;
				case TextDrawingAttrs.AlignmentType.LEFT_BOTTOM:
					{
						horizontalAlignment =
							IDrawTextPrimitive.HorizontalAlignment.LEFT;
						verticalAlignment =
							IDrawTextPrimitive.VerticalAlignment.BOTTOM;
					}
					break;
				case TextDrawingAttrs.AlignmentType.CENTER_TOP:
					{
						horizontalAlignment =
							IDrawTextPrimitive.HorizontalAlignment.CENTER;
						verticalAlignment =
							IDrawTextPrimitive.VerticalAlignment.TOP;
					}
					break;
				case TextDrawingAttrs.AlignmentType.CENTER_CENTER:
					{
						horizontalAlignment =
							IDrawTextPrimitive.HorizontalAlignment.CENTER;
						verticalAlignment =
							IDrawTextPrimitive.VerticalAlignment.CENTER;
					}
					break;
				case TextDrawingAttrs.AlignmentType.CENTER_BOTTOM:
					{
						horizontalAlignment =
							IDrawTextPrimitive.HorizontalAlignment.CENTER;
						verticalAlignment =
							IDrawTextPrimitive.VerticalAlignment.BOTTOM;
					}
					break;
				case TextDrawingAttrs.AlignmentType.RIGHT_TOP:
					{
						horizontalAlignment =
							IDrawTextPrimitive.HorizontalAlignment.RIGHT;
						verticalAlignment =
							IDrawTextPrimitive.VerticalAlignment.TOP;
					}
					break;
				case TextDrawingAttrs.AlignmentType.RIGHT_CENTER:
					{
						horizontalAlignment =
							IDrawTextPrimitive.HorizontalAlignment.RIGHT;
						verticalAlignment =
							IDrawTextPrimitive.VerticalAlignment.CENTER;
					}
					break;
				case TextDrawingAttrs.AlignmentType.RIGHT_BOTTOM:
					{
						horizontalAlignment =
							IDrawTextPrimitive.HorizontalAlignment.RIGHT;
						verticalAlignment =
							IDrawTextPrimitive.VerticalAlignment.BOTTOM;
					}
					break;
				// The plain and bottom base line variants map to the same BASE_LINE vertical
				// alignment.
				case TextDrawingAttrs.AlignmentType.LEFT_BASE_LINE:
				case TextDrawingAttrs.AlignmentType.LEFT_BOTTOM_BASE_LINE:
					{
						horizontalAlignment =
							IDrawTextPrimitive.HorizontalAlignment.LEFT;
						verticalAlignment =
							IDrawTextPrimitive.VerticalAlignment.BASE_LINE;
					}
					break;
				case TextDrawingAttrs.AlignmentType.CENTER_BASE_LINE:
				case TextDrawingAttrs.AlignmentType.CENTER_BOTTOM_BASE_LINE:
					{
						horizontalAlignment =
							IDrawTextPrimitive.HorizontalAlignment.CENTER;
						verticalAlignment =
							IDrawTextPrimitive.VerticalAlignment.BASE_LINE;
					}
					break;
				case TextDrawingAttrs.AlignmentType.RIGHT_BASE_LINE:
				case TextDrawingAttrs.AlignmentType.RIGHT_BOTTOM_BASE_LINE:
					{
						horizontalAlignment =
							IDrawTextPrimitive.HorizontalAlignment.RIGHT;
						verticalAlignment =
							IDrawTextPrimitive.VerticalAlignment.BASE_LINE;
					}
					break;
			}
		}
		#endregion

		#region nested classes

		public partial class TextInformation
		{
			public string text;

			public Point3D point;

			public double rotation;

			public double height;

			public bool isInWorldUnits;

			public string font;

			public bool underline;

			public double maxAutoScale;

			public double verticalDistanceToObject;

			public IDrawTextPrimitive.HorizontalAlignment horizontalAlignment;

			public IDrawTextPrimitive.VerticalAlignment verticalAlignment;

			public Point2D offset;
			
			public QuadriFeatureItem feature;

			public TextInformation()
			{
			}

			/// <summary>
			/// Field by field copy; point, offset and feature are assigned, not cloned, so whether
			/// the copy shares them with rhs depends on whether those types are classes or structs.
			/// </summary>
			public TextInformation( TextInformation rhs )
			{
				text = rhs.text;
				point = rhs.point;
				rotation = rhs.rotation;
				height = rhs.height;
				isInWorldUnits = rhs.isInWorldUnits;
				font = rhs.font;
				underline = rhs.underline;
				maxAutoScale = rhs.maxAutoScale;
				verticalDistanceToObject = rhs.verticalDistanceToObject;
				horizontalAlignment = rhs.horizontalAlignment;
				verticalAlignment = rhs.verticalAlignment;
				offset = rhs.offset;
				feature = rhs.feature;
			}
		}
		#endregion
	}
}
