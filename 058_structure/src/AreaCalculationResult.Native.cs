namespace structure
{
	public partial class AreaCalculationResult
	{
		/// <summary>
		/// Lets go of the native result; it belongs to whoever handed it over with SetNative.
		/// </summary>
		private unsafe void mej()
		{
			m_native = null;
		}
	}
}
