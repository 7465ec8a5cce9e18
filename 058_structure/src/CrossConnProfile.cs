using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	/// <summary>
	/// A cross connection profile of the structure's collection (CrossConnProfileCollection): its
	/// number and name. The profile belongs to its collection.
	/// </summary>
	public class CrossConnProfile
	{
		private unsafe CCrossConnProfile* m_native;

		public unsafe CrossConnProfile(CCrossConnProfile* native)
		{
			m_native = native;
		}

		public unsafe int GetNo()
		{
			return NativeRecord.Get<int>(m_native, "No");
		}

		public unsafe string GetName()
		{
			return NativeRecord.Get<string>(m_native, "Name") ?? "";
		}
	}
}
