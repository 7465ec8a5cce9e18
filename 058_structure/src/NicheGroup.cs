using System;
using System.Collections.Generic;
using System.Linq;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	/// <summary>
	/// Wraps a native niche group: a named, numbered set of niches along a reference line. The
	/// group's chainage range is that of its niches (the line's while it has none).
	/// </summary>
	public class NicheGroup
	{
		private unsafe CNicheGroup* m_native;

		public unsafe NicheGroup(CNicheGroup* native)
		{
			m_native = native;
		}

		/// <summary>
		/// A new, empty group for the reference line.
		/// </summary>
		public unsafe NicheGroup(RefLine parent) : this(NativeRecord.New<CNicheGroup>())
		{
			SetParent(parent);
		}

		public unsafe CNicheGroup* Native
		{
			get { return m_native; }
		}

		/// <summary>
		/// A copy of the group with copies of its niches (and the same number).
		/// </summary>
		public unsafe NicheGroup CloneElement()
		{
			return new NicheGroup(NativeRecord.Clone(m_native));
		}

		/// <summary>
		/// Puts the group on the reference line's number; a group without niches takes the line's
		/// chainage range.
		/// </summary>
		public unsafe void SetParent(RefLine parent)
		{
			NativeRecord.Set(m_native, "RefLineNo", parent.GetRefLineNo());
			if (GetNNiches() == 0)
			{
				NativeRecord.Set(m_native, "FromChainage", parent.GetFromChainage());
				NativeRecord.Set(m_native, "ToChainage", parent.GetToChainage());
			}
		}

		public unsafe string GetName()
		{
			return NativeRecord.Get<string>(m_native, "Name") ?? "";
		}

		public unsafe void SetName(string name)
		{
			NativeRecord.Set(m_native, "Name", name ?? "");
		}

		/// <summary>
		/// The group's number on its line (given when the line takes it); 0 before.
		/// </summary>
		public unsafe int GetID()
		{
			return NativeRecord.Get<int>(m_native, "ID");
		}

		internal unsafe void SetID(int id)
		{
			NativeRecord.Set(m_native, "ID", id);
		}

		public unsafe string GetElementDescription()
		{
			return NativeRecord.Get<string>(m_native, "ElementDescription") ?? "";
		}

		public unsafe double FromChainage
		{
			get { return NativeRecord.Get<double>(m_native, "FromChainage"); }
		}

		public unsafe double ToChainage
		{
			get { return NativeRecord.Get<double>(m_native, "ToChainage"); }
		}

		public int GetNNiches()
		{
			return Niches.Count;
		}

		/// <summary>
		/// The niche at the index in the given order (by chainage, type or location, ascending or
		/// descending; the default order is by chainage, ascending).
		/// </summary>
		public unsafe Niche GetNicheAt(int index, NicheSortSequence_e sequence)
		{
			return new Niche((CNiche*)Sorted(sequence)[index]);
		}

		/// <summary>
		/// Adds a niche at the chainage, on the side (a text of NicheType.LocaliseLocations), of the type.
		/// </summary>
		public unsafe void AddNiche(double chainage, string location, NicheType type)
		{
			Niche niche = new Niche(NativeRecord.New<CNiche>());
			niche.SetChainage(chainage);
			niche.SetLocation(location);
			niche.SetNicheType(type);
			List<IntPtr> niches = Niches;
			niches.Add((IntPtr)niche.Native);
			UpdateRange(niches);
		}

		/// <summary>
		/// Takes off, and frees, the niche at the index in the given order.
		/// </summary>
		public unsafe void RemoveNiche(int index, NicheSortSequence_e sequence)
		{
			IntPtr niche = Sorted(sequence)[index];
			List<IntPtr> niches = Niches;
			niches.Remove(niche);
			NativeHeap.Delete((void*)niche);
			UpdateRange(niches);
		}

		public void SetChainage(double chainage, int index, NicheSortSequence_e sequence)
		{
			GetNicheAt(index, sequence).SetChainage(chainage);
			UpdateRange(Niches);
		}

		public void SetNicheType(NicheType type, int index, NicheSortSequence_e sequence)
		{
			GetNicheAt(index, sequence).SetNicheType(type);
		}

		public void SetLocation(string location, int index, NicheSortSequence_e sequence)
		{
			GetNicheAt(index, sequence).SetLocation(location);
		}

		private unsafe List<IntPtr> Niches
		{
			get
			{
				if (!NativeRecord.Has(m_native, "Niches"))
					NativeRecord.Set(m_native, "Niches", new List<IntPtr>());
				return NativeRecord.Get<List<IntPtr>>(m_native, "Niches");
			}
		}

		private unsafe List<IntPtr> Sorted(NicheSortSequence_e sequence)
		{
			Func<IntPtr, object> key;
			switch (sequence)
			{
				case NicheSortSequence_e.NICHE_SORTSEQUENCE_TYPE_ASCENDING:
				case NicheSortSequence_e.NICHE_SORTSEQUENCE_TYPE_DESCENDING:
					key = niche => { NicheType type = new Niche((CNiche*)niche).GetNicheType(); return type == null ? int.MinValue : type.GetNo(); };
					break;
				case NicheSortSequence_e.NICHE_SORTSEQUENCE_LOCATION_ASCENDING:
				case NicheSortSequence_e.NICHE_SORTSEQUENCE_LOCATION_DESCENDING:
					key = niche => new Niche((CNiche*)niche).LocationAsEnum;
					break;
				default:
					key = niche => new Niche((CNiche*)niche).GetChainage();
					break;
			}
			Func<IntPtr, double> chainage = niche => new Niche((CNiche*)niche).GetChainage();
			bool descending = sequence == NicheSortSequence_e.NICHE_SORTSEQUENCE_CHAINAGE_DESCENDING || sequence == NicheSortSequence_e.NICHE_SORTSEQUENCE_TYPE_DESCENDING || sequence == NicheSortSequence_e.NICHE_SORTSEQUENCE_LOCATION_DESCENDING;
			IOrderedEnumerable<IntPtr> sorted = descending ? Niches.OrderByDescending(key) : Niches.OrderBy(key);
			return sorted.ThenBy(chainage).ToList();
		}

		/// <summary>
		/// The group spans its niches.
		/// </summary>
		private unsafe void UpdateRange(List<IntPtr> niches)
		{
			if (niches.Count == 0)
				return;
			NativeRecord.Set(m_native, "FromChainage", niches.Min(niche => new Niche((CNiche*)niche).GetChainage()));
			NativeRecord.Set(m_native, "ToChainage", niches.Max(niche => new Niche((CNiche*)niche).GetChainage()));
		}
	}
}
