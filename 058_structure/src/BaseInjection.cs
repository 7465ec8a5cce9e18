/*
 * Wraps a pointer to a native injection record and exposes its drilling, pressure, water-cement
 * and dry-mass values, two process codes and an optional end date, each forwarded to a native
 * routine. The inherited GetProcessCode and SetProcessCode route to the injection process code,
 * and the injection-work code has its own getter and setter. Many values come as Get, Set, Has and
 * Clear groups. CompareTo orders injections by from-chainage, so collections of them can be sorted
 * along the line.
 */
using System;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	public partial class BaseInjection : BaseSupportWrapper, IDisposable, IComparable
	{
		/// <summary>
		/// Set in the pointer constructor and passed unchanged to every accessor.
		/// </summary>
		private unsafe CBaseInjection* m_native;

		private bool m_deleteNative;

		/// <summary>
		/// deleteNative is kept in m_deleteNative and is not read anywhere in this class.
		/// </summary>
		/// <summary>
		/// A new element of its own, not yet on a reference line.
		/// </summary>
		public unsafe BaseInjection() : this(NativeRecord.New<CBaseInjection>(), true)
		{
		}

		/// <summary>
		/// Writes the work code, which is separate from the injection code set by
		/// SetProcessCodeInjection.
		/// </summary>
		public unsafe void SetProcessCodeInjectionWork(string processCode)
		{
			NativeMethods.CBaseInjection_SetProcessCodeInjectionWork(m_native, processCode);
		}

		public unsafe DateTime GetEndDateTime()
		{
			return NativeMethods.CBaseInjection_GetEndDateTime(m_native);
		}

		public unsafe void SetEndDateTime(DateTime dateTime)
		{
			NativeMethods.CBaseInjection_SetEndDateTime(m_native, dateTime);
		}

		/// <summary>
		/// Stores the pointer as given; a null pointer is first used at the first accessor call.
		/// </summary>
		public unsafe BaseInjection(CBaseInjection* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_native = native;
			m_deleteNative = deleteNative;
		}

		private void DisposeManaged()
		{
			WDispose();
		}

		/// <summary>
		/// Orders by GetFromChainage only and never looks at GetChainage. For example, this at
		/// 120.0 against another at 85.5 gives 1, the reverse gives -1, and equal values give 0. If
		/// either chainage is NaN, both tests fail and 0 comes back. pOther must be a
		/// BaseInjection, because any other value leaves baseInjection null before the first
		/// comparison.
		/// </summary>
		public virtual int CompareTo(object pOther)
		{
			BaseInjection baseInjection = pOther as BaseInjection;
			if (GetFromChainage() < baseInjection.GetFromChainage())
			{
				return -1;
			}
			if (GetFromChainage() > baseInjection.GetFromChainage())
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// A separate value from the from-chainage that CompareTo sorts on.
		/// </summary>
		public unsafe double GetChainage()
		{
			return Module1.kng(m_native);
		}

		public unsafe void SetChainage(double chainage)
		{
			Module1.knf(m_native, chainage);
		}

		public unsafe int GetDrillingDirection()
		{
			return Module1.kne(m_native);
		}

		public unsafe void SetDrillingDirection(int drillingDirection)
		{
			Module1.knd(m_native, drillingDirection);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool HasEndDateTime()
		{
			return Module1.kna(m_native);
		}

		public unsafe void ClearEndDateTime()
		{
			Module1.kmz(m_native);
		}

		/// <summary>
		/// The base-class process code means the injection code here, not the injection-work code.
		/// </summary>
		public override string GetProcessCode()
		{
			return GetProcessCodeInjection();
		}

		public override void SetProcessCode(string processCode)
		{
			SetProcessCodeInjection(processCode);
		}

		public unsafe void SetProcessCodeInjection(string processCode)
		{
			NativeMethods.CBaseInjection_SetProcessCodeInjection(m_native, processCode);
		}

		/// <summary>
		/// The native string result passes through Module1.fub before it is returned, as in
		/// GetProcessCodeInjectionWork below.
		/// </summary>
		public unsafe string GetProcessCodeInjection()
		{
			return Module1.fub(Module1.kmy(m_native));
		}

		public unsafe string GetProcessCodeInjectionWork()
		{
			return Module1.fub(Module1.kmw(m_native));
		}

		public unsafe int GetInjectionType()
		{
			return Module1.kmu(m_native);
		}

		public unsafe void SetInjectionType(int injectionType)
		{
			Module1.kmt(m_native, injectionType);
		}

		public unsafe double GetQuantityOfDryMass()
		{
			return Module1.kms(m_native);
		}

		public unsafe void SetQuantityOfDryMass(double quantityOfDryMass)
		{
			Module1.kmr(m_native, quantityOfDryMass);
		}

		/// <summary>
		/// Presence flag for the value above, and ClearQuantityOfDryMass below resets it. The same
		/// Get, Set, Has and Clear group repeats for pressure, water-cement ratio and each
		/// drill-hole value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool HasQuantityOfDryMass()
		{
			return Module1.kmq(m_native);
		}

		public unsafe void ClearQuantityOfDryMass()
		{
			Module1.kmp(m_native);
		}

		public unsafe double GetPlannedPressure()
		{
			return Module1.kmo(m_native);
		}

		public unsafe void SetPlannedPressure(double plannedPressure)
		{
			Module1.kmn(m_native, plannedPressure);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool HasPlannedPressure()
		{
			return Module1.kmm(m_native);
		}

		public unsafe void ClearPlannedPressure()
		{
			Module1.kml(m_native);
		}

		public unsafe double GetPlannedWaterCement()
		{
			return Module1.kmk(m_native);
		}

		public unsafe void SetPlannedWaterCement(double plannedWaterCement)
		{
			Module1.kmj(m_native, plannedWaterCement);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool HasPlannedWaterCement()
		{
			return Module1.kmi(m_native);
		}

		public unsafe void ClearPlannedWaterCement()
		{
			Module1.kmh(m_native);
		}

		/// <summary>
		/// The count travels as a plain int, with no sign or range check on this side.
		/// </summary>
		public unsafe int GetNumberOfDrillHoles()
		{
			return Module1.kmg(m_native);
		}

		public unsafe void SetNumberOfDrillHoles(int numberOfDrillHoles)
		{
			Module1.kmf(m_native, numberOfDrillHoles);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool HasNumberOfDrillHoles()
		{
			return Module1.kme(m_native);
		}

		public unsafe void ClearNumberOfDrillHoles()
		{
			Module1.kmd(m_native);
		}

		public unsafe double GetDrillHoleDepth()
		{
			return Module1.kmc(m_native);
		}

		public unsafe void SetDrillHoleDepth(double drillHoleDepth)
		{
			Module1.kmb(m_native, drillHoleDepth);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool HasDrillHoleDepth()
		{
			return Module1.kma(m_native);
		}

		public unsafe void ClearDrillHoleDepth()
		{
			Module1.klz(m_native);
		}

		public unsafe double GetDrillHoleDiameter()
		{
			return Module1.kly(m_native);
		}

		public unsafe void SetDrillHoleDiameter(double drillHoleDiameter)
		{
			Module1.klx(m_native, drillHoleDiameter);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool HasDrillHoleDiameter()
		{
			return Module1.klw(m_native);
		}

		public unsafe void ClearDrillHoleDiameter()
		{
			Module1.klv(m_native);
		}

		public unsafe double GetDrillHoleAngle()
		{
			return Module1.klu(m_native);
		}

		public unsafe void SetDrillHoleAngle(double drillHoleAngle)
		{
			Module1.klt(m_native, drillHoleAngle);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool HasDrillHoleAngle()
		{
			return Module1.kls(m_native);
		}

		public unsafe void ClearDrillHoleAngle()
		{
			Module1.klr(m_native);
		}

		/// <summary>
		/// Hands out the pointer itself, so changes made through it show up in this wrapper.
		/// </summary>
		public unsafe CBaseInjection* GetNative()
		{
			return m_native;
		}

		/// <summary>
		/// The same pointer, viewed as CBasePlanDrawingElement* for the base class.
		/// </summary>
		protected override unsafe CBasePlanDrawingElement* GetBasePlanDrawingElement()
		{
			return (CBasePlanDrawingElement*)m_native;
		}

		/// <summary>
		/// Only the disposing path does work: DisposeManaged, then the inherited WDispose.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				DisposeManaged();
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
	}
}
