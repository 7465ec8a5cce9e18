using System.Collections.Generic;
using Cyvovo.Core.UI.SandGrid;

namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	/// A grid column control presenting a button surface
	/// </summary>
	internal class QueryButtonsGridColumn :
		ButtonGridColumnFade
	{
        /// <summary>
        /// Passes the buttons straight to the fading button column base.
        /// </summary>
        public QueryButtonsGridColumn(IEnumerable<GridRowButton> buttons)
		    : base(buttons)
		{
		}
	}
}
