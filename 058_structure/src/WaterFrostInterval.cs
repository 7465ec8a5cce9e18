using System;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	/// <summary>
	/// Wraps a native water and frost protection interval: a stretch of the tunnel (chainages,
	/// sectors) with the kind of protection it has and the colour it is drawn in.
	/// </summary>
	public class WaterFrostInterval : BaseSupportWrapper, IDisposable
	{
		protected unsafe CWaterFrostInterval* m_native;

		protected bool m_deleteNative;

		public unsafe WaterFrostInterval(CWaterFrostInterval* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_native = native;
			m_deleteNative = deleteNative;
		}

		/// <summary>
		/// A new interval of its own.
		/// </summary>
		public unsafe WaterFrostInterval() : this(NativeRecord.New<CWaterFrostInterval>(), true)
		{
		}

		public unsafe CWaterFrostInterval* GetNative()
		{
			return m_native;
		}

		public unsafe WaterFrostSubType GetWaterFrostSubType()
		{
			return NativeRecord.Get<WaterFrostSubType>(m_native, "WaterFrostSubType");
		}

		public unsafe void SetWaterFrostSubType(WaterFrostSubType subType)
		{
			NativeRecord.Set(m_native, "WaterFrostSubType", subType);
		}

		/// <summary>
		/// The colour the interval is drawn in, as a Win32 COLORREF.
		/// </summary>
		public unsafe uint GetRGBColor()
		{
			return NativeRecord.Get<uint>(m_native, "RGBColor");
		}

		public unsafe void SetRGBColor(uint color)
		{
			NativeRecord.Set(m_native, "RGBColor", color);
		}

		protected override unsafe CBasePlanDrawingElement* GetBasePlanDrawingElement()
		{
			return (CBasePlanDrawingElement*)m_native;
		}

		/// <summary>
		/// Frees the native interval once, and only when this wrapper owns it.
		/// </summary>
		public override unsafe void WDispose()
		{
			if (m_deleteNative && m_native != null)
				NativeHeap.Delete(m_native);
			m_native = null;
		}

		public void Dispose()
		{
			WDispose();
			GC.SuppressFinalize(this);
		}
	}
}
