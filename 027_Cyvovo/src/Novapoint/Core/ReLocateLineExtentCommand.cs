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


		public void Undo ()
		{
		}
	}
}
