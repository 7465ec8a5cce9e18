/*
 * Compares an item's Z value, as returned by GetZValue, with a configured number under one of
 * several operators, using a fixed tolerance of 0.005. When GetZValue yields null, only the
 * NotEqual operator matches. The three settings raise a RuleTuned change when they change. They
 * are written to and read from XML in the invariant culture.
 */
using System;
using System.Globalization;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using System.Xml;
using Cyvovo.Novapoint.Core;
using Geometry = Cyvovo.Core.Math.Math3DUtilities;

namespace Cyvovo.Novapoint.Core
{ 
	public partial class QuadriFeatureSpatialZCondition : QuadriBaseCondition
	{
		#region Defines

		const string TAG_VALUE = "Value";
		const string TAG_OPERATOR = "Operator";
		const string TAG_SPATIAL_ATTRIBUTE_ID = "SpatialAttributeId";


		#endregion

		#region Variables

		double m_Value;
		ZValueOperators m_Operator;
		/// <summary>
		/// The constructor starts this at 1, but ReadFromXML falls back to 0 when the element is
		/// missing or unreadable, and 0 is never written out.
		/// </summary>
		int m_SpatialAttribute;

		static log4net.ILog m_Log = log4net.LogManager.GetLogger ( typeof ( QuadriFeatureSpatialZCondition ) );

		#endregion


		#region Constructors

		public QuadriFeatureSpatialZCondition ()
		{
			m_Value = 0.0;
			m_Operator = ZValueOperators.Equal;
			m_SpatialAttribute = 1;
		}

		#endregion

		#region Propeties

		public int SpatialAttribute
		{
			get
			{
				return m_SpatialAttribute;
			}
			set
			{
				if ( value != m_SpatialAttribute )
				{
					m_SpatialAttribute = value;

					OnChanged ( RuleChangeFlags.RuleTuned );
				}
			}
		}

		public ZValueOperators Operator
		{
			get
			{
				return m_Operator;
			}
			set
			{
				if ( value != m_Operator )
				{
					m_Operator = value;

					OnChanged ( RuleChangeFlags.RuleTuned );
				}
			}
		}


		public double Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				if ( value != m_Value )
				{
					m_Value = value;

					OnChanged ( RuleChangeFlags.RuleTuned );
				}
			}
		}

		#endregion


		#region IMatchable Members

		public override bool Match ( object item )
		{
			double? zValue = GetZValue ( item );
			if ( null == zValue )
				return ( ZValueOperators.NotEqual == m_Operator );

			switch ( m_Operator )
			{
				case ZValueOperators.LessThan:
					return ( zValue.Value < m_Value );

				case ZValueOperators.LessThanOrEqual:
					// The tolerance widens the bound: with Value 10, Z 10.004 matches and 10.006
					// does not.
					return ( zValue.Value < ( m_Value + 0.005 ) );

				case ZValueOperators.GreaterThan:
					return ( zValue.Value > m_Value );

				case ZValueOperators.GreaterThanOrEqual:
					// The bound is lowered the same way: with Value 10, Z 9.996 matches and 9.994
					// does not.
					return ( zValue.Value > ( m_Value - 0.005 ) );

				case ZValueOperators.Equal:
					return ( Geometry.AreEqual ( zValue.Value, m_Value, 0.005 ) );

				case ZValueOperators.NotEqual:
					return ( !Geometry.AreEqual ( zValue.Value, m_Value, 0.005 ) );

				case ZValueOperators.Divisible:
					// The C# remainder keeps the sign of the dividend, hence the Abs. With Value
					// 2.5, Z 12.5 and -12.501 match, but Z 12.498 leaves 2.498 and does not match.
					// Value 0 or an infinite Z gives NaN, which never matches.
					double num = zValue.Value % m_Value;
					if ( double.IsNaN ( num ) )
						return false;
					return ( System.Math.Abs ( num ) < 0.005 );
			}
			// Operator values outside the named cases never match.
			return false;
		}

		#endregion

		#region ICondition Members

		public override string Description
		{
			get { return "Z-value condition"; }
		}


		public override void WriteToXML ( XmlWriter xmlWriter )
		{
			System.Globalization.CultureInfo info = CultureInfo.InvariantCulture;

			// An id of 0 is not written, and reading the XML back then yields 0 again.
			if ( 0 != m_SpatialAttribute )
			{
				xmlWriter.WriteStartElement ( TAG_SPATIAL_ATTRIBUTE_ID );
				xmlWriter.WriteString ( m_SpatialAttribute.ToString ( info ) );
				xmlWriter.WriteEndElement ();
			}

			// Write operator
			xmlWriter.WriteStartElement ( TAG_OPERATOR );
			// Written as the enum name, which ReadFromXML parses while ignoring case.
			xmlWriter.WriteString ( m_Operator.ToString () );
			xmlWriter.WriteEndElement ();

			// Write value
			xmlWriter.WriteStartElement ( TAG_VALUE );
			xmlWriter.WriteString ( m_Value.ToString ( info ) );
			xmlWriter.WriteEndElement ();
		}


		public override void ReadFromXML ( XmlNode xmlNode )
		{
			CultureInfo cultureInfo = CultureInfo.InvariantCulture;

			ArgumentException exc = null;

			int spatialAttribute = 0;
			double val = 0.0;
			ZValueOperators op = ZValueOperators.Equal;
			// Elements that are missing or fail to parse leave 0, 0.0 and Equal. All three fields
			// are then overwritten, without a change event.
			foreach ( XmlNode currentNode in xmlNode.ChildNodes )
			{
				if ( XmlNodeType.Element == currentNode.NodeType )
				{
					if ( currentNode.LocalName == TAG_SPATIAL_ATTRIBUTE_ID )
					{
						// Read spatial attribute id
						if ( !int.TryParse ( currentNode.InnerText, NumberStyles.Integer, cultureInfo, out spatialAttribute ) )
							m_Log.ErrorFormat ( "Invalid Integer spatial attribute type id ({0}) in XML", currentNode.InnerText );
					}
					else if ( currentNode.LocalName == TAG_OPERATOR )
					{
						// Read operator
						try
						{
							// Case is ignored. An unknown name is logged and leaves op as it was.
							op = (ZValueOperators)Enum.Parse ( typeof ( ZValueOperators ), currentNode.InnerText, true );
						}
						catch ( ArgumentException ae )
						{
							exc = ae;
							// log error
							m_Log.Error ( string.Format ( "Invalid Operator element ({0}) in XML", currentNode.InnerText ), ae );
						}
					}
					else if ( currentNode.LocalName == TAG_VALUE )
					{
						// Read value
						if ( !double.TryParse ( currentNode.InnerText, NumberStyles.Float, cultureInfo, out val ) )
							m_Log.ErrorFormat ( "Invalid Value element '{0}'. Must be a number.", currentNode.InnerText );
					}
				}
			}
			m_SpatialAttribute = spatialAttribute;
			m_Operator = op;
			m_Value = val;
		}

		#endregion
	}
}
