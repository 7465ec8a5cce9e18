using System;
using CDom;
using CyvoVo.Novapoint.DomainSupport.Core;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	public abstract class BaseSupportWrapper
	{
		/// <summary>
		/// Sentinel for an unset double; compare against this field rather than zero.
		/// </summary>
		public static double UndefinedDoubleValue = double.MaxValue;

		public static int UndefinedIntValue = int.MaxValue;

		/// <summary>
		/// Every native-backed member dereferences this pointer without a null check, so subclasses
		/// must return a live element.
		/// </summary>
		protected abstract unsafe CBasePlanDrawingElement* GetBasePlanDrawingElement();


		public virtual unsafe long GetObjectId()
		{
			return GetBasePlanDrawingElement()->GetDomObjPtr()->GetObjectId();
		}

		/// <summary>
		/// Subclasses without a process code return this placeholder text, never null.
		/// </summary>
		public virtual string GetProcessCode()
		{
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
			// The cast relies on TextPosition and TextPosition_e sharing numeric values.
			return (TextPosition)
				   GetBasePlanDrawingElement()->GetTextPos();
		}

		public virtual unsafe void SetTextPosition(TextPosition textPosition)
		{
			GetBasePlanDrawingElement()->SetTextPos((TextPosition_e) textPosition);
		}

		public virtual DateTime GetTimestamp()
		{
			// Default DateTime stands for no timestamp.
			return default(DateTime);
		}

		public virtual void SetTimestamp(DateTime dt)
		{
		}
	}
}
