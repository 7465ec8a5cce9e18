using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	public partial class AreaCalculationResult
	{
		private bool m_ownsNative;

		/// <summary>
		/// A new, empty result that this wrapper owns (a calculation fills it).
		/// </summary>
		public unsafe AreaCalculationResult()
		{
			m_native = NativeRecord.New<CAreaCalculationResult>();
			m_ownsNative = true;
		}

		/// <summary>
		/// Lets go of the native result; it belongs to whoever handed it over with SetNative, or
		/// is freed when this wrapper made it.
		/// </summary>
		private unsafe void mej()
		{
			if (m_ownsNative && m_native != null)
				NativeHeap.Delete(m_native);
			m_native = null;
		}
	}
}
