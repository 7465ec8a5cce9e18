/*
 * Carries feature catalog settings: list addresses, the catalog file and keyed resource addresses
 * to download, owner and producer names, and identifiers.
 */
using System;
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Wizard.QuadriCommunity
{
	internal class QcFeatureCatalogInfo
	{
		public Uri OfficialFeatureCatalogs { get; set; }
		public Uri CustomizedFeatureCatalogs { get; set; }
		public Uri FeatureCatalogUri { get; set; }
		public Dictionary<string, Uri> ResourcesUri { get; set; }
		public string Owner { get; set; }
		public string Producer { get; set; }
		public int Pid { get; set; }
		public string Name { get; set;}
	}
}
