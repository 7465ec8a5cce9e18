/*
 * Compares one coordinate of an import/existing point pair and reports its change status. Import
 * and existing values match when they lie within 0.001. The three static factories build X, Y and
 * Z items, in that order, for a full pair, an import-only point or an existing-only point.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.DoubletChecker
{
	public class DoubletSpatialPointItem
	{
		public DoubletSpatialPointItem(string name, double? importValue, double? existingValue)
		{
			Name = name;
			ImportValue = importValue;
			ExistingValue = existingValue;
		}

		#region Properties

		public string Name { get; set; }
		/// <summary>
		/// Null means the import side has no point at this index.
		/// </summary>
		public double? ImportValue { get; set; }
		public double? ExistingValue { get; set; }

		#endregion

		#region Methods

		public string ImportValueToString()
		{
			return ImportValue == null ? string.Empty : ((double)ImportValue).ToString("N3");
		}

		public string ExistingValueToString()
		{
			return ExistingValue == null ? string.Empty : ((double)ExistingValue).ToString("N3");
		}

		public ChangeStatusEnum ChangeStatus
		{
			get
			{
				// Absolute tolerance of 0.001 on the raw difference. For example, 10.0 against
				// 10.0008 counts as equal, and 10.0 against 10.002 counts as different.
				if (ImportValue != null && ExistingValue != null && Math.Abs(((double) ImportValue - (double)ExistingValue)) <= 0.001)
				{
					return ChangeStatusEnum.ExistingEqual;
				}

				// Reached only when both values are present and differ by more than the tolerance.
				if (ImportValue != null && ExistingValue != null)
				{
					return ChangeStatusEnum.ExistingDifferent;
				}

				if (ExistingValue != null)
				{
					return ChangeStatusEnum.ExistingEqual;
				}

				// Reached when ExistingValue is null, which is the case for items built by
				// GetSpatialImportPointItems.
				return ChangeStatusEnum.New;
			}
		}

		/// <summary>
		/// Both points are required. DoubletSpatialPoint calls this only when both are present and
		/// uses the one-sided factories otherwise.
		/// </summary>
		public static List<DoubletSpatialPointItem> GetSpatialPointItems(Point3D importPoint3D, Point3D existingPoint3D)
		{
			var pointItems = new List<DoubletSpatialPointItem>
			{
				new DoubletSpatialPointItem("X", importPoint3D.X, existingPoint3D.X),
				new DoubletSpatialPointItem("Y", importPoint3D.Y, existingPoint3D.Y),
				new DoubletSpatialPointItem("Z", importPoint3D.Z, existingPoint3D.Z)
			};

			return pointItems;
		}

		public static List<DoubletSpatialPointItem> GetSpatialImportPointItems(Point3D importPoint3D)
		{
			var pointItems = new List<DoubletSpatialPointItem>
			{
				new DoubletSpatialPointItem("X", importPoint3D.X, null),
				new DoubletSpatialPointItem("Y", importPoint3D.Y, null),
				new DoubletSpatialPointItem("Z", importPoint3D.Z, null)
			};

			return pointItems;
		}

		public static List<DoubletSpatialPointItem> GetSpatialExistingPointItems(Point3D existingPoint3D)
		{
			var pointItems = new List<DoubletSpatialPointItem>
			{
				new DoubletSpatialPointItem("X", null, existingPoint3D.X),
				new DoubletSpatialPointItem("Y", null, existingPoint3D.Y),
				new DoubletSpatialPointItem("Z", null, existingPoint3D.Z)
			};

			return pointItems;
		}

		#endregion
	}
}
