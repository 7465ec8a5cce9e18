using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	/// <summary>
	/// An entry of one of the structure's collections of numbered, named records: its number and name. The
	/// entry belongs to its collection.
	/// </summary>
	public abstract class NumberedRecord
	{
		private unsafe void* m_native;

		protected unsafe NumberedRecord(void* native)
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
