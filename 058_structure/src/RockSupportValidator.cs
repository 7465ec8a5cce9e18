using System;
using System.Collections.Generic;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	/// <summary>
	/// Checks rock support elements before they are saved on a reference line: chainages set, in
	/// order and on the line, sector boundaries in order (left to right), areas not zero and start
	/// times not after end times. Each fault is reported against the grid property holding it.
	/// </summary>
	public static class RockSupportValidator
	{
		public static List<RockSupportValidationError> ValidateShotCretes(RefLine refLine, List<BaseShotCrete> elements)
		{
			List<RockSupportValidationError> errors = new List<RockSupportValidationError>();
			foreach (BaseShotCrete element in elements)
			{
				ValidateInterval(refLine, element, errors);
				ValidateSectors(element, errors);
			}
			return errors;
		}

		public static List<RockSupportValidationError> ValidateSprayedRibs(RefLine refLine, List<BaseSprayedRibs> elements)
		{
			List<RockSupportValidationError> errors = new List<RockSupportValidationError>();
			foreach (BaseSprayedRibs element in elements)
				ValidateInterval(refLine, element, errors);
			return errors;
		}

		public static List<RockSupportValidationError> ValidateSteelStraps(RefLine refLine, List<BaseSteelStrap> elements)
		{
			List<RockSupportValidationError> errors = new List<RockSupportValidationError>();
			foreach (BaseSteelStrap element in elements)
			{
				ValidateInterval(refLine, element, errors);
				ValidateSectors(element, errors);
			}
			return errors;
		}

		public static List<RockSupportValidationError> ValidateWireMeshes(RefLine refLine, List<BaseWireMesh> elements)
		{
			List<RockSupportValidationError> errors = new List<RockSupportValidationError>();
			foreach (BaseWireMesh element in elements)
			{
				ValidateInterval(refLine, element, errors);
				ValidateSectors(element, errors);
				if (element.GetArea() == 0)
					errors.Add(new RockSupportValidationError(element.GetObjectId(), ErrorCodeType.ErrorAreaIsZero, "Area", ""));
			}
			return errors;
		}

		public static List<RockSupportValidationError> ValidateCastedConcreteLinings(RefLine refLine, List<BaseCastedConcreteLining> elements)
		{
			List<RockSupportValidationError> errors = new List<RockSupportValidationError>();
			foreach (BaseCastedConcreteLining element in elements)
			{
				ValidateInterval(refLine, element, errors);
				ValidateSectors(element, errors);
				if (element.HasDateTime() && element.HasEndDateTime() && element.GetDateTime() > element.GetEndDateTime())
					errors.Add(new RockSupportValidationError(element.GetObjectId(), ErrorCodeType.ErrorStartDateTimeIsGreaterThanEndDateTime, "EndDate", ""));
			}
			return errors;
		}

		public static List<RockSupportValidationError> ValidateRockSupportBoltGroups(RefLine refLine, List<RockSupportBoltGroup> elements)
		{
			List<RockSupportValidationError> errors = new List<RockSupportValidationError>();
			foreach (RockSupportBoltGroup element in elements)
			{
				ValidateInterval(refLine, element, errors);
				ValidateSectors(element, errors);
			}
			return errors;
		}

		/// <summary>
		/// An injection stands at one chainage; its faults are reported as from chainage faults.
		/// </summary>
		public static List<RockSupportValidationError> ValidateInjections(RefLine refLine, List<BaseInjection> elements)
		{
			List<RockSupportValidationError> errors = new List<RockSupportValidationError>();
			foreach (BaseInjection element in elements)
			{
				ValidateChainage(refLine, element, element.GetChainage(), "FromChainage", errors);
				if (element.HasDateTime() && element.HasEndDateTime() && element.GetDateTime() > element.GetEndDateTime())
					errors.Add(new RockSupportValidationError(element.GetObjectId(), ErrorCodeType.ErrorStartDateTimeIsGreaterThanEndDateTime, "EndDate", ""));
			}
			return errors;
		}

		private static void ValidateInterval(RefLine refLine, BaseSupportWrapper element, List<RockSupportValidationError> errors)
		{
			double from = element.GetFromChainage(), to = element.GetToChainage();
			bool fromValid = ValidateChainage(refLine, element, from, "FromChainage", errors);
			bool toValid = ValidateChainage(refLine, element, to, "ToChainage", errors);
			if (fromValid && toValid && from > to)
				errors.Add(new RockSupportValidationError(element.GetObjectId(), ErrorCodeType.ErrorFromChainageIsGreaterThanToChainage, "FromChainage", ""));
		}

		/// <summary>
		/// A chainage must be set and, on a line whose range is known, lie within it. Returns
		/// whether it is set.
		/// </summary>
		private static bool ValidateChainage(RefLine refLine, BaseSupportWrapper element, double chainage, string propertyName, List<RockSupportValidationError> errors)
		{
			if (chainage == BaseSupportWrapper.UndefinedDoubleValue)
			{
				errors.Add(new RockSupportValidationError(element.GetObjectId(), ErrorCodeType.ErrorUndefinedValue, propertyName, ""));
				return false;
			}
			double lineFrom = refLine.GetFromChainage(), lineTo = refLine.GetToChainage();
			if (lineTo > lineFrom && (chainage < lineFrom || chainage > lineTo))
				errors.Add(new RockSupportValidationError(element.GetObjectId(), ErrorCodeType.ChainageOutOfRangeError, propertyName,
					" (" + lineFrom + " - " + lineTo + ")"));
			return true;
		}

		/// <summary>
		/// Sector boundaries are numbered from the left wall foot to the right wall foot, so a left
		/// boundary past the right one is reversed. Unset boundaries are not compared.
		/// </summary>
		private static void ValidateSectors(BaseSupportWrapper element, List<RockSupportValidationError> errors)
		{
			int left = element.GetLeftSectorBoundary(), right = element.GetRightSectorBoundary();
			if (left == 0 || right == 0 || left == BaseSupportWrapper.UndefinedIntValue || right == BaseSupportWrapper.UndefinedIntValue)
				return;
			if (left > right)
				errors.Add(new RockSupportValidationError(element.GetObjectId(), ErrorCodeType.ErrorSectorBoundaryReversed, "LeftSectorBoundary", ""));
		}

		/// <summary>
		/// A process code stands for one kind of work: elements on a line under the same code carry
		/// the same process data. False when another element of the line uses the element's process
		/// code with other data.
		/// </summary>
		public static unsafe bool IsValidProcessCode(RefLine refLine, BaseSupportWrapper element)
		{
			return refLine == null || NativeMethods.CBaseRefLine_IsProcessCodeConsistent(refLine.GetNative(), element.NativeElement, "ProcessCode", null);
		}

		/// <summary>
		/// As IsValidProcessCode, for the bolts' process code of sprayed ribs and steel straps (their
		/// process data being the bolts' technical specification).
		/// </summary>
		public static unsafe bool IsValidProcessCodeBolts(RefLine refLine, BaseSupportWrapper element)
		{
			return refLine == null || NativeMethods.CBaseRefLine_IsProcessCodeConsistent(refLine.GetNative(), element.NativeElement, "ProcessCodeBolts", "TechnicalSpecification");
		}

		/// <summary>
		/// The chainage ranges rock support is registered in: where the line has perimeters, those
		/// that overlap or touch joined into one range (in chainage order); the gaps between the
		/// ranges go to gaps.
		/// </summary>
		public static unsafe void GetValidChainageRanges(List<CDoublePair> ranges, List<CDoublePair> gaps, RefLine refLine)
		{
			List<CDoublePair> perimeters = new List<CDoublePair>();
			foreach (IntPtr perimeter in NativeMethods.CBaseRefLine_GetElements(refLine.GetNative(), "CBasePerimeter"))
				perimeters.Add(new CDoublePair(NativeRecord.Get<double>((void*)perimeter, "FromChainage"), NativeRecord.Get<double>((void*)perimeter, "ToChainage")));
			perimeters.Sort((a, b) => a.First.CompareTo(b.First));
			foreach (CDoublePair perimeter in perimeters)
			{
				CDoublePair last = ranges.Count == 0 ? null : ranges[ranges.Count - 1];
				if (last != null && perimeter.First <= last.Second)
				{
					last.Second = Math.Max(last.Second, perimeter.Second);
					continue;
				}
				if (last != null)
					gaps.Add(new CDoublePair(last.Second, perimeter.First));
				ranges.Add(new CDoublePair(perimeter.First, perimeter.Second));
			}
		}

		/// <summary>
		/// Whether the chainages set of an interval lie on the line (when its range is known). error
		/// is 0 when they do, -1 (and the line's range added to the message) when one is outside it.
		/// </summary>
		public static bool IsValidChainageInterval(RefLine refLine, double fromChainage, double toChainage, System.Text.StringBuilder message, ref int error)
		{
			error = 0;
			if (refLine == null)
				return true;
			double lineFrom = refLine.GetFromChainage(), lineTo = refLine.GetToChainage();
			foreach (double chainage in new[] { fromChainage, toChainage })
				if (chainage != BaseSupportWrapper.UndefinedDoubleValue && lineTo > lineFrom && (chainage < lineFrom || chainage > lineTo))
					error = -1;
			if (error != 0)
				message.Append(" (" + lineFrom + " - " + lineTo + ")");
			return error == 0;
		}
	}
}
