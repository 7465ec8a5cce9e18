/*
 * Wraps a pointer to a native cast concrete lining record and exposes its properties as get and
 * set pairs. Each pair forwards the held pointer to a native routine in NativeMethods or Module1,
 * with no checking on the managed side. The parameterless constructor allocates a new record and
 * chains to the pointer constructor, so both routes end with m_native set. Optional values come as
 * Has, Get and Clear groups, and the base class reaches the same record through
 * GetBasePlanDrawingElement. Disposal runs Dispose, then DisposeManaged, then the inherited
 * WDispose.
 */
using System;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	public class BaseCastedConcreteLining : BaseSupportWrapper, IDisposable
	{
		/// <summary>
		/// Set in the pointer constructor and handed unchanged to every native call below.
		/// </summary>
		private unsafe CBaseCastedConcreteLining* m_native;

		private bool m_deleteNative;

		/// <summary>
		/// deleteNative is kept in m_deleteNative and is not read anywhere in this class.
		/// </summary>
		/// <summary>
		/// A new element of its own, not yet on a reference line.
		/// </summary>
		public unsafe BaseCastedConcreteLining() : this(NativeRecord.New<CBaseCastedConcreteLining>(), true)
		{
		}

		/// <summary>
		/// The string goes to NativeMethods as given; GetProcessCode further down reads it back
		/// through Module1.fub.
		/// </summary>
		public override unsafe void SetProcessCode(string processCode)
		{
			NativeMethods.CBaseCastedConcreteLining_SetProcessCode(m_native, processCode);
		}

		/// <summary>
		/// Pairs with HasEndDateTime and ClearEndDateTime further down, which report and reset
		/// whether an end date is stored.
		/// </summary>
		public unsafe DateTime GetEndDateTime()
		{
			return NativeMethods.CBaseCastedConcreteLining_GetEndDateTime(m_native);
		}

		public unsafe void SetEndDateTime(DateTime dateTime)
		{
			NativeMethods.CBaseCastedConcreteLining_SetEndDateTime(m_native, dateTime);
		}

		/// <summary>
		/// Stores the pointer as given, so a null pointer is accepted here and first reaches native
		/// code at the first accessor call.
		/// </summary>
		public unsafe BaseCastedConcreteLining(CBaseCastedConcreteLining* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_native = native;
			m_deleteNative = deleteNative;
		}

		private void DisposeManaged()
		{
			WDispose();
		}

		/// <summary>
		/// MarshalAs U1 marshals the result as a one-byte bool.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool HasEndDateTime()
		{
			return Module1.kab(m_native);
		}

		public unsafe void ClearEndDateTime()
		{
			Module1.kaa(m_native);
		}

		public override unsafe string GetProcessCode()
		{
			return Module1.fub(Module1.jzz(m_native));
		}

		public unsafe double GetThickness()
		{
			return Module1.jzx(m_native);
		}

		public unsafe void SetThickness(double thickness)
		{
			Module1.jzw(m_native, thickness);
		}

		public override unsafe ConstructionLocation GetConstructionLocation()
		{
			return (ConstructionLocation)Module1.jzv(m_native);
		}

		public override unsafe void SetConstructionLocation(ConstructionLocation constructionLocation)
		{
			Module1.jzu(m_native, (CConstructionLocation.Enum)constructionLocation);
		}

		/// <summary>
		/// Class, grade and quality values travel as plain ints, and no range is checked on this
		/// side.
		/// </summary>
		public unsafe int GetDurabilityClass()
		{
			return Module1.jzt(m_native);
		}

		public unsafe void SetDurabilityClass(int durabilityClass)
		{
			Module1.jzs(m_native, durabilityClass);
		}

		public unsafe int GetExposureClass()
		{
			return Module1.jzr(m_native);
		}

		public unsafe void SetExposureClass(int exposureClass)
		{
			Module1.jzq(m_native, exposureClass);
		}

		public unsafe int GetSupervisionClass()
		{
			return Module1.jzp(m_native);
		}

		public unsafe void SetSupervisionClass(int supervisionClass)
		{
			Module1.jzo(m_native, supervisionClass);
		}

		public unsafe int GetReinforcementSteelQuality()
		{
			return Module1.jzn(m_native);
		}

		public unsafe void SetReinforcementSteelQuality(int reinforcementSteelQuality)
		{
			Module1.jzm(m_native, reinforcementSteelQuality);
		}

		public unsafe double GetReinforcementDiameter()
		{
			return Module1.jzl(m_native);
		}

		public unsafe void SetReinforcementDiameter(double reinforcementDiameter)
		{
			Module1.jzk(m_native, reinforcementDiameter);
		}

		public unsafe double GetReinforcementCenterDistance()
		{
			return Module1.jzj(m_native);
		}

		public unsafe void SetReinforcementCenterDistance(double reinforcementCenterDistance)
		{
			Module1.jzi(m_native, reinforcementCenterDistance);
		}

		public unsafe double GetRockFaceRebarCover()
		{
			return Module1.jzh(m_native);
		}

		public unsafe void SetRockFaceRebarCover(double rockFaceRebarCover)
		{
			Module1.jzg(m_native, rockFaceRebarCover);
		}

		/// <summary>
		/// Membrane presence is its own flag, set by SetHasWaterproofMembrane; it is separate from
		/// HasWaterproofMembraneThickness, which tells whether a thickness value is stored.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool HasWaterproofMembrane()
		{
			return Module1.jzf(m_native);
		}

		public unsafe void SetHasWaterproofMembrane([MarshalAs(UnmanagedType.U1)] bool hasWaterproofMembrane)
		{
			Module1.jze(m_native, hasWaterproofMembrane);
		}

		public unsafe double GetWaterproofMembraneThickness()
		{
			return Module1.jzd(m_native);
		}

		public unsafe void SetWaterproofMembraneThickness(double waterproofMembraneThickness)
		{
			Module1.jzc(m_native, waterproofMembraneThickness);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool HasWaterproofMembraneThickness()
		{
			return Module1.jzb(m_native);
		}

		public unsafe void ClearWaterproofMembraneThickness()
		{
			Module1.jza(m_native);
		}

		public unsafe int GetDrainageClothType()
		{
			return Module1.jyz(m_native);
		}

		public unsafe void SetDrainageClothType(int drainageClothType)
		{
			Module1.jyy(m_native, drainageClothType);
		}

		public unsafe int GetConcreteGrade()
		{
			return Module1.jyx(m_native);
		}

		public unsafe void SetConcreteGrade(int concreteGrade)
		{
			Module1.jyw(m_native, concreteGrade);
		}

		/// <summary>
		/// Returns the pointer itself, not a copy, so callers reach the same record that this
		/// wrapper edits.
		/// </summary>
		public unsafe CBaseCastedConcreteLining* GetNative()
		{
			return m_native;
		}

		/// <summary>
		/// Gives the base class the same record viewed as CBasePlanDrawingElement*.
		/// </summary>
		protected override unsafe CBasePlanDrawingElement* GetBasePlanDrawingElement()
		{
			return (CBasePlanDrawingElement*)m_native;
		}

		/// <summary>
		/// With disposing true the call reaches DisposeManaged and then the inherited WDispose;
		/// with false nothing runs.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				DisposeManaged();
			}
		}

		/// <summary>
		/// SuppressFinalize follows so the runtime skips any finalizer for an object already
		/// disposed.
		/// </summary>
		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
	}
}
