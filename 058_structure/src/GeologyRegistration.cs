using System;
using System.Collections;
using NativeStructure = CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	/// <summary>
	/// The rest of GeologyRegistration: a registration made new, its kind, text rotation and points,
	/// and the geology material, Q parameter, strike/dip and rock burst it holds.
	/// </summary>
	public partial class GeologyRegistration
	{
		/// <summary>
		/// A new registration of its own, of the given kind.
		/// </summary>
		public unsafe GeologyRegistration(GeologyEntity type) : this(NativeMethods.CGeologyRegistration_New((int)type), true)
		{
		}

		/// <summary>
		/// The kind of registration.
		/// </summary>
		public new unsafe GeologyEntity GetType()
		{
			return (GeologyEntity)NativeMethods.CGeologyRegistration_GetType(m_native);
		}

		public unsafe void SetType(GeologyEntity type)
		{
			NativeMethods.CGeologyRegistration_SetType(m_native, (int)type);
		}

		/// <summary>
		/// The registration's id among the line's elements.
		/// </summary>
		public long GetId()
		{
			return GetObjectId();
		}

		public unsafe double GetTextRotation()
		{
			return NativeMethods.CGeologyRegistration_GetTextRotation(m_native);
		}

		public unsafe void SetTextRotation(double rotation)
		{
			NativeMethods.CGeologyRegistration_SetTextRotation(m_native, rotation);
		}

		/// <summary>
		/// How the registration's points are read (an eGeoLocationType number).
		/// </summary>
		public unsafe short GetGeoLocationType()
		{
			return NativeMethods.CGeologyRegistration_GetGeoLocationType(m_native);
		}

		public unsafe void SetGeoLocationType(short type)
		{
			NativeMethods.CGeologyRegistration_SetGeoLocationType(m_native, type);
		}

		/// <summary>
		/// Adds the registration's points (GeoPoint wrappers of points it keeps) to the list.
		/// </summary>
		public unsafe void GetGeoPoints(ArrayList geoPoints)
		{
			foreach (IntPtr point in NativeMethods.CGeologyRegistration_GetGeoPoints(m_native))
				geoPoints.Add(new GeoPoint((NativeStructure.CGeoPoint*)point, false));
		}

		/// <summary>
		/// Adds a copy of the point after the registration's others.
		/// </summary>
		public unsafe void AddGeoPoint(GeoPoint geoPoint)
		{
			NativeMethods.CGeologyRegistration_AddGeoPoint(m_native, geoPoint.GetNative());
		}

		public unsafe void RemoveAllGeoPoints()
		{
			NativeMethods.CGeologyRegistration_RemoveAllGeoPoints(m_native);
		}

		public unsafe short NumberOfPoints()
		{
			return (short)NativeMethods.CGeologyRegistration_GetGeoPoints(m_native).Length;
		}

		/// <summary>
		/// Whether the registration has the points its location type needs.
		/// </summary>
		public unsafe bool IsValidGeoLocation()
		{
			return NativeMethods.CGeologyRegistration_IsValidGeoLocation(m_native);
		}

		public unsafe GeologyMaterial GetGeologyMaterial()
		{
			return new GeologyMaterial(NativeMethods.CGeologyRegistration_GetPart<NativeStructure.CGeologyMaterial>(m_native, "GeologyMaterial"), false);
		}

		public unsafe bool HasGeologyMaterial()
		{
			return NativeMethods.CGeologyRegistration_HasPart(m_native, "GeologyMaterial");
		}

		public unsafe void ClearGeologyMaterial()
		{
			NativeMethods.CGeologyRegistration_ClearPart(m_native, "GeologyMaterial");
		}

		public unsafe QParameter GetQParameter()
		{
			return new QParameter(NativeMethods.CGeologyRegistration_GetPart<NativeStructure.CQParameter>(m_native, "QParameter"), false);
		}

		public unsafe bool HasQParameter()
		{
			return NativeMethods.CGeologyRegistration_HasPart(m_native, "QParameter");
		}

		public unsafe void ClearQParameter()
		{
			NativeMethods.CGeologyRegistration_ClearPart(m_native, "QParameter");
		}

		public unsafe StrikeDip GetStrikeDip()
		{
			return new StrikeDip(NativeMethods.CGeologyRegistration_GetPart<NativeStructure.CStrikeDip>(m_native, "StrikeDip"), false);
		}

		public unsafe bool HasStrikeDip()
		{
			return NativeMethods.CGeologyRegistration_HasPart(m_native, "StrikeDip");
		}

		public unsafe void ClearStrikeDip()
		{
			NativeMethods.CGeologyRegistration_ClearPart(m_native, "StrikeDip");
		}

		public unsafe RockBurst GetRockBurst()
		{
			return new RockBurst(NativeMethods.CGeologyRegistration_GetPart<NativeStructure.CRockBurst>(m_native, "RockBurst"), false);
		}

		public unsafe bool HasRockBurst()
		{
			return NativeMethods.CGeologyRegistration_HasPart(m_native, "RockBurst");
		}
	}
}
