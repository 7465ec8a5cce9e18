using System;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
	/// <summary>
	/// Records a feature's start and end values together with the reference link IDs it is moved
	/// from and to.
	/// </summary>
	public class ReLocateLineExtentCommand : ICommand
	{
		ValueType m_startPoint;
		ValueType m_endPoint;

		int m_previousRefLinkID;
		int m_currentRefLinkID;
		bool m_IsExecuted;


		QuadriFeatureItem m_feature;


		public ReLocateLineExtentCommand ( QuadriFeatureItem feature, int previousRefLinkID, int currentRefLinkID, ValueType start, ValueType end )
		{
			m_startPoint = start;
			m_endPoint = end;
			m_previousRefLinkID = previousRefLinkID;
			m_currentRefLinkID = currentRefLinkID;
			m_feature = feature;
		}


		/// <summary>
		/// Moves each line extent of the feature on the previous reference link to the current one, from the start
		/// to the end position (0 to 1) it was given, keeping its direction. A command runs at most once.
		/// </summary>
		public void Execute ()
		{
			if ( m_IsExecuted )
				throw new InvalidOperationException ( "Execute can not be run twice" );

			QuadriLocationalAttributeSet locations = m_feature.LocationalAttributes;
			for ( int i = 0; i < locations.Count; i++ )
			{
				QuadriLineExtentAttribute extent = locations.GetLocationalAttributeAt ( i ) as QuadriLineExtentAttribute;
				if ( null == extent )
					continue;
				QuadriSectionOnRefLink section = (QuadriSectionOnRefLink)extent.GetValue ();
				if ( section.NetElementId == m_previousRefLinkID )
					extent.SetValue ( new QuadriSectionOnRefLink ( m_currentRefLinkID, Convert.ToDouble ( m_startPoint ), Convert.ToDouble ( m_endPoint ), section.Direction ) );
			}

			m_IsExecuted = true;
		}


		public void Undo ()
		{
		}
	}
}
