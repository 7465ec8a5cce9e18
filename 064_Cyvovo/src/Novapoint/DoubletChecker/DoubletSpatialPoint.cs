/*
 * Holds one import/existing coordinate pair at a single index and breaks it into X, Y and Z items
 * for comparison. The point's status is rolled up from those items, and the value methods give
 * formatted text for display.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.DoubletChecker
{
	public class DoubletSpatialPoint
	{
		#region Properties

		public string Name { get; set; }
		public Point3D? ImportPoint3D { get; set; }
		public Point3D? ExistingPoint3D { get; set; }
		public List<DoubletSpatialPointItem> DoubletSpatialPointItems { get; set; }

		#endregion

		#region Constructors

		public DoubletSpatialPoint(string name, Point3D? importPoint3D, Point3D? existingPoint3D)
		{
			Name = name;
			ImportPoint3D = importPoint3D;
			ExistingPoint3D = existingPoint3D;
			// Items are created once here, so changing ImportPoint3D or ExistingPoint3D afterwards
			// does not rebuild them.
			PopulatePointItems();
		}

		#endregion

		#region Methods

		private void PopulatePointItems()
		{
			if (ImportPoint3D != null && ExistingPoint3D != null)
			{
				// With both points present, each item holds a pair of values. With one point, the
				// other side of every item is null, and with no points the list is empty.
				DoubletSpatialPointItems = DoubletSpatialPointItem.GetSpatialPointItems(ImportPoint3D.Value, ExistingPoint3D.Value);
			}
			else if (ImportPoint3D != null)
			{
				DoubletSpatialPointItems = DoubletSpatialPointItem.GetSpatialImportPointItems(ImportPoint3D.Value);
			}
			else if (ExistingPoint3D != null)
			{
				DoubletSpatialPointItems = DoubletSpatialPointItem.GetSpatialExistingPointItems(ExistingPoint3D.Value);
			}
			else
			{
				DoubletSpatialPointItems = new List<DoubletSpatialPointItem>();
			}
		}

		/// <summary>
		/// Looks only at items that are not ExistingEqual. If none remain the point is equal, if
		/// all are New it is New, if all are Deleted it is Deleted, and any other mix is
		/// ExistingDifferent. An import-only point therefore has three New items and reports New.
		/// </summary>
		public ChangeStatusEnum ChangeStatus
		{
			get
			{
				var doubletSpatialPointItems = from d in DoubletSpatialPointItems
											   where d.ChangeStatus != ChangeStatusEnum.ExistingEqual
											   select d;
				// Materialises the query once so the Any and two All checks below do not each
				// re-run the filter.
				IList<DoubletSpatialPointItem> doubletSpatialPointItemCollection = doubletSpatialPointItems as IList<DoubletSpatialPointItem> ?? doubletSpatialPointItems.ToList();

				if (!doubletSpatialPointItemCollection.Any())
				{
					return ChangeStatusEnum.ExistingEqual;
				}

				if (doubletSpatialPointItemCollection.All(d => d.ChangeStatus == ChangeStatusEnum.New))
				{
					return ChangeStatusEnum.New;
				}

				if (doubletSpatialPointItemCollection.All(d => d.ChangeStatus == ChangeStatusEnum.Deleted))
				{
					return ChangeStatusEnum.Deleted;
				}

				return ChangeStatusEnum.ExistingDifferent;
			}
		}

		public string ImportPoint3DValue()
		{
			return ImportPoint3D == null ? string.Empty : Point3DValue(ImportPoint3D.Value);
		}

		public string ExistingPoint3DValue()
		{
			return ExistingPoint3D == null ? string.Empty : Point3DValue(ExistingPoint3D.Value);
		}

		/// <summary>
		/// Formats each coordinate with three decimals and separates them with the current
		/// culture's list separator. In en-US, for example, (1234.5, 2, 3) becomes "(1,234.500,
		/// 2.000, 3.000)".
		/// </summary>
		private static string Point3DValue(Point3D point3D)
		{
			string culture = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
			return $"({point3D.X.ToString("N3")}{culture} {point3D.Y.ToString("N3")}{culture} {point3D.Z.ToString("N3")})";
		}

		#endregion
	}
}
