using CyvoVo.Novapoint.DomainSupport.Structure;
using structure.NicheLocations;

namespace structure
{
	/// <summary>
	/// One niche of a niche group (NicheGroup): its chainage (the centre of the niche), the side of
	/// the tunnel it is on and its niche type. The niche belongs to its group.
	/// </summary>
	public class Niche
	{
		private unsafe CNiche* m_native;

		/// <summary>
		/// A new niche of no group: at chainage 0, on the left, of no type.
		/// </summary>
		public unsafe Niche() : this(NativeRecord.New<CNiche>())
		{
		}

		public unsafe Niche(CNiche* native)
		{
			m_native = native;
		}

		internal unsafe CNiche* Native
		{
			get { return m_native; }
		}

		public unsafe double GetChainage()
		{
			return NativeRecord.Get<double>(m_native, "Chainage");
		}

		public unsafe NicheLocation_e LocationAsEnum
		{
			get { return NativeRecord.Get<NicheLocation_e>(m_native, "Location"); }
		}

		/// <summary>
		/// The side the niche is on, in the texts NicheType.LocaliseLocations gave.
		/// </summary>
		public string GetLocation()
		{
			return NicheType.LocationName(LocationAsEnum);
		}

		/// <summary>
		/// The niche's type (its own copy of the type's number and name); null while it has none.
		/// </summary>
		public unsafe NicheType GetNicheType()
		{
			CNicheType* type = NativeRecord.Part<CNicheType>(m_native, "NicheType");
			return NativeRecord.Has(type, "No") ? new NicheType(type) : null;
		}

		internal unsafe void SetChainage(double chainage)
		{
			NativeRecord.Set(m_native, "Chainage", chainage);
		}

		internal unsafe void SetLocation(string location)
		{
			NativeRecord.Set(m_native, "Location", NicheType.LocationOf(location));
		}

		internal unsafe void SetNicheType(NicheType type)
		{
			CNicheType* own = NativeRecord.Part<CNicheType>(m_native, "NicheType");
			if (type == null)
			{
				NativeRecord.Clear(own, "No");
				NativeRecord.Clear(own, "Name");
				return;
			}
			NativeRecord.Set(own, "No", type.GetNo());
			NativeRecord.Set(own, "Name", type.GetName());
		}
	}
}
