/*
 * Holds a base line that either follows a referenced feature's design curve or is a sketched 2D
 * line, plus from/to offsets and an integer identifier. Every property setter stores its value and
 * then calls NotifyChange. The chainage helpers search the referenced feature's spatial attributes
 * for the first QuadriDesignCurve3DAttribute and shift values by that curve's start chainage. A
 * sketched base line skips this search and uses plain meters. Derived classes supply the arrow
 * lines and the projection area.
 */
using System.Collections.Generic;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.ObjectRenderSystem;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.UI
{
	public abstract class BaseLineObjectItem : TemporaryBaseObjectItem
	{

		private double m_fromOffset = 0;
		private double m_toOffset = 0;
		private IObjectItem m_refToGeometry = null;
		private int m_Identifier = 0;
		private bool m_isSketchedBaseLine = false;
		private LineString2D m_sketchedLine = null;

		#region Constructors

		public BaseLineObjectItem( QuadriModel model )
			: base( model ) { }

		public BaseLineObjectItem()
			: base() { }

		#endregion

		#region Methods

		/// <summary>
		/// Two base lines are equal when their Identifier values match, whatever their geometry or
		/// offsets. Any object that is not a BaseLineObjectItem is unequal.
		/// </summary>
		public override bool Equals( IObjectBase other )
		{
			BaseLineObjectItem olio = other as BaseLineObjectItem;
			if (olio != null)
				return ( Identifier == olio.Identifier );
			return false;
		}
		#endregion
		#region Properties

		public LineString2D SketchedBaseLine
		{
			get { return m_sketchedLine; }
			set
			{
				m_sketchedLine = value;
				NotifyChange();
			}
		}


		public int Identifier
		{
			get { return m_Identifier; }
			set
			{
				m_Identifier = value;
				NotifyChange();
			}
		}
		public bool IsSketchedBaseLine
		{
			get { return m_isSketchedBaseLine; }
			set
			{
				m_isSketchedBaseLine = value;
				NotifyChange();
			}
		}
		public double FromOffset
		{
			get { return m_fromOffset; }
			set
			{
				m_fromOffset = value;
				NotifyChange();
			}
		}

		public double ToOffset
		{
			get { return m_toOffset; }
			set
			{
				m_toOffset = value;
				NotifyChange();
			}
		}

		/// <summary>
		/// Gets whether the base line has chainages: it follows its referenced geometry, not a
		/// sketched line.
		/// </summary>
		public bool ChainagePossible
		{
			get { return !m_isSketchedBaseLine; }
		}

		public IObjectItem RefToGeometry
		{
			get { return m_refToGeometry; }
			set
			{
				m_refToGeometry = value;
				NotifyChange();
			}
		}

		#endregion

		#region Special functions

		/// <summary>
		/// Adds the design curve's start chainage to a distance along the line, so start 1200 and
		/// meter 35 give 1235. A sketched line returns the meter value unchanged.
		/// </summary>
		public double MeterToChainage( double meter )
		{
			if (!ChainagePossible)
				return meter;
			for (int i = 0; RefToGeometry is QuadriFeatureItem refFeature && i < refFeature.SpatialAttributes.Count; i++)
			{
				QuadriDesignCurve3DAttribute dc3da = refFeature.SpatialAttributes.GetAttributeAt( i ) as QuadriDesignCurve3DAttribute;
				if (dc3da!=null)
				{
					double start = dc3da.DesignCurve.GetStartChainage();
					double end = dc3da.DesignCurve.GetEndChainage();
					return (start + meter);
				}

			}
			// Reached when RefToGeometry is not a QuadriFeatureItem or has no design curve
			// attribute.
			return -1;
		}
		public double StartChainage()
		{
			if (!ChainagePossible)
				return 0;
			for (int i = 0; RefToGeometry is QuadriFeatureItem refFeature && i < refFeature.SpatialAttributes.Count; i++)
			{
				QuadriDesignCurve3DAttribute dc3da = refFeature.SpatialAttributes.GetAttributeAt( i ) as QuadriDesignCurve3DAttribute;
				if (dc3da!=null)
				{
					return dc3da.DesignCurve.GetStartChainage();
				}

			}
			return 0;
		}

		/// <summary>
		/// Inverse of MeterToChainage: chainage 1235 with start 1200 gives 35 meters. It returns -1
		/// when no design curve is found.
		/// </summary>
		public double ChainageToMeter( double chainage )
		{
			if (!ChainagePossible)
				return chainage;
			for (int i = 0; RefToGeometry is QuadriFeatureItem refFeature && i < refFeature.SpatialAttributes.Count; i++)
			{
				QuadriDesignCurve3DAttribute dc3da = refFeature.SpatialAttributes.GetAttributeAt( i ) as QuadriDesignCurve3DAttribute;
				if (dc3da!=null)
				{
					double start = dc3da.DesignCurve.GetStartChainage();
					double end = dc3da.DesignCurve.GetEndChainage();
					return (chainage - start);
				}

			}
			return -1;
		}

		public abstract List<LineString2D> GetArrowLines();
		public abstract Polygon2D GetProjectionArea();

		#endregion

	}
}
