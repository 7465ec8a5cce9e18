/*
 * Enumerates the grid view modes and the view-mode and grouping conditions a column's visibility
 * can depend on.
 */
using System.Diagnostics.CodeAnalysis;

namespace Cyvovo.Novapoint.Core.UI
{
	/// <summary>
	///   Specifiek voor de QueryGrid
	/// </summary>
	public enum QueryGridViewModes
	{
		Compact = 0,
		Details = 1,
	}

	internal enum ColumnVisibility
	{
		Always,
		WhenDetailView,
		WhenNotGrouped,
		WhenDetailViewAndNotGrouped,
		Never,
	}
}
