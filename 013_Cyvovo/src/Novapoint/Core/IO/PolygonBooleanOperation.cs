namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// CSG operation (Constructed Solid Geometry)
	/// </summary>
	public enum PolygonBooleanOperation
	{
        /// <summary>
        /// Undefined, no operation
        /// </summary>
        POLYGON_OPERATION_UNDEFINED = 0,

		/// <summary>
		/// Boolean OR,
		/// One InputPolygon's interior is union with empty interior with other InputPolygon's interior.
		/// One InputPolygon's exterior is union with other InputPolygon's interior.
		/// Output = (One InputPolygon's interior are not holes)
		///        + (One InputPolygon's holes that are not in Other InputPolygon's interiors)
		/// </summary>
		POLYGON_OPERATION_UNION_A_OR_UNION_B = 1,
		
		/// <summary>
		/// Boolean OR
		/// Input = (One InputPolygon, Another InputPolygon)
		/// Output = (One InputPolygon's interior are not holes)
		///        + (One InputPolygon's holes that are not in Other InputPolygon's interiors)
		///        + (Another InputPolygon's interior are not holes)
		///        + (Another InputPolygon's holes that are not in One InputPolygon's interiors)
		/// </summary>
		POLYGON_OPERATION_UNION = 2,
		
		/// <summary>
		/// Boolean subtraction,
		/// Input = (Area, Another InputPolygon or Another InputPolygon)
		/// Formula : Area not in Another InputPolygon or Another InputPolygon = Sum of Area holes' interior + InputPolygon.area - Result.area
		/// Every holes touching by Another InputPolygon's or Another InputPolygon's boundary are merged into one hole
		/// If some of these holes are the same, there is no influence.
		/// If the user wants to have a boolean operation on each of Another InputPolygon's or Another InputPolygon's features independently,
		/// then we must to do it more than one times.
		/// This is because Another InputPolygon's or Another InputPolygon's features can overlap some others holes
		/// </summary>
		POLYGON_OPERATION_A_NOT_B = 3,
		
		/// <summary>
		/// Boolean subtraction 
		/// Input = (Another InputPolygon or Another InputPolygon, Area)
		/// Formula : Area not in Another InputPolygon or Another InputPolygon = Sum of Area holes' interior + Area.area - Result.area
		/// Every holes touching by Another InputPolygon's or Another InputPolygon's boundary are merged into one hole
		/// If some of these holes are the same, there is no influence.
		/// If the user wants to have a boolean operation on each of Another InputPolygon's or Another InputPolygon's features independently,
		/// then we must to do it more than one times.
		/// This is because Another InputPolygon's or Another InputPolygon's features can overlap some others holes
		/// </summary>
		POLYGON_OPERATION_B_NOT_A = 4,
		
		/// <summary>
		/// Boolean AND
		/// </summary>
		POLYGON_OPERATION_INTERSECTION = 5,
		
		/// <summary>
		/// Boolean XOR
		/// Input = (One InputPolygon, Another InputPolygon)
		/// Output = (Not AppearInTwoAreas)*{(One InputPolygon)+(Another InputPolygon)}
		/// </summary>
		POLYGON_OPERATION_XOR = 6
	}
}
