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
			TYPE_INCLINATION_ROADSURFACEPOINTS = 3
		};

		public PavementRotationTypes()
		{
		}
	}
}
