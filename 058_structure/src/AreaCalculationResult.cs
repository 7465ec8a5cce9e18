/*
 * Wraps a pointer to a native area-calculation result and exposes its areas, distance statistics
 * and fragmentation flags as properties. Each getter and setter passes the stored pointer, and for
 * setters the new value, to its own Module1 function. Nothing is cached in this class, so every
 * read goes back to the native object. The pointer has to be set with SetNative before any
 * property is used. Dispose() runs Dispose(true), which calls mej, and then suppresses
 * finalization.
 */
using System;
using System.Runtime.InteropServices;


namespace structure
{
	public partial class AreaCalculationResult : IDisposable
	{
		/// <summary>
		/// Every property passes this pointer unchanged to Module1, so it must point at a live
		/// native object before any property is read or written.
		/// </summary>
		protected unsafe CyvoVo.Novapoint.DomainSupport.Structure.CAreaCalculationResult* m_native;

		/// <summary>
		/// Returns the stored address as it is, so the caller and this wrapper refer to the same
		/// native object.
		/// </summary>
		public unsafe CyvoVo.Novapoint.DomainSupport.Structure.CAreaCalculationResult* GetNative()
		{
			CyvoVo.Novapoint.DomainSupport.Structure.CAreaCalculationResult* result = m_native;
			return result;
		}

		/// <summary>
		/// Overwrites the pointer without doing anything with the previous one, and later property
		/// calls act on the new object.
		/// </summary>
		public unsafe void SetNative(CyvoVo.Novapoint.DomainSupport.Structure.CAreaCalculationResult* native)
		{
			m_native = native;
		}

		/// <summary>
		/// The getter and setter call two different Module1 functions, and every numeric property
		/// below follows the same pattern, so a read reflects the native state at the time of the
		/// call.
		/// </summary>
		public unsafe double FreeSpaceArea
		{
			get
			{
				double result = global::structure.Module1.jtp(m_native);
				return result;
			}
			set
			{
				global::structure.Module1.jto(m_native, value);
			}
		}

		public unsafe double InnerProfileArea
		{
			get
			{
				double result = global::structure.Module1.jtn(m_native);
				return result;
			}
			set
			{
				global::structure.Module1.jtm(m_native, value);
			}
		}

		public unsafe double PerimeterArea
		{
			get
			{
				double result = global::structure.Module1.jtl(m_native);
				return result;
			}
			set
			{
				global::structure.Module1.jtk(m_native, value);
			}
		}

		public unsafe double PrimaryScannedProfileArea
		{
			get
			{
				double result = global::structure.Module1.jtj(m_native);
				return result;
			}
			set
			{
				global::structure.Module1.jti(m_native, value);
			}
		}

		public unsafe double SecondaryScannedProfileArea
		{
			get
			{
				double result = global::structure.Module1.jth(m_native);
				return result;
			}
			set
			{
				global::structure.Module1.jtg(m_native, value);
			}
		}

		public unsafe double MaxDistance
		{
			get
			{
				double result = global::structure.Module1.jtf(m_native);
				return result;
			}
			set
			{
				global::structure.Module1.jte(m_native, value);
			}
		}

		public unsafe double MinDistance
		{
			get
			{
				double result = global::structure.Module1.jtd(m_native);
				return result;
			}
			set
			{
				global::structure.Module1.jtc(m_native, value);
			}
		}

		public unsafe double AreaPrimaryOutsideSecondary
		{
			get
			{
				double result = global::structure.Module1.jtb(m_native);
				return result;
			}
			set
			{
				global::structure.Module1.jta(m_native, value);
			}
		}

		public unsafe double AreaSecondaryOutsidePrimary
		{
			get
			{
				double result = global::structure.Module1.jsz(m_native);
				return result;
			}
			set
			{
				global::structure.Module1.jsy(m_native, value);
			}
		}

		public unsafe double AverageDistance
		{
			get
			{
				double result = global::structure.Module1.jsx(m_native);
				return result;
			}
			set
			{
				global::structure.Module1.jsw(m_native, value);
			}
		}

		public unsafe double VarianceDistance
		{
			get
			{
				double result = global::structure.Module1.jsv(m_native);
				return result;
			}
			set
			{
				global::structure.Module1.jsu(m_native, value);
			}
		}

		public unsafe double StdDevDistance
		{
			get
			{
				double result = global::structure.Module1.jst(m_native);
				return result;
			}
			set
			{
				global::structure.Module1.jss(m_native, value);
			}
		}

		/// <summary>
		/// MarshalAs U1 on the return value and the parameter marshals the bool as a single byte
		/// rather than the default four-byte Win32 BOOL. This matters when the accessor is reached
		/// through interop.
		/// </summary>
		public unsafe bool IsFragmentedScannedProfile1
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = global::structure.Module1.jsr(m_native);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				global::structure.Module1.jsq(m_native, value);
			}
		}

		public unsafe bool IsFragmentedScannedProfile2
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = global::structure.Module1.jsp(m_native);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				global::structure.Module1.jso(m_native, value);
			}
		}

		/// <summary>
		/// When A_0 is true, as it is from Dispose(), mej runs. When it is false, nothing happens
		/// here.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			if (A_0)
			{
				mej();
			}
		}

		/// <summary>
		/// Runs the disposing path first, then GC.SuppressFinalize tells the runtime not to
		/// finalize this object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
