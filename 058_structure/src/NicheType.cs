using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	/// <summary>
	/// A niche type of the structure's collection (NicheTypeCollection): its number and name. The
	/// type belongs to its collection.
	/// </summary>
	public class NicheType : NumberedRecord
	{
		public unsafe NicheType(CNicheType* native)
			: base(native)
		{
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
