using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	/// <summary>
	/// A niche type of the structure's collection (NicheTypeCollection): its number and name. The
	/// type belongs to its collection.
	/// </summary>
	public class NicheType
	{
		private unsafe CNicheType* m_native;

		public unsafe NicheType(CNicheType* native)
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

		/// <summary>
		/// The type as the niche grid lists and reads it back: its number, a space, its name.
		/// </summary>
		public string NicheTypeString
		{
			get { return GetNo() + " " + GetName(); }
		}
	}
}
