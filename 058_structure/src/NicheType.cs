using System.Collections;
using CyvoVo.Novapoint.DomainSupport.Structure;
using structure.NicheLocations;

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

		/// <summary>
		/// The texts a niche's side is shown and typed with, in the order of NicheLocation_e (left,
		/// right, top, undefined).
		/// </summary>
		private static readonly string[] s_locations = { "Left", "Right", "Top", "Undefined" };

		/// <summary>
		/// Takes the texts of the sides in the user's language, in the order of NicheLocation_e.
		/// </summary>
		public static void LocaliseLocations(ArrayList locations)
		{
			for (int i = 0; i < s_locations.Length && i < locations.Count; i++)
				s_locations[i] = (string)locations[i];
		}

		internal static string LocationName(NicheLocation_e location)
		{
			return s_locations[(int)location];
		}

		/// <summary>
		/// The side a text names; undefined for a text that names none.
		/// </summary>
		internal static NicheLocation_e LocationOf(string location)
		{
			int index = System.Array.IndexOf(s_locations, location);
			return index < 0 ? NicheLocation_e.NICHE_LOCATION_UNDEF : (NicheLocation_e)index;
		}
	}
}
