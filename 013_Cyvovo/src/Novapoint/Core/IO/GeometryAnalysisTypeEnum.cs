/*
 * Numbers the kinds of geometry analysis, each locating one sort of object or node.
 */
namespace Cyvovo.Novapoint.Core.IO
{
	public enum GeometryAnalysisTypeEnum
	{
		/// <summary>
		/// Numbering starts at one, so no member has the value zero.
		/// </summary>
		GAT_LOCATE_CROSSING_OBJECT = 1,
		GAT_LOCATE_ZERO_LENGTH_OBJECT = 2,
		GAT_LOCATE_SHORT_OBJECT = 3,
		GAT_LOCATE_DUPLICATE_OBJECT = 4,
		GAT_LOCATE_UNDERSHOOTS = 5,
		GAT_LOCATE_APPARENT_INTERSECTION = 6,
		GAT_LOCATE_SNAP_CLUSTERED_NODES = 7,
		GAT_LOCATE_PSEUDO_NODES = 8,
		GAT_LOCATE_DANGLING_OBJECTS = 9,
        
		GAT_LOCATE_WEEDING_POLYLINE = 10,

		GAT_LOCATE_SIMPLIFY_OBJECTS = 11
	}
	
}
