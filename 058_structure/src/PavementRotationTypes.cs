namespace structure
{
	public class PavementRotationTypes
	{
		/// <summary>
		/// Zero marks an undefined inclination, so a default-initialised value reads as undefined.
		/// </summary>
		public enum PavementRotationType_e
		{
			TYPE_INCLINATION_UNDEFINED = 0,
			TYPE_INCLINATION_NONE = 1,
			TYPE_INCLINATION_TUNNELROTATION = 2,
			TYPE_INCLINATION_ROADSURFACEPOINTS = 3,
			// Files of other versions name some values by other names: those stand for the same value.
			TYPE_INCLINATION_AUTOMATIC = TYPE_INCLINATION_UNDEFINED,
			TYPE_INCLINATION_FIXVALUE = TYPE_INCLINATION_NONE,
			NOT = TYPE_INCLINATION_NONE,
			ROTATED = TYPE_INCLINATION_TUNNELROTATION,
			ROTATED_180 = TYPE_INCLINATION_ROADSURFACEPOINTS
		};

		public PavementRotationTypes()
		{
		}
	}
}
