using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NativeStructure = CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	/// <summary>
	/// Wraps a native rock burst. If constructed with deleteNative true, it frees that object when
	/// disposed.
	/// </summary>
	public class RockBurst : IDisposable
	{
		private unsafe NativeStructure.CRockBurst* m_native;

		private bool m_deleteNative;

		/// <summary>
		/// The caller decides ownership. With false, the native object must be freed elsewhere.
		/// </summary>
		public unsafe RockBurst(NativeStructure.CRockBurst* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_native = native;
			m_deleteNative = deleteNative;
		}

		/// <summary>
		/// A new rock burst record of its own.
		/// </summary>
		public unsafe RockBurst() : this(NativeStructure.NativeRecord.New<NativeStructure.CRockBurst>(), true)
		{
		}

		private void FinalDispose()
		{
			WDispose();
		}

		public unsafe void WDispose()
		{
			// Only the owning wrapper frees the native object. A borrowed pointer is just
			// forgotten.
			if (m_deleteNative)
			{
				NativeStructure.CRockBurst* native = m_native;
				if (native != null)
				{
					NativeMethods.CRockBurst_Delete(native, 1u);
				}
			}
			// The pointer is cleared even when this wrapper does not own the object, so a repeated
			// call finds null and frees nothing.
			m_native = null;
		}

		public unsafe NativeStructure.CRockBurst* GetNative()
		{
			NativeStructure.CRockBurst* result = m_native;
			return result;
		}

		public unsafe int GetType()
		{
			int result = NativeMethods.CRockBurst_GetType(m_native);
			return result;
		}

		public unsafe void SetType(int type)
		{
			NativeMethods.CRockBurst_SetType(m_native, type);
		}

		/// <summary>
		/// Whether a type is set at all. GetType alone cannot show that the value is absent.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool HasType()
		{
			bool result = NativeMethods.CRockBurst_HasType(m_native);
			return result;
		}

		/// <summary>
		/// Makes HasType report false until SetType is called again.
		/// </summary>
		public unsafe void ClearType()
		{
			NativeMethods.CRockBurst_ClearType(m_native);
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Only an explicit Dispose frees anything. A call with false does nothing.
			if (disposing)
			{
				FinalDispose();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Runs after the native object has been released, so finalization adds nothing for
			// this instance.
			GC.SuppressFinalize(this);
		}
	}
	public partial class GeologyRegistration : BaseSupportWrapper, IDisposable
	{
		/// <summary>
		/// Values are positional, 0 to 4. The native result is cast straight to this enum, so
		/// reordering or inserting members changes what every returned value means.
		/// </summary>
		public enum eGeoLocationType
		{
			eUndefined,
			eGeoPoint,
			eGeoLine,
			eGeoArea,
			eGeoInterval,
			// A line of points under the name the geology registration's properties use.
			eGeoLocationTypeSegment = eGeoLine,
			// Files of other versions name some values by other names: those stand for the same value.
			eSingleLocationType = eGeoPoint,
			eDoubleLocationType = eGeoLine,
			eMultiLocationType = eGeoArea
		}

		/// <summary>
		/// Protected so that the other parts of this partial class can reach the native object.
		/// </summary>
		protected unsafe NativeStructure.CGeologyRegistration* m_native;

		protected bool m_deleteNative;

		public unsafe GeologyRegistration(NativeStructure.CGeologyRegistration* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_native = native;
			m_deleteNative = deleteNative;
		}

		private void FinalDispose()
		{
			WDispose();
		}

		public virtual void SetGeoPoints(ArrayList geoPoints, eGeoLocationType eGeoType)
		{
			// The enum is narrowed to short for the short overload. All members, 0 to 4, fit
			// without loss.
			SetGeoPoints(geoPoints, (short)eGeoType);
		}

		/// <summary>
		/// The registration's points (GeoPoint wrappers, copied) and how they are read.
		/// </summary>
		public virtual unsafe void SetGeoPoints(ArrayList geoPoints, short eGeoType)
		{
			NativeStructure.CGeoPoint*[] points = new NativeStructure.CGeoPoint*[geoPoints.Count];
			for (int i = 0; i < points.Length; i++)
				points[i] = ((GeoPoint)geoPoints[i]).GetNative();
			NativeMethods.CGeologyRegistration_SetGeoPoints(m_native, points, eGeoType);
		}

		public static eGeoLocationType GetGeometryRepresentationFromType(int Type)
		{
			// The int is cast without a range check, so any value reaches the native lookup
			// unchanged.
			return GetGeometryRepresentationFromType((GeologyEntity)Type);
		}

		public static eGeoLocationType GetGeometryRepresentationFromType(GeologyEntity Type)
		{
			return (eGeoLocationType)NativeMethods.CGeologyRegistration_GetGeometryRepresentationFromType((NativeStructure.GeologyEntity)Type);
		}

		public unsafe NativeStructure.CGeologyRegistration* GetNative()
		{
			NativeStructure.CGeologyRegistration* result = m_native;
			return result;
		}

		/// <summary>
		/// Moves responsibility for freeing the native object. Set it to false once native code
		/// takes ownership, and to true to make this wrapper free it on dispose.
		/// </summary>
		public virtual void SetDeleteNative([MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_deleteNative = deleteNative;
		}

		protected override unsafe NativeStructure.CBasePlanDrawingElement* GetBasePlanDrawingElement()
		{
			// The cast reinterprets the same address as the plan-drawing base. No offset is
			// applied.
			NativeStructure.CBasePlanDrawingElement* result = (NativeStructure.CBasePlanDrawingElement*)m_native;
			return result;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				FinalDispose();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	public partial class DocumentRegistration : BaseSupportWrapper, IDisposable
	{
		protected unsafe NativeStructure.CDocumentRegistration* m_native;

		protected bool m_deleteNative;

		public unsafe DocumentRegistration(NativeStructure.CDocumentRegistration* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_native = native;
			m_deleteNative = deleteNative;
		}

		private void FinalDispose()
		{
			WDispose();
		}

		public unsafe int GetDocumentRegType()
		{
			int result = (int)NativeMethods.CDocumentRegistration_GetDocumentRegType(m_native);
			return result;
		}

		public virtual unsafe void SetGeoPoint(GeoPoint geoPoint)
		{
			// A null geoPoint is ignored, and the stored point stays as it was.
			if (null != geoPoint)
			{
				NativeMethods.CDocumentRegistration_SetGeoPoint(m_native, geoPoint.GetNative());
			}
		}

		public unsafe NativeStructure.CDocumentRegistration* GetNative()
		{
			NativeStructure.CDocumentRegistration* result = m_native;
			return result;
		}

		public virtual void SetDeleteNative([MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_deleteNative = deleteNative;
		}

		public unsafe int GetNumberOfDocuments()
		{
			int result = NativeMethods.CDocumentRegistration_GetNumberOfDocuments(m_native);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Transact()
		{
			bool result = NativeMethods.CDocumentRegistration_Transact(m_native);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Commit()
		{
			bool result = NativeMethods.CDocumentRegistration_Commit(m_native);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Rollback()
		{
			bool result = NativeMethods.CDocumentRegistration_Rollback(m_native);
			return result;
		}

		protected override unsafe NativeStructure.CBasePlanDrawingElement* GetBasePlanDrawingElement()
		{
			NativeStructure.CBasePlanDrawingElement* result = (NativeStructure.CBasePlanDrawingElement*)m_native;
			return result;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				FinalDispose();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	public partial class BackgroundImage : BaseSupportWrapper, IDisposable
	{
		protected unsafe NativeStructure.CBackgroundImage* m_native;

		protected bool m_deleteNative;

		public unsafe BackgroundImage(NativeStructure.CBackgroundImage* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_native = native;
			m_deleteNative = deleteNative;
		}

		private void FinalDispose()
		{
			WDispose();
		}

		/// <summary>
		/// The native type code is cast straight to BackgroundImageEntity, so both sides must
		/// number their values alike.
		/// </summary>
		public unsafe BackgroundImageEntity GetType()
		{
			return (BackgroundImageEntity)NativeMethods.CBackgroundImage_GetType(m_native);
		}

		public unsafe NativeStructure.CBackgroundImage* GetNative()
		{
			NativeStructure.CBackgroundImage* result = m_native;
			return result;
		}

		public virtual void SetDeleteNative([MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_deleteNative = deleteNative;
		}

		public unsafe int GetNumberOfBackgroundImages()
		{
			int result = NativeMethods.CBackgroundImage_GetNumberOfBackgroundImages(m_native);
			return result;
		}

		public unsafe double GetImageWidth()
		{
			double result = NativeMethods.CBackgroundImage_GetImageWidth(m_native);
			return result;
		}

		public unsafe void SetImageWidth(double dInWidth)
		{
			NativeMethods.CBackgroundImage_SetImageWidth(m_native, dInWidth);
		}

		public unsafe double GetImageOffset()
		{
			double result = NativeMethods.CBackgroundImage_GetImageOffset(m_native);
			return result;
		}

		public unsafe void SetImageOffset(double dInOffset)
		{
			NativeMethods.CBackgroundImage_SetImageOffset(m_native, dInOffset);
		}

		/// <summary>
		/// This reports whether the transparent colour is to be used at all, apart from the colour
		/// value itself.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool GetTransparentColorValid()
		{
			bool result = NativeMethods.CBackgroundImage_GetTransparentColorValid(m_native);
			return result;
		}

		public unsafe void SetTransparentColorValid([MarshalAs(UnmanagedType.U1)] bool bValue)
		{
			NativeMethods.CBackgroundImage_SetTransparentColorValid(m_native, bValue);
		}

		public unsafe int GetTransparentColor()
		{
			int result = NativeMethods.CBackgroundImage_GetTransparentColor(m_native);
			return result;
		}

		public unsafe void SetTransparentColor(int iValue)
		{
			NativeMethods.CBackgroundImage_SetTransparentColor(m_native, iValue);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Transact()
		{
			bool result = NativeMethods.CBackgroundImage_Transact(m_native);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Commit()
		{
			bool result = NativeMethods.CBackgroundImage_Commit(m_native);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Rollback()
		{
			bool result = NativeMethods.CBackgroundImage_Rollback(m_native);
			return result;
		}

		protected override unsafe NativeStructure.CBasePlanDrawingElement* GetBasePlanDrawingElement()
		{
			NativeStructure.CBasePlanDrawingElement* result = (NativeStructure.CBasePlanDrawingElement*)m_native;
			return result;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				FinalDispose();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	public partial class LeakageInterval : BaseSupportWrapper, IDisposable
	{
		/// <summary>
		/// This is a separate type from GeologyRegistration.eGeoLocationType with the same
		/// numbering, so converting between the two needs an explicit cast.
		/// </summary>
		public enum eGeoLocationType
		{
			eUndefined,
			eGeoPoint,
			eGeoLine,
			eGeoArea,
			eGeoInterval,
			// A line of points under the name the geology registration's properties use.
			eGeoLocationTypeSegment = eGeoLine
		}

		protected unsafe NativeStructure.CLeakageInterval* m_native;

		protected bool m_deleteNative;

		public unsafe LeakageInterval(NativeStructure.CLeakageInterval* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_native = native;
			m_deleteNative = deleteNative;
		}

		private void FinalDispose()
		{
			WDispose();
		}

		public unsafe void SetLeakage(double dLeakage)
		{
			NativeMethods.CLeakageInterval_SetLeakage(m_native, dLeakage);
		}

		public unsafe double GetLeakage()
		{
			double result = NativeMethods.CLeakageInterval_GetLeakage(m_native);
			return result;
		}

		public unsafe void SetLeakageDescriptionIndex(int iDescIndex)
		{
			NativeMethods.CLeakageInterval_SetLeakageDescriptionIndex(m_native, iDescIndex);
		}

		public unsafe int GetLeakageDescriptionIndex()
		{
			int result = NativeMethods.CLeakageInterval_GetLeakageDescriptionIndex(m_native);
			return result;
		}

		public unsafe NativeStructure.CLeakageInterval* GetNative()
		{
			NativeStructure.CLeakageInterval* result = m_native;
			return result;
		}

		public virtual void SetDeleteNative([MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_deleteNative = deleteNative;
		}

		protected override unsafe NativeStructure.CBasePlanDrawingElement* GetBasePlanDrawingElement()
		{
			NativeStructure.CBasePlanDrawingElement* result = (NativeStructure.CBasePlanDrawingElement*)m_native;
			return result;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				FinalDispose();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	/// <summary>
	/// Wraps a native Q interval. Apart from the plan-drawing base it exposes only the raw pointer
	/// and the ownership flag.
	/// </summary>
	public class QInterval : BaseSupportWrapper, IDisposable
	{
		protected unsafe NativeStructure.CQInterval* m_native;

		protected bool m_deleteNative;

		public unsafe QInterval(NativeStructure.CQInterval* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_native = native;
			m_deleteNative = deleteNative;
		}

		/// <summary>
		/// A new Q interval of its own, registering the given geology kind (a GeologyEntity number).
		/// </summary>
		public unsafe QInterval(double geologyType) : this(NativeStructure.NativeRecord.New<NativeStructure.CQInterval>(), true)
		{
			NativeStructure.NativeRecord.Set(m_native, "GeologyType", (int)geologyType);
		}

		/// <summary>
		/// The interval's id among the line's elements.
		/// </summary>
		public long GetId()
		{
			return GetObjectId();
		}

		/// <summary>
		/// The Q parameter of the interval (kept by it, made when first asked for).
		/// </summary>
		public unsafe QParameter GetQParameter()
		{
			return new QParameter(NativeStructure.NativeRecord.Part<NativeStructure.CQParameter>(m_native, "QParameter"), false);
		}

		/// <summary>
		/// Whether the Q value or any of its six parameters has been given.
		/// </summary>
		public unsafe bool HasQParameter()
		{
			NativeStructure.CQParameter* q = NativeStructure.NativeRecord.Part<NativeStructure.CQParameter>(m_native, "QParameter");
			foreach (string name in s_qValues)
				if (NativeStructure.NativeRecord.Has(q, name))
					return true;
			return false;
		}

		/// <summary>
		/// Takes the Q value and its parameters off the interval.
		/// </summary>
		public unsafe void ClearQParameter()
		{
			NativeStructure.CQParameter* q = NativeStructure.NativeRecord.Part<NativeStructure.CQParameter>(m_native, "QParameter");
			foreach (string name in s_qValues)
				NativeStructure.NativeRecord.Clear(q, name);
		}

		private static readonly string[] s_qValues = { "Q", "RQD", "Jn", "Jr", "Ja", "Jw", "SRF" };

		private void FinalDispose()
		{
		}

		public unsafe NativeStructure.CQInterval* GetNative()
		{
			NativeStructure.CQInterval* result = m_native;
			return result;
		}

		public virtual void SetDeleteNative([MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_deleteNative = deleteNative;
		}

		protected override unsafe NativeStructure.CBasePlanDrawingElement* GetBasePlanDrawingElement()
		{
			NativeStructure.CBasePlanDrawingElement* result = (NativeStructure.CBasePlanDrawingElement*)m_native;
			return result;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				FinalDispose();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	/// <summary>
	/// Wraps a native tunnel face. Identity and names are read-only here; only the blast direction
	/// can be changed.
	/// </summary>
	public class Face : IDisposable
	{
		private unsafe NativeStructure.CFace* m_native;

		private bool m_deleteNative;

		public unsafe Face(NativeStructure.CFace* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_native = native;
			m_deleteNative = deleteNative;
		}

		private static long s_lastFaceId;

		/// <summary>
		/// A new face of its own (a diary takes it with SetFaces), with an id no face made before
		/// has: the seconds since 2020 when made, or one above the last id given.
		/// </summary>
		public unsafe Face() : this(NativeStructure.NativeRecord.New<NativeStructure.CFace>(), true)
		{
			s_lastFaceId = Math.Max(s_lastFaceId + 1, (long)(DateTime.UtcNow - new DateTime(2020, 1, 1)).TotalSeconds);
			*NativeMethods.CFace_GetFaceId(m_native) = s_lastFaceId;
		}

		/// <summary>
		/// The diary takes the face: from then on the diary frees it.
		/// </summary>
		internal void DoNotFreeUnmanagedResources()
		{
			m_deleteNative = false;
		}

		public unsafe void SetFaceName(string name)
		{
			NativeMethods.CString_SetText(m_native, "FaceName", name);
		}

		private void FinalDispose()
		{
		}

		/// <summary>
		/// Callers get IntPtr.Zero, not an exception, when no native face is held.
		/// </summary>
		public unsafe nint GetNativeIntPtr()
		{
			nint result;
			if (m_native == null)
			{
				result = IntPtr.Zero;
			}
			else
			{
				result = (nint)m_native;
			}
			return result;
		}

		public unsafe NativeStructure.CFace* GetNative()
		{
			NativeStructure.CFace* result = m_native;
			return result;
		}

		public unsafe long GetFaceId()
		{
			// The native getter yields a pointer, and the id is copied out at the moment of the
			// call.
			long result = *NativeMethods.CFace_GetFaceId(m_native);
			return result;
		}

		/// <summary>
		/// Returns an empty string when no native face is held. The other string getters call into
		/// native code without this check.
		/// </summary>
		public unsafe string GetRoadModelPath()
		{
			string result;
			if (m_native == null)
			{
				result = string.Empty;
			}
			else
			{
				result = NativeMethods.ToManagedString(NativeMethods.CString_GetString(NativeMethods.CFace_GetRoadModel(m_native)));
			}
			return result;
		}

		/// <summary>
		/// The road model the face's chainages refer to.
		/// </summary>
		public unsafe void SetRoadModelPath(string path)
		{
			NativeMethods.CString_SetText(m_native, "RoadModel", path);
		}

		public unsafe string GetTubeName()
		{
			string result = NativeMethods.ToManagedString(NativeMethods.CString_GetString(NativeMethods.CFace_GetTubeName(m_native)));
			return result;
		}

		/// <summary>
		/// The tube (tunnel) the face is in.
		/// </summary>
		public unsafe void SetTubeName(string name)
		{
			NativeMethods.CString_SetText(m_native, "TubeName", name);
		}

		public unsafe string GetFaceName()
		{
			string result = NativeMethods.ToManagedString(NativeMethods.CString_GetString(NativeMethods.CFace_GetFaceName(m_native)));
			return result;
		}

		public unsafe BlastDirection GetBlastDirection()
		{
			BlastDirection result = (BlastDirection)NativeMethods.CFace_GetBlastDirection(m_native);
			return result;
		}

		public unsafe void SetBlastDirection(BlastDirection value)
		{
			// The managed and native BlastDirection enums are cast by number, so their members
			// must stay aligned.
			NativeMethods.CFace_SetBlastDirection(m_native, (NativeStructure.BlastDirection)value);
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				FinalDispose();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	/// <summary>
	/// Wraps a native work shift. The comment, names and date presence are read from native code on
	/// every call.
	/// </summary>
	public class Shift : IDisposable
	{
		private unsafe NativeStructure.CShift* m_native;

		private bool m_deleteNative;

		public unsafe Shift(NativeStructure.CShift* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_native = native;
			m_deleteNative = true;
		}

		private void FinalDispose()
		{
		}

		public unsafe NativeStructure.CShift* GetNative()
		{
			NativeStructure.CShift* result = m_native;
			return result;
		}

		public unsafe string GetComment()
		{
			string result = NativeMethods.ToManagedString(NativeMethods.CString_GetString(NativeMethods.CShift_GetComment(m_native)));
			return result;
		}

		public unsafe string GetParentTaskName()
		{
			string result = NativeMethods.ToManagedString(NativeMethods.CString_GetString(NativeMethods.CShift_GetParentTaskName(m_native)));
			return result;
		}

		public unsafe string GetName()
		{
			string result = NativeMethods.ToManagedString(NativeMethods.CString_GetString(NativeMethods.CShift_GetName(m_native)));
			return result;
		}

		public unsafe void SetName(string name)
		{
			NativeMethods.CString_SetText(m_native, "Name", name);
		}

		public unsafe void SetComment(string comment)
		{
			NativeMethods.CString_SetText(m_native, "Comment", comment);
		}

		/// <summary>
		/// The name of the task whose diary the shift was logged in.
		/// </summary>
		public unsafe void SetParentTaskName(string taskName)
		{
			NativeMethods.CString_SetText(m_native, "ParentTaskName", taskName);
		}

		/// <summary>
		/// When the shift began; DateTime.MinValue when not given.
		/// </summary>
		public unsafe DateTime GetFromDateTime()
		{
			return NativeMethods.CShift_GetFromDateTime(m_native);
		}

		public unsafe void SetFromDateTime(DateTime time)
		{
			NativeMethods.CShift_SetFromDateTime(m_native, time);
		}

		/// <summary>
		/// When the shift ended; DateTime.MinValue when not given.
		/// </summary>
		public unsafe DateTime GetToDateTime()
		{
			return NativeMethods.CShift_GetToDateTime(m_native);
		}

		public unsafe void SetToDateTime(DateTime time)
		{
			NativeMethods.CShift_SetToDateTime(m_native, time);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool HasFromDateTime()
		{
			bool result = NativeMethods.CShift_HasFromDateTime(m_native);
			return result;
		}

		/// <summary>
		/// Makes HasFromDateTime report false afterwards.
		/// </summary>
		public unsafe void ClearFromDateTime()
		{
			NativeMethods.CShift_ClearFromDateTime(m_native);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool HasToDateTime()
		{
			bool result = NativeMethods.CShift_HasToDateTime(m_native);
			return result;
		}

		/// <summary>
		/// Makes HasToDateTime report false afterwards.
		/// </summary>
		public unsafe void ClearToDateTime()
		{
			NativeMethods.CShift_ClearToDateTime(m_native);
		}

		/// <summary>
		/// Reads and writes go straight to the native shift, with no managed copy kept.
		/// </summary>
		public unsafe bool Foreign
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = NativeMethods.CShift_GetForeign(m_native);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				NativeMethods.CShift_SetForeign(m_native, value);
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				FinalDispose();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	/// <summary>
	/// Wraps a native diary and tracks a managed-only import flag beside it.
	/// </summary>
	public class Diary : IDisposable
	{
		public delegate int DCMDiaryProgressCallbackDelegate(int current, int total);

		private unsafe NativeStructure.CDiary* m_native;

		private bool m_deleteNative;

		private bool m_Importing;

		/// <summary>
		/// A new, empty diary of its own.
		/// </summary>
		public unsafe Diary() : this(NativeMethods.CDiary_New(), true)
		{
		}

		/// <summary>
		/// Reads the diary from a shift log file or, given a task id, from that task. status is 1
		/// when it was read.
		/// </summary>
		public unsafe bool Load(string fileOrTaskGuid, ref int status, DCMDiaryProgressCallbackDelegate progress)
		{
			bool loaded = NativeMethods.CDiary_ReadXML(m_native, fileOrTaskGuid);
			status = loaded ? 1 : 0;
			if (loaded && progress != null)
				progress(1, 1);
			return loaded;
		}

		/// <summary>
		/// Reads the diary from a shift log file and ties it to the reference line (an import reads
		/// it with no line, to none).
		/// </summary>
		public bool Load(string fileName, RefLine refLine)
		{
			int status = 0;
			if (!Load(fileName, ref status, null))
				return false;
			if (refLine != null)
				SetRefLine(refLine);
			return true;
		}

		/// <summary>
		/// Ties the diary to a task of the active model: writing it with no file name then writes the
		/// task's shift log.
		/// </summary>
		public unsafe void SetDiaryGUID(string taskGuid)
		{
			NativeMethods.CDiary_SetTaskGUID(m_native, taskGuid);
		}

		/// <summary>
		/// The task the diary belongs to; "" for a diary of its own file.
		/// </summary>
		public unsafe string GetDiaryGUID()
		{
			return NativeMethods.CDiary_GetTaskGUID(m_native);
		}

		/// <summary>
		/// Adds the tasks whose tunnel structures the diary logs (their GUIDs) to the list: the
		/// diary's own task, whose structure the model keeps beside it; none for a diary of its own
		/// file.
		/// </summary>
		public void GetDCMConnections(ArrayList connections)
		{
			string taskGuid = GetDiaryGUID();
			if (taskGuid != "")
				connections.Add(taskGuid);
		}

		/// <summary>
		/// The name of the design task whose tunnel the diary logs.
		/// </summary>
		public unsafe void SetDesignTaskName(string taskName)
		{
			NativeMethods.CDiary_SetDesignTaskName(m_native, taskName);
		}

		/// <summary>
		/// Adds the diary's days (DiaryItem) to the list; they stay the diary's.
		/// </summary>
		public unsafe void GetDiaryItems(ArrayList items)
		{
			foreach (IntPtr item in NativeMethods.CDiary_GetDiaryItems(m_native))
				items.Add(new DiaryItem((NativeStructure.CDiaryItem*)item, false));
		}

		/// <summary>
		/// The diary's days become the DiaryItems of the list, in its order (an item of another
		/// diary moves into this one).
		/// </summary>
		public unsafe void SetDiaryItems(ArrayList items)
		{
			IntPtr[] natives = new IntPtr[items.Count];
			for (int i = 0; i < items.Count; i++)
				natives[i] = (IntPtr)((DiaryItem)items[i]).GetNative();
			NativeMethods.CDiary_SetDiaryItems(m_native, natives);
		}

		/// <summary>
		/// The diary's tunnel faces become the Faces of the list, in its order; the diary holds them
		/// from then on.
		/// </summary>
		public unsafe void SetFaces(ArrayList faces)
		{
			System.Collections.Generic.List<IntPtr> natives = new System.Collections.Generic.List<IntPtr>();
			foreach (Face face in faces)
			{
				natives.Add((IntPtr)face.GetNative());
				face.DoNotFreeUnmanagedResources();
			}
			NativeStructure.NativeRecord.Set(m_native, "Faces", natives);
		}

		/// <summary>
		/// The name of the design task whose shift log the diary is (the task whose diary file it
		/// was read from); "" for a diary read from a file of its own.
		/// </summary>
		public unsafe string GetDesignTaskName()
		{
			string file = NativeStructure.NativeRecord.Get<string>(m_native, "File") ?? "";
			string folder = file == "" ? "" : System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(file));
			return folder != "" && Module1.GetTaskDiaryFile(folder) == file ? Module1.GetTaskName(folder) : "";
		}

		/// <summary>
		/// Adds the diary's tunnel faces (Face) to the list; they stay the diary's.
		/// </summary>
		public unsafe void GetFaces(ArrayList faces)
		{
			foreach (IntPtr face in NativeMethods.CDiary_GetFaces(m_native))
				faces.Add(new Face((NativeStructure.CFace*)face, false));
		}

		/// <summary>
		/// Puts the blast symbols of the diary's rounds with the given numbers on the line, as the
		/// shift log puts a round it adds: over the round's chainages, blasted the way its face is.
		/// False without a line to put them on.
		/// </summary>
		public bool CreateStructureElements(RefLine refLine, ArrayList roundNumbers)
		{
			if (refLine == null)
				return false;
			ArrayList faces = new ArrayList();
			GetFaces(faces);
			ArrayList items = new ArrayList();
			GetDiaryItems(items);
			foreach (DiaryItem item in items)
			{
				ArrayList rounds = new ArrayList();
				item.GetRounds(rounds);
				foreach (Round round in rounds)
				{
					string number = round.GetRoundNumber();
					if (!roundNumbers.Contains(number))
						continue;
					bool ascending = true;
					foreach (Face face in faces)
						if (face.GetFaceId() == round.GetFaceId())
							ascending = face.GetBlastDirection() != BlastDirection.DESCENDING;
					refLine.SetBlastSymbol(round, number, round.GetFromChainage(), round.GetToChainage(), ascending);
				}
			}
			return true;
		}

		/// <summary>
		/// Writes the diary as a shift log file of its own (the legacy project format), with the
		/// folder its blast files go in made; the diary goes on being written where it was. False
		/// when it cannot be written.
		/// </summary>
		public unsafe bool ExportToLegacyProjectFormat(string diaryFile, string blastFolder)
		{
			string own = NativeStructure.NativeRecord.Get<string>(m_native, "File");
			System.IO.Directory.CreateDirectory(blastFolder);
			bool written = WriteXML(diaryFile);
			NativeStructure.NativeRecord.Set(m_native, "File", own ?? "");
			return written;
		}

		/// <summary>
		/// Writes the diary to a shift log file; with no file name, to the one it was read from.
		/// </summary>
		public unsafe bool WriteXML(string fileName)
		{
			return NativeMethods.CDiary_WriteXML(m_native, fileName);
		}

		public unsafe Diary(NativeStructure.CDiary* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_native = native;
			m_deleteNative = deleteNative;
			m_Importing = false;
		}

		private void FinalDispose()
		{
			WDispose();
		}

		public unsafe Diary CloneElement()
		{
			// The copy is wrapped with ownership, so disposing the returned Diary frees only the
			// copy and leaves this diary's native object alone.
			Diary result = new Diary(NativeMethods.CDiary_CloneElement(m_native), true);
			return result;
		}

		/// <summary>
		/// The reference line the diary is tied to (SetRefLine), kept by its owner; null before.
		/// </summary>
		public unsafe RefLine GetActiveRefLine()
		{
			IntPtr line = NativeStructure.NativeRecord.Has(m_native, "RefLine") ? NativeStructure.NativeRecord.Get<IntPtr>(m_native, "RefLine") : IntPtr.Zero;
			return line == IntPtr.Zero ? null : new RefLine(line);
		}

		/// <summary>
		/// pRefLine must not be null, because GetNative is called on it unconditionally. Its native
		/// pointer is passed on as the base reference-line type.
		/// </summary>
		public unsafe void SetRefLine(RefLine pRefLine)
		{
			NativeMethods.CDiary_SetRefLine(m_native, (NativeStructure.CBaseRefLine*)pRefLine.GetNative());
		}

		public unsafe void WDispose()
		{
			if (m_deleteNative)
			{
				NativeStructure.CDiary* native = m_native;
				if (native != null)
				{
					NativeMethods.CDiary_Delete(native, 1u);
				}
			}
			m_native = null;
			// Clearing the flag as well as the pointer means a second WDispose, or a Dispose after
			// an explicit WDispose, never frees the same native diary twice.
			m_deleteNative = false;
		}

		public unsafe NativeStructure.CDiary* GetNative()
		{
			NativeStructure.CDiary* result = m_native;
			return result;
		}

		public unsafe void Clone(Diary iDiary)
		{
			NativeStructure.CDiary* native = m_native;
			if (native != null)
			{
				NativeMethods.CDiary_Delete(native, 1u);
			}
			m_native = NativeMethods.CDiary_CloneElement(iDiary.m_native);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool ValidateFaces()
		{
			bool result = NativeMethods.CDiary_ValidateFaces(m_native);
			return result;
		}

		public unsafe void ClearFaces()
		{
			NativeMethods.CDiary_ClearFaces(m_native);
		}

		public unsafe int FaceCount()
		{
			int result = NativeMethods.CDiary_FaceCount(m_native);
			return result;
		}

		public unsafe int DiaryItemCount()
		{
			int result = NativeMethods.CDiary_DiaryItemCount(m_native);
			return result;
		}

		/// <summary>
		/// The item to delete is chosen by the lDate value passed to native code.
		/// </summary>
		public unsafe void DCMDeleteDiaryItem(int lDate)
		{
			NativeMethods.CDiary_DCMDeleteDiaryItem(m_native, lDate);
		}

		/// <summary>
		/// A managed-only flag. It is never passed to native code and starts false for every new
		/// wrapper, clones included.
		/// </summary>
		public bool Importing
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool importing = m_Importing;
				return importing;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				m_Importing = value;
			}
		}

		/// <summary>
		/// Re-queries the native diary on every access, so the value is never cached.
		/// </summary>
		public int PFaceCount => FaceCount();

		public unsafe void PrintDump()
		{
			NativeMethods.CDiary_PrintDump(m_native);
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				FinalDispose();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	/// <summary>
	/// Wraps a native diary item. Each call casts the held pointer to the diary-item type first.
	/// </summary>
	public class DiaryItem : IDisposable
	{
		private unsafe NativeStructure.CDiaryItem* m_native;

		private bool m_deleteNative;

		public unsafe DiaryItem(NativeStructure.CDiaryItem* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_native = native;
			m_deleteNative = deleteNative;
		}

		/// <summary>
		/// A new day of the diary, not yet among its days: the diary's SetDiaryItems puts it there.
		/// </summary>
		public unsafe DiaryItem(Diary parent) : this(NativeMethods.CDiaryItem_New(parent.GetNative()), false)
		{
		}

		public unsafe void SetDateTime(DateTime day)
		{
			NativeMethods.CDiaryItem_SetDateTime(m_native, day);
		}

		/// <summary>
		/// Adds the day's shifts (Shift) to the list; they stay the day's.
		/// </summary>
		public unsafe void GetShifts(ArrayList shifts)
		{
			foreach (IntPtr shift in NativeMethods.CDiaryItem_GetShifts(m_native))
				shifts.Add(new Shift((NativeStructure.CShift*)shift, false));
		}

		/// <summary>
		/// Adds the day's blasted rounds (Round) to the list; they stay the day's.
		/// </summary>
		public unsafe void GetRounds(ArrayList rounds)
		{
			foreach (IntPtr round in NativeMethods.CDiaryItem_GetRounds(m_native))
				rounds.Add(new Round((NativeStructure.CRound*)round, false));
		}

		/// <summary>
		/// Puts the round last among the day's rounds; the day holds it from then on.
		/// </summary>
		public void AddRound(Round round)
		{
			ArrayList rounds = new ArrayList();
			GetRounds(rounds);
			rounds.Add(round);
			SetRounds(rounds);
			round.DoNotFreeUnmanagedResources();
		}

		/// <summary>
		/// The day's rounds become the Rounds of the list, in its order.
		/// </summary>
		public unsafe void SetRounds(ArrayList rounds)
		{
			IntPtr[] natives = new IntPtr[rounds.Count];
			for (int i = 0; i < rounds.Count; i++)
				natives[i] = (IntPtr)((Round)rounds[i]).GetNative();
			NativeMethods.CDiaryItem_SetRounds(m_native, natives);
		}

		/// <summary>
		/// The day's shifts become the Shifts of the list, in its order.
		/// </summary>
		public unsafe void SetShifts(ArrayList shifts)
		{
			IntPtr[] natives = new IntPtr[shifts.Count];
			for (int i = 0; i < shifts.Count; i++)
				natives[i] = (IntPtr)((Shift)shifts[i]).GetNative();
			NativeMethods.CDiaryItem_SetShifts(m_native, natives);
		}

		private void FinalDispose()
		{
		}

		public unsafe NativeStructure.CDiaryItem* GetNative()
		{
			NativeStructure.CDiaryItem* result = m_native;
			return result;
		}

		public unsafe Diary GetParent()
		{
			// The parent is wrapped without ownership, so disposing the returned Diary never frees
			// the parent. Its Importing flag starts false whatever this item's diary had set.
			Diary result = new Diary(NativeMethods.CDiaryItem_GetParent((NativeStructure.CDiaryItem*)NativeMethods.DynamicCast(NativeMethods.CDiaryItem_TypeDescriptor(), (void*)m_native, 0L, 1)), false);
			return result;
		}

		public unsafe void SetParent(Diary diary)
		{
			// A null diary is ignored, and the current parent stays as it was.
			if (null != diary)
			{
				// Every native call on the item goes through this dynamic cast to the diary-item
				// type rather than passing m_native directly.
				NativeMethods.CDiaryItem_SetParent((NativeStructure.CDiaryItem*)NativeMethods.DynamicCast(NativeMethods.CDiaryItem_TypeDescriptor(), (void*)m_native, 0L, 1), diary.GetNative());
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool HasDateTime()
		{
			// True when the cast of the held pointer yields a non-null result.
			byte b = (byte)((NativeMethods.DynamicCast(NativeMethods.CDiaryItem_TypeDescriptor(), (void*)m_native, 0L, 1) != null) ? 1u : 0u);
			bool result = b != 0;
			return result;
		}

		/// <summary>
		/// The day of the diary item.
		/// </summary>
		public unsafe DateTime GetDateTime()
		{
			return NativeStructure.NativeRecord.Get<DateTime>(m_native, "DateTime");
		}

		public unsafe void ClearDateTime()
		{
			NativeMethods.CDiaryItem_ClearDateTime((NativeStructure.CDiaryItem*)NativeMethods.DynamicCast(NativeMethods.CDiaryItem_TypeDescriptor(), (void*)m_native, 0L, 1));
		}

		public unsafe void SetShiftCount(int n)
		{
			NativeMethods.CDiaryItem_SetShiftCount((NativeStructure.CDiaryItem*)NativeMethods.DynamicCast(NativeMethods.CDiaryItem_TypeDescriptor(), (void*)m_native, 0L, 1), n);
		}

		public unsafe void DCMRemoveMe()
		{
			NativeMethods.CDiaryItem_RemoveMe((NativeStructure.CDiaryItem*)NativeMethods.DynamicCast(NativeMethods.CDiaryItem_TypeDescriptor(), (void*)m_native, 0L, 1));
		}

		public unsafe int CountShifts()
		{
			int result = NativeMethods.CDiaryItem_CountShifts((NativeStructure.CDiaryItem*)NativeMethods.DynamicCast(NativeMethods.CDiaryItem_TypeDescriptor(), (void*)m_native, 0L, 1));
			return result;
		}

		public unsafe void ClearRounds()
		{
			NativeMethods.CDiaryItem_ClearRounds((NativeStructure.CDiaryItem*)NativeMethods.DynamicCast(NativeMethods.CDiaryItem_TypeDescriptor(), (void*)m_native, 0L, 1));
		}

		public unsafe int CountRounds()
		{
			int result = NativeMethods.CDiaryItem_CountRounds((NativeStructure.CDiaryItem*)NativeMethods.DynamicCast(NativeMethods.CDiaryItem_TypeDescriptor(), (void*)m_native, 0L, 1));
			return result;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				FinalDispose();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
