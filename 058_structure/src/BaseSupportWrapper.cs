/*
 * Exposes a native plan drawing element through managed get and set methods. Each accessor calls
 * the abstract GetBasePlanDrawingElement again and forwards to the native object, so a subclass
 * chooses the element and may override any accessor. The process code, construction location and
 * timestamp accessors return fixed values here, and their setters do nothing. The inverse sector
 * boundaries combine the left and right getters with the native inverse calculation.
 */
using System;
using CDom;
using CyvoVo.Novapoint.DomainSupport.Core;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	public abstract class BaseSupportWrapper
	{
		/// <summary>
		/// Marks a double that has no value. The field is static, so every wrapper shares it.
		/// </summary>
		public static double UndefinedDoubleValue = double.MaxValue;

		public static int UndefinedIntValue = int.MaxValue;

		/// <summary>
		/// Subclasses return the native element that every accessor reads and writes. It is fetched
		/// on each call, and the wrapper keeps no copy of the pointer.
		/// </summary>
		protected abstract unsafe CBasePlanDrawingElement* GetBasePlanDrawingElement();

		/// <summary>
		/// The native element, for the checks run against the other elements of its line.
		/// </summary>
		internal unsafe CBasePlanDrawingElement* NativeElement
		{
			get { return GetBasePlanDrawingElement(); }
		}


		public virtual unsafe long GetObjectId()
		{
			// Reaches the id through the element's DOM object, so both native pointers must be
			// valid.
			return GetBasePlanDrawingElement()->GetDomObjPtr()->GetObjectId();
		}

		public virtual string GetProcessCode()
		{
			// The base returns a fixed text and SetProcessCode ignores its input. Subclasses that
			// keep a process code override both.
			return "Not implemented!";
		}

		public virtual void SetProcessCode(string processCode)
		{
		}

		public virtual ConstructionLocation GetConstructionLocation()
		{
			return ConstructionLocation.Unknown;
		}

		public virtual void SetConstructionLocation(ConstructionLocation constructionLocation)
		{
		}

		public virtual unsafe TextPosition GetTextPosition()
		{
			// Casts the native enum to the managed one by numeric value, and SetTextPosition casts
			// back the same way, so the two enums must keep matching values.
			return (TextPosition)
				   GetBasePlanDrawingElement()->GetTextPos();
		}

		public virtual unsafe void SetTextPosition(TextPosition textPosition)
		{
			GetBasePlanDrawingElement()->SetTextPos((TextPosition_e) textPosition);
		}

		public virtual DateTime GetTimestamp()
		{
			// Returns default(DateTime), which is DateTime.MinValue, and SetTimestamp discards its
			// input. The native date and time are reached through GetDateTime and SetDateTime
			// instead.
			return default(DateTime);
		}

		public virtual void SetTimestamp(DateTime dt)
		{
		}

		/// <summary>
		/// The element belongs to its reference line, which frees it; the wrapper only lets go.
		/// </summary>
		public virtual void WDispose()
		{
		}

		public virtual unsafe double GetFromChainage()
		{
			// Chainages pass straight to the native element, with no conversion or range check in
			// this wrapper.
			return GetBasePlanDrawingElement()->GetFromChainage();
		}

		public virtual unsafe void SetFromChainage(double chainage)
		{
			GetBasePlanDrawingElement()->SetFromChainage(chainage);
		}

		public virtual unsafe double GetToChainage()
		{
			return GetBasePlanDrawingElement()->GetToChainage();
		}

		public virtual unsafe void SetToChainage(double chainage)
		{
			GetBasePlanDrawingElement()->SetToChainage(chainage);
		}

		public virtual unsafe int GetLeftSectorBoundary()
		{
			return GetBasePlanDrawingElement()->GetLeftSectorBoundary();
		}

		public virtual unsafe void SetLeftSectorBoundary(int code)
		{
			GetBasePlanDrawingElement()->SetLeftSectorBoundary(code);
		}

		public virtual unsafe int GetRightSectorBoundary()
		{
			return GetBasePlanDrawingElement()->GetRightSectorBoundary();
		}

		public virtual unsafe void SetRightSectorBoundary(int code)
		{
			GetBasePlanDrawingElement()->SetRightSectorBoundary(code);
		}

		/// <summary>
		/// A sector boundary code as seen from the other end of the tunnel.
		/// </summary>
		public int CalculateInverseSectorBoundary(int code)
		{
			return CBasePlanDrawingElement.CalculateInverseSectorBoundary(code);
		}

		/// <summary>
		/// Seen from the other end, left and right change places.
		/// </summary>
		public int GetInverseLeftSectorBoundary()
		{
			return CalculateInverseSectorBoundary(GetRightSectorBoundary());
		}

		/// <summary>
		/// The new right side is the old left side, inverted.
		/// </summary>
		public int GetInverseRightSectorBoundary()
		{
			return CalculateInverseSectorBoundary(GetLeftSectorBoundary());
		}

		/// <summary>
		/// Whether the element is selected on the plan drawing.
		/// </summary>
		public virtual unsafe bool IsSelected()
		{
			return GetBasePlanDrawingElement()->IsSelected();
		}

		public virtual unsafe bool HasDateTime()
		{
			return GetBasePlanDrawingElement()->HasDateTime();
		}

		public virtual unsafe DateTime GetDateTime()
		{
			return GetBasePlanDrawingElement()->GetDateTime();
		}

		public virtual unsafe void SetDateTime(DateTime dateTime)
		{
			GetBasePlanDrawingElement()->SetDateTime(dateTime);
		}

		public virtual unsafe void ClearDateTime()
		{
			GetBasePlanDrawingElement()->ClearDateTime();
		}

		public virtual unsafe string GetSurveyor()
		{
			return GetBasePlanDrawingElement()->GetSurveyor();
		}

		public virtual unsafe void SetSurveyor(string surveyor)
		{
			GetBasePlanDrawingElement()->SetSurveyor(surveyor);
		}

		public virtual unsafe string GetComment()
		{
			return GetBasePlanDrawingElement()->GetComment();
		}

		public virtual unsafe void SetComment(string comment)
		{
			GetBasePlanDrawingElement()->SetComment(comment);
		}

		public virtual unsafe string GetDCMFeatureID()
		{
			// Like the other string accessors, this reads the native element on every call and
			// stores nothing in the wrapper.
			return GetBasePlanDrawingElement()->GetDCMFeatureID();
		}

		public virtual unsafe void SetDCMFeatureID(string id)
		{
			GetBasePlanDrawingElement()->SetDCMFeatureID(id);
		}
	}
}
