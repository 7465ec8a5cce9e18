namespace Cyvovo.Novapoint.Core.IO
{
	/// <summary>
	/// Zero means no surface geometry; stored values map to TIN or grid.
	/// </summary>
	public enum SurfaceGeometryType
	{
		/// <summary>
		/// Undefined, no surface geometry
		/// </summary>
		Undefined = 0,
		/// <summary>
		/// TIN - triangulated irregular network
		/// </summary>
		Tin = 1,
		/// <summary>
		/// Grid
		/// </summary>
		Grid = 2,
		// Files of other versions name some values by other names: those stand for the same value.
		SigradGeometryTypeMany = Tin,
		GridBased = Grid,
		TriangleSurface = Tin,
		GridSurface = Grid,
		DTM = Tin
    }
}
