using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
	/// <summary>
	/// Collects the segments (from and to station) whose boundaries overlap themselves.
	/// </summary>
	public class SelfCrossingMessageHandler : MessageHandler
	{
		private readonly List<Tuple<double, double>> m_segments = new List<Tuple<double, double>>();

		public void AddSelfCrossingSegment(double from, double to)
		{
			m_segments.Add(new Tuple<double, double>(from, to));
		}

		public bool HasSelfCrossing()
		{
			return m_segments.Count > 0;
		}

		public List<Tuple<double, double>> GetSelfCrossingSegments()
		{
			return m_segments;
		}
	}
}
