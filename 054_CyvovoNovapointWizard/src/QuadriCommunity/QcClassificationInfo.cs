/*
 * Holds the classification API address that the section handler reads and writes.
 */
using System;

namespace Cyvovo.Novapoint.Wizard.QuadriCommunity
{
	internal class QcClassificationInfo
	{
		public Uri ApiUri { get; set; }
	}
}
