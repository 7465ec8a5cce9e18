/*
 * Wraps a pointer to a native shotcrete record and exposes quantity, thickness, durability and
 * energy classes, fiber and additive data and the process code. Each is a get and set pair
 * forwarded to a native routine. The parameterless constructor allocates a fresh record and chains
 * to the pointer constructor. Construction location converts between the managed
 * ConstructionLocation and CConstructionLocation.Enum by cast, and disposal ends in the inherited
 * WDispose.
 */
using System;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	public class BaseShotCrete : BaseSupportWrapper, IDisposable
	{
		/// <summary>
		/// Set in the pointer constructor and passed unchanged to each native call.
		/// </summary>
		private unsafe CBaseShotCrete* m_native;

		private bool m_deleteNative;

		/// <summary>
		/// deleteNative is kept in m_deleteNative and is not read anywhere in this class.
		/// </summary>
		/// <summary>
		/// A new element of its own, not yet on a reference line.
		/// </summary>
		public unsafe BaseShotCrete() : this(NativeRecord.New<CBaseShotCrete>(), true)
		{
		}

		public override unsafe void SetProcessCode(string processCode)
		{
			NativeMethods.CBaseShotCrete_SetProcessCode(m_native, processCode);
		}

		public unsafe BaseShotCrete(CBaseShotCrete* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_native = native;
			m_deleteNative = deleteNative;
		}

		private void DisposeManaged()
		{
			WDispose();
		}

		public override unsafe string GetProcessCode()
		{
			return Module1.fub(Module1.ksy(m_native));
		}

		public unsafe double GetQuantity()
		{
			return Module1.ksw(m_native);
		}

		public unsafe void SetQuantity(double quantity)
		{
			Module1.ksv(m_native, quantity);
		}

		/// <summary>
		/// A direct cast, so the two enums must share numeric values; a native value with no
		/// matching member still comes back cast, unchecked.
		/// </summary>
		public override unsafe ConstructionLocation GetConstructionLocation()
		{
			return (ConstructionLocation)Module1.ksu(m_native);
		}

		public override unsafe void SetConstructionLocation(ConstructionLocation constructionLocation)
		{
			Module1.kst(m_native, (CConstructionLocation.Enum)constructionLocation);
		}

		public unsafe int GetDurabilityClass()
		{
			return Module1.kss(m_native);
		}

		public unsafe void SetDurabilityClass(int durabilityClass)
		{
			Module1.ksr(m_native, durabilityClass);
		}

		public unsafe int GetEnergyAbsorptionClass()
		{
			return Module1.ksq(m_native);
		}

		public unsafe void SetEnergyAbsorptionClass(int energyAbsorptionClass)
		{
			Module1.ksp(m_native, energyAbsorptionClass);
		}

		/// <summary>
		/// Fiber reinforcement is a flag apart from GetFiberType and GetFiberQuantity, and each of
		/// them goes through its own native routine.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool HasFiberReinforcement()
		{
			return Module1.kso(m_native);
		}

		public unsafe void SetHasFiberReinforcement([MarshalAs(UnmanagedType.U1)] bool hasFiberReinforcement)
		{
			Module1.ksn(m_native, hasFiberReinforcement);
		}

		public unsafe double GetRoughnessFactor()
		{
			return Module1.ksm(m_native);
		}

		public unsafe void SetRoughnessFactor(double roughnessFactor)
		{
			Module1.ksl(m_native, roughnessFactor);
		}

		public unsafe double GetLostAdhesitivity()
		{
			return Module1.ksk(m_native);
		}

		public unsafe void SetLostAdhesitivity(double lostAdhesitivity)
		{
			Module1.ksj(m_native, lostAdhesitivity);
		}

		/// <summary>
		/// Grade and type codes are plain ints, with no range check on this side.
		/// </summary>
		public unsafe int GetConcreteGrade()
		{
			return Module1.ksi(m_native);
		}

		public unsafe void SetConcreteGrade(int concreteGrade)
		{
			Module1.ksh(m_native, concreteGrade);
		}

		public unsafe int GetAdditiveCompoundType()
		{
			return Module1.ksg(m_native);
		}

		public unsafe void SetAdditiveCompoundType(int additiveCompoundType)
		{
			Module1.ksf(m_native, additiveCompoundType);
		}

		public unsafe double GetAdditiveCompoundQuantity()
		{
			return Module1.kse(m_native);
		}

		public unsafe void SetAdditiveCompoundQuantity(double additiveCompoundQuantity)
		{
			Module1.ksd(m_native, additiveCompoundQuantity);
		}

		public unsafe int GetFiberType()
		{
			return Module1.ksc(m_native);
		}

		public unsafe void SetFiberType(int fiberType)
		{
			Module1.ksb(m_native, fiberType);
		}

		public unsafe double GetFiberQuantity()
		{
			return Module1.ksa(m_native);
		}

		public unsafe void SetFiberQuantity(double fiberQuantity)
		{
			Module1.krz(m_native, fiberQuantity);
		}

		public unsafe double GetOrderedThickness()
		{
			return Module1.kry(m_native);
		}

		public unsafe void SetOrderedThickness(double orderedThickness)
		{
			Module1.krx(m_native, orderedThickness);
		}

		/// <summary>
		/// Returns the pointer itself, not a copy of the record.
		/// </summary>
		public unsafe CBaseShotCrete* GetNative()
		{
			return m_native;
		}

		protected override unsafe CBasePlanDrawingElement* GetBasePlanDrawingElement()
		{
			return (CBasePlanDrawingElement*)m_native;
		}

		/// <summary>
		/// Work happens only when disposing is true.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				DisposeManaged();
			}
		}

		/// <summary>
		/// SuppressFinalize follows the disposing call so the runtime skips any finalizer.
		/// </summary>
		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
	}
}
