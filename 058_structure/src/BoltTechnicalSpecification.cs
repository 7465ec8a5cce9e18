/*
 * Wraps a pointer to a native bolt specification holding bolt type, diameter, length, corrosion
 * protection and plate. The m_deleteNative flag chosen at construction decides whether WDispose
 * releases the record through Module1.hfg. The parameterless constructor allocates a record and
 * sets the flag to true.
 */
using System;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	public class BoltTechnicalSpecification : IDisposable
	{
		private unsafe CBoltTechnicalSpecification* m_native;

		private bool m_deleteNative;

		/// <summary>
		/// A new bolt specification that this wrapper owns.
		/// </summary>
		public unsafe BoltTechnicalSpecification() : this(NativeRecord.New<CBoltTechnicalSpecification>(), true)
		{
		}

		public unsafe BoltTechnicalSpecification(CBoltTechnicalSpecification* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_native = native;
			m_deleteNative = deleteNative;
		}

		private void DisposeManaged()
		{
		}

		/// <summary>
		/// Frees only when the record is owned and non-null, then clears m_native in every case. A
		/// second call therefore makes no native call, and any accessor used afterwards passes a
		/// null pointer.
		/// </summary>
		public unsafe void WDispose()
		{
			if (m_deleteNative)
			{
				CBoltTechnicalSpecification* native = m_native;
				if (native != null)
				{
					Module1.hfg(native, 1u);
				}
			}
			m_native = null;
		}

		public unsafe int GetBoltType()
		{
			return Module1.kxj(m_native);
		}

		public unsafe void SetBoltType(int boltType)
		{
			Module1.kxi(m_native, boltType);
		}

		public unsafe double GetDiameter()
		{
			return Module1.kxd(m_native);
		}

		public unsafe void SetDiameter(double diameter)
		{
			Module1.kxc(m_native, diameter);
		}

		public unsafe double GetLength()
		{
			return Module1.kxb(m_native);
		}

		public unsafe void SetLength(double length)
		{
			Module1.kxa(m_native, length);
		}

		public unsafe int GetCorrosionProtection()
		{
			return Module1.kwz(m_native);
		}

		public unsafe void SetCorrosionProtection(int corrosionProtection)
		{
			Module1.kwy(m_native, corrosionProtection);
		}

		/// <summary>
		/// The plate travels as an int code, not as an object.
		/// </summary>
		public unsafe int GetPlate()
		{
			return Module1.kwx(m_native);
		}

		public unsafe void SetPlate(int plate)
		{
			Module1.kww(m_native, plate);
		}

		public unsafe CBoltTechnicalSpecification* GetNative()
		{
			return m_native;
		}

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
