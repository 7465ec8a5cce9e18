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

		/// <summary>
		/// The line a new round is made for: its chainages must lie within the line's.
		/// </summary>
		private RefLine m_refLine;

		/// <summary>
		/// The document types a round's files are filed under (each a folder of the blast
		/// repository), in the order added.
		/// </summary>
		private static readonly System.Collections.Generic.List<string> s_fileTypeNames = new System.Collections.Generic.List<string>();

		/// <summary>
		/// A new round of its own on the line, for the diary item's day (DiaryItem.AddRound puts it
		/// among the day's rounds).
		/// </summary>
		public unsafe Round(RefLine refLine, DiaryItem item) : this(NativeRecord.New<CRound>(), true)
		{
			m_refLine = refLine;
			if (item != null && item.HasDateTime())
				SetDate(item.GetDateTime());
		}

		/// <summary>
		/// The day takes the round: from then on the day frees it.
		/// </summary>
		internal void DoNotFreeUnmanagedResources()
		{
			m_deleteNative = false;
		}

		public unsafe void SetRoundNumber(string number)
		{
			NativeRecord.Set(m_native, "RoundNumber", number ?? "");
		}

		public unsafe void SetDate(DateTime date)
		{
			NativeRecord.Set(m_native, "Date", date);
		}

		public unsafe void SetComment(string comment)
		{
			NativeRecord.Set(m_native, "Comment", comment ?? "");
		}

		public unsafe void SetFaceId(long faceId)
		{
			NativeRecord.Set(m_native, "FaceId", faceId);
		}

		/// <summary>
		/// Whether the round was changed since the shift log last wrote it.
		/// </summary>
		public unsafe void Setdirty(bool dirty)
		{
			NativeRecord.Set(m_native, "Dirty", dirty);
		}

		/// <summary>
		/// The way the round was blasted as the blast log gives it (1 to the right).
		/// </summary>
		public unsafe int GetBlastId()
		{
			return NativeRecord.Get<int>(m_native, "BlastId");
		}

		/// <summary>
		/// Sets the chainage the round starts at; false (the chainage not set) when the round was
		/// made for a line whose chainages do not hold it.
		/// </summary>
		public unsafe bool SetFromChainage(double chainage)
		{
			if (!OnLine(chainage))
				return false;
			NativeRecord.Set(m_native, "FromChainage", chainage);
			return true;
		}

		/// <summary>
		/// Sets the chainage the round ends at, as SetFromChainage.
		/// </summary>
		public unsafe bool SetToChainage(double chainage)
		{
			if (!OnLine(chainage))
				return false;
			NativeRecord.Set(m_native, "ToChainage", chainage);
			return true;
		}

		private bool OnLine(double chainage)
		{
			return m_refLine == null || (chainage >= m_refLine.GetFromChainage() && chainage <= m_refLine.GetToChainage());
		}

		/// <summary>
		/// The documents (photos, reports, drawings) filed with the round; they stay the round's.
		/// </summary>
		public unsafe AssociatedFileCollection GetAssociatedFileCollection()
		{
			return new AssociatedFileCollection(NativeRecord.Part<CAssociatedFileCollection>(m_native, "AssociatedFiles"));
		}

		public static int GetNumberOfFileTypeNames()
		{
			return s_fileTypeNames.Count;
		}

		/// <summary>
		/// The folder name of the document type (its number as text when there is no such type).
		/// </summary>
		public static string GetFileTypeName(int index)
		{
			return index >= 0 && index < s_fileTypeNames.Count ? s_fileTypeNames[index] : index.ToString();
		}

		/// <summary>
		/// The document type's name as shown; types are named by the user, so as GetFileTypeName.
		/// </summary>
		public static string GetLocalisedFileTypeName(int index)
		{
			return GetFileTypeName(index);
		}

		public static void AddFileTypeName(string name)
		{
			s_fileTypeNames.Add(name);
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
