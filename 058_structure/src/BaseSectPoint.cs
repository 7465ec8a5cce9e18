/*
 * Wraps a pointer to a native section point and exposes its number, X and Y, and bulge. Three
 * road-point slots are written through SetGeomDataValue with indices 0, 1 and 2. Unlike the curb
 * stone wrapper, its fields are private and it offers only DoNotFreeUnmanagedResources, so this
 * part of the class never sets m_bdeleteUnmanaged to true.
 */
using System;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	public partial class BaseSectPoint : IDisposable
	{
		private bool m_disposed;

		private bool m_bdeleteUnmanaged;

		private unsafe CBaseSectPoint* m_native;

		public unsafe BaseSectPoint(CBaseSectPoint* native)
		{
			m_native = native;
			m_bdeleteUnmanaged = false;
			m_disposed = false;
		}

		private void DisposeManaged()
		{
			WDispose(false);
		}

		public void WDispose()
		{
			WDispose(true);
			GC.SuppressFinalize(this);
		}

		public void DoNotFreeUnmanagedResources()
		{
			m_bdeleteUnmanaged = false;
		}

		public unsafe void SetNo(double dNo)
		{
			Module1.kru(m_native, dNo);
		}

		public unsafe double GetNo()
		{
			return Module1.krt(m_native);
		}

		/// <summary>
		/// The extra 0.0 argument is passed as is, as in GetY.
		/// </summary>
		public unsafe double GetX()
		{
			return Module1.kro(m_native, 0.0);
		}

		public unsafe void SetX(double X)
		{
			Module1.krn(m_native, X);
		}

		public unsafe double GetY()
		{
			return Module1.krm(m_native, 0.0);
		}

		public unsafe void SetY(double Y)
		{
			Module1.krl(m_native, Y);
		}

		/// <summary>
		/// Slot 0 holds the reference road point, and slots 1 and 2 are written by the next two
		/// setters.
		/// </summary>
		public void SetRefRoadPoint(double r)
		{
			SetGeomDataValue(0, r);
		}

		public void SetRoadPoint1(double r)
		{
			SetGeomDataValue(1, r);
		}

		public void SetRoadPoint2(double r)
		{
			SetGeomDataValue(2, r);
		}

		public unsafe double GetBulge()
		{
			return Module1.krs(m_native);
		}

		public unsafe void SetBulge(double b)
		{
			Module1.krr(m_native, b);
		}

		public unsafe CBaseSectPoint* GetNative()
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
