using System;
using System.Diagnostics;

using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Model;
using Cyvovo.Beldalio.Core.UI;

namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	/// This class acts as a filter, and as such it delegates ICAD* calls
	/// to the next filter. In this class you can override ICAD* functions
	/// to use and/or change the data that is used on subsequent filters.
	/// 
	/// This base defines the interfaces IDrawPrimitive and IDrawTexture.
	/// Currently IDrawTextPrimitive and IDrawSectionPrimitive also need
	/// to be implemented.
	/// </summary>
	public abstract class RenderFilter : IDrawPrimitive, IDrawTexture, IDrawTextPrimitive, IDrawSectionPrimitive
	{
		/// <summary>
		/// Only m_Next is set directly; the cached interface fields below are refreshed only
		/// through the Next setter, so they stay in step with it.
		/// </summary>
		private IDrawPrimitive m_Next = null;               //Next IDrawPrimitive filter in chain
		private IDrawBasicPrimitive m_NextBasic = null;     //Cached interface implemention of  m_Next
		private IDrawTextPrimitive m_NextText = null;       //Cached interface implemention of  m_Next
		private IDrawSectionPrimitive m_NextSection = null; //Cached interface implemention of  m_Next
		private IDrawTexture m_NextTexture = null;          //Cached interface implemention of  m_Next

		/// <summary>
		/// This method will parse the arguments and calls private attribute handlers, and is
		/// intended to be used as a base class.
		/// 
		/// Thus the more derived class will need to implement the protected attribute handles
		/// it needs to in order to do something meaningful.
		/// </summary>
		/// <param name="objectItem">Object to render</param>
		/// <param name="args">Render Arguments</param>
		public abstract void Process( IObjectItem objectItem, RenderArgs args );


		#region Constructor

		/// <summary>
		/// Cunstructor
		/// </summary>
		public RenderFilter()
		{
			m_Next = null;
		}

		#endregion

		#region Fake it up

		/// <summary>
		/// Get and set the next filter or render handler in the chain.
		/// </summary>
		public virtual IDrawPrimitive Next
		{
			get { return m_Next; }
			set
			{
				// Each cast may yield null, and each forwarding method then drops calls of that
				// interface instead of throwing.
				m_Next = value;
				m_NextBasic = value as IDrawBasicPrimitive;
				m_NextText = value as IDrawTextPrimitive;
				m_NextSection = value as IDrawSectionPrimitive;
				m_NextTexture = value as IDrawTexture;
			}
		}

		/// <summary>
		/// Get and set the next last visitor in the chain
		/// </summary>
		public virtual IDrawPrimitive Last
		{
			get
			{
				RenderFilter renderFilter = Next as RenderFilter;
				if( renderFilter == null )
					return Next;
				return renderFilter.Last;
			}
			set
			{
				RenderFilter renderFilter = Next as RenderFilter;
				if( renderFilter == null )
					Next = value;
				else
					renderFilter.Last = value;
			}
		}

		/// <summary>
		/// Get the next IDrawBasicPrimitive visitor
		/// </summary>
		public virtual IDrawBasicPrimitive NextBasic
		{
			get { return m_NextBasic; }
		}

		/// <summary>
		/// Get the next IDrawTextPrimitive visitor
		/// </summary>
		public virtual IDrawTextPrimitive NextText
		{
			get { return m_NextText; }
		}

		/// <summary>
		/// Get the next IDrawSectionPrimitive visitor
		/// </summary>
		public virtual IDrawSectionPrimitive NextSection
		{
			get { return m_NextSection; }
		}

		/// <summary>
		/// Get the next texture visitor
		/// </summary>
		public virtual IDrawTexture NextTexture
		{
			get { return m_NextTexture; }
		}

		#endregion


		#region IDrawPrimitive methods

		/// <summary>
		/// Prepare rendering of IObjectItem
		/// </summary>
		/// <param name="objectItem">Object to render</param>
		/// <param name="args">Render Arguments</param>
		/// <param name="traversalType">Recursive traversal</param>
		public virtual bool BeginRenderObject( IObjectItem objectItem, RenderArgs args, TraversalType traversalType )
		{
			// With no next element the object is reported as not begun, so a filter at the end of
			// the chain stops rendering.
			if( null != Next )
				return Next.BeginRenderObject( objectItem, args, traversalType );
			return false;
		}

		/// <summary>
		/// Prepare drawing traversal on visitor
		/// </summary>
		/// <param name="visitorId">Identifier of visitor</param>
		public virtual bool BeginDrawVisitor( string visitorId )
		{
			if( null != Next )
				return Next.BeginDrawVisitor( visitorId );
			return false;
		}

		/// <summary>
		/// Finish drawing traversal on visitor
		/// </summary>
		/// <param name="visitorId">Visitor identifier</param>
		public virtual void EndDrawVisitor( string visitorId )
		{
			if( null != Next )
				Next.EndDrawVisitor( visitorId );
		}

		/// <summary>
		/// Cleanup after rendering on visitor
		/// </summary>
		/// <param name="objectItem">The rendered object</param>
		/// <param name="traversalType">Recursive traversal</param>
		public virtual void EndRenderObject( IObjectItem objectItem, TraversalType traversalType )
		{
			if( null != Next )
				Next.EndRenderObject( objectItem, traversalType );
		}
		#endregion

		#region IDrawTexture methods

		/// <summary>
		/// Begin texture visit
		/// </summary>
		/// <param name="builtinTexture">Texture to draw</param>
		public virtual void beginTexture( FeatureBuiltinTextureWrapper builtinTexture )
		{
			if( null != NextTexture )
				NextTexture.beginTexture( builtinTexture );
		}

		/// <summary>
		/// End texture visiting
		/// </summary>
		public virtual void endTexture()
		{
			if( null != NextTexture )
				NextTexture.endTexture();
		}

		#endregion

		#region IDrawBasicPrimitive methods

		/// <summary>
		/// Begin drawing primitives
		/// </summary>
		/// <param name="primitiveType">Type of primitives to draw</param>
		public virtual void beginDrawPrimitive( DrawPrimitiveType primitiveType )
		{
			if( null != NextBasic )
				NextBasic.beginDrawPrimitive( primitiveType );
		}

		/// <summary>
		/// Pass the next vertex information
		/// </summary>
		/// <param name="x">X coordinate</param>
		/// <param name="y">Y coordinate</param>
		public virtual void vertex2D( double x, double y )
		{
			if( null != NextBasic )
				NextBasic.vertex2D( x, y );
		}

		/// <summary>
		/// Pass the next vertex information
		/// </summary>
		/// <param name="x">X coordinate</param>
		/// <param name="y">Y coordinate</param>
		/// <param name="z">Z coordinate</param>
		public virtual void vertex3D( double x, double y, double z )
		{
			if( null != NextBasic )
				NextBasic.vertex3D( x, y, z );
		}

		/// <summary>
		/// Pass the next vertex information
		/// </summary>
		/// <param name="x">X coordinate</param>
		/// <param name="y">Y coordinate</param>
		/// <param name="z">Z coordinate</param>
		public virtual void vertex3DWithUndefinedZ( double x, double y, double z )
		{
			if( null != NextBasic )
				NextBasic.vertex3DWithUndefinedZ( x, y, z );
		}

		/// <summary>
		/// Pass the next vertex information
		/// </summary>
		/// <param name="x">X coordinate</param>
		/// <param name="y">Y coordinate</param>
		/// <param name="z">Z coordinate</param>
		/// <param name="w">Alpha value</param>
		public virtual void vertex4D( double x, double y, double z, double w )
		{
			if( null != NextBasic )
				NextBasic.vertex4D( x, y, z, w );
		}

		/// <summary>
		/// Pass the next index information
		/// </summary>
		/// <param name="index">The index information</param>
		public virtual void index( uint index )
		{
			if( null != NextBasic )
				NextBasic.index( index );
		}

		/// <summary>
		/// Finish the primitive to draw
		/// </summary>
		public virtual void endDrawPrimitive()
		{
			if( null != NextBasic )
				NextBasic.endDrawPrimitive();
		}

		#endregion

		#region IDrawTextPrimitive methods

		/// <summary>
		/// Pass the text string
		/// </summary>
		public virtual void textString( string text )
		{
			if( null != NextText )
				NextText.textString( text );
		}

		/// <summary>
		/// Pass the text rotation
		/// </summary>
		public virtual void textRotation( double rotation )
		{
			if( null != NextText )
				NextText.textRotation( rotation );
		}

		/// <summary>
		/// Pass the text height
		/// </summary>
		public virtual void textHeight( double height )
		{
			if( null != NextText )
				NextText.textHeight( height );
		}

		/// <summary>
		/// Pass the text font name
		/// </summary>
		public virtual void textFont( string font )
		{
			if( null != NextText )
				NextText.textFont( font );
		}

		/// <summary>
		/// Pass the text alignment information
		/// </summary>
		public virtual void textAlignment( IDrawTextPrimitive.HorizontalAlignment horizontalAlignment, IDrawTextPrimitive.VerticalAlignment verticalAlignment,
			double relativeHorizontalOffset, double relativeVerticalOffset )
		{
			if( null != NextText )
				NextText.textAlignment( horizontalAlignment, verticalAlignment, relativeHorizontalOffset, relativeVerticalOffset );
		}

		#endregion

		#region IDrawSectionPrimitive methods

		/// <summary>
		/// Pass the current section index
		/// </summary>
		/// <param name="sectionIndex">Section index</param>
		/// <returns>True if visitor should visit</returns>
		public virtual bool sectionIndex( uint sectionIndex )
		{
			// With no section visitor next in the chain the section is reported as not to be
			// visited.
			if( null != NextSection )
				return NextSection.sectionIndex( sectionIndex );
			return false;
		}

		/// <summary>
		/// Sets the current section object reference.
		/// </summary>
		/// <param name="sectionItem">Current section object</param>
		public virtual void currentSectionItem( ISectionItemWrapper sectionItem )
		{
			if( null != NextSection )
				NextSection.currentSectionItem( sectionItem );
		}


		#endregion
		}
}
