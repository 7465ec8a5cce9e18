using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	/// <summary>
	/// A cross connection profile of the structure's collection (CrossConnProfileCollection): its
	/// number and name. The profile belongs to its collection.
	/// </summary>
	public class CrossConnProfile : NumberedRecord
	{
		public unsafe CrossConnProfile(CCrossConnProfile* native)
			: base(native)
		{
		}
	}
}
