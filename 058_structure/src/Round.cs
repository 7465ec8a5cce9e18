using System;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	/// <summary>
	/// Wraps a native blasted round: one advance of a tunnel face, logged on a diary item.
	/// </summary>
	public class Round : IDisposable
	{
		private unsafe CRound* m_native;

		private bool m_deleteNative;

		public unsafe Round(CRound* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_native = native;
			m_deleteNative = deleteNative;
		}

		public unsafe CRound* GetNative()
		{
			return m_native;
		}

		/// <summary>
		/// The round's number (the blast number it is logged under).
		/// </summary>
		public unsafe string GetRoundNumber()
		{
			return NativeMethods.CRound_GetRoundNumber(m_native);
		}

		/// <summary>
		/// When the round was blasted.
		/// </summary>
		public unsafe DateTime GetDate()
		{
			return NativeMethods.CRound_GetDate(m_native);
		}

		/// <summary>
		/// The time of day the round was blasted (DateTime.MinValue when it was not logged).
		/// </summary>
		public unsafe DateTime GetTime()
		{
			return NativeRecord.Get<DateTime>(m_native, "Time");
		}

		public unsafe void SetTime(DateTime time)
		{
			NativeRecord.Set(m_native, "Time", time);
		}

		public unsafe double GetFromChainage()
		{
			return NativeMethods.CRound_GetFromChainage(m_native);
		}

		public unsafe double GetToChainage()
		{
			return NativeMethods.CRound_GetToChainage(m_native);
		}

		public unsafe string GetComment()
		{
			return NativeMethods.CRound_GetComment(m_native);
		}

		/// <summary>
		/// The id of the face the round was blasted at.
		/// </summary>
		public unsafe long GetFaceId()
		{
			return NativeMethods.CRound_GetFaceId(m_native);
		}

		/// <summary>
		/// Frees the native round once, and only when this wrapper owns it.
		/// </summary>
		public unsafe void WDispose()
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
