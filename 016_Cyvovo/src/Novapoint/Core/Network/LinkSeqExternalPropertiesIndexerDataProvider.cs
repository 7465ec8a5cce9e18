/*
 * Collects the distinct ref links that features are connected to. AddFeature walks a feature's
 * connected net elements and passes each one that is a QuadriRefLink to AddRefLink. Result exposes
 * the gathered set, which keeps growing over repeated calls because nothing ever clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyvovo.Novapoint.Core.Network
{
	internal class LinkSeqExternalPropertiesIndexerDataProvider : IExternalPropertiesIndexerDataProvider
	{
		public virtual void AddFeature(QuadriFeatureItem feature)
		{
			QuadriNetElementSet allConnectedNetElements = feature.GetConnectedNetElements();
			for (int i = 0, indexedCount = allConnectedNetElements.Count; i < indexedCount; i++)
			{
				var refLink = allConnectedNetElements.GetItem(i) as QuadriRefLink;
				if (refLink != null)
				{
					AddRefLink(refLink);
				}
			}
		}

		public virtual void AddRefLink(QuadriRefLink refLink)
		{
			if (!m_refLink.Contains(refLink))
				m_refLink.Add(refLink);
		}

		public HashSet<QuadriRefLink> Result { get { return m_refLink; } }

        private HashSet<QuadriRefLink> m_refLink = new HashSet<QuadriRefLink>();
	}
}
