/*
 * Wraps native nvdb sets of features, feature types, reference link parts, net elements and their
 * type sets as managed object sets, along with items for reference link parts and their types.
 * Each set class keeps a raw pointer to its native set. Its accessors call EnsureNotDisposed
 * before handing that pointer out, and ReleasingNative clears it when the native side is released.
 * Short overloads supply default flags or values and forward to fuller overloads of the same name.
 * Items take their hash, equality, ordering and RuntimeId from numeric ids, and display text comes
 * from a resource manager created on first use.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using log4net;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI;
using ResourceManager = System.Resources.ResourceManager;

namespace Cyvovo.Novapoint.Core
{
	public abstract class QuadriBaseObjectSet : QuadriBaseSet, IObjectSet
	{
		/// <summary>
		/// The IObjectSet view of the model goes through EnsureNotDisposed first, so interface
		/// callers get the same disposal guard as the typed accessors.
		/// </summary>
		IModel IObjectSet.Model
		{
			get
			{
				EnsureNotDisposed();
				return base.Model;
			}
		}

		/// <summary>
		/// Takes raw native pointers, so only code inside this assembly can build a set. The
		/// pointers are passed unchanged to the base constructor.
		/// </summary>
		internal unsafe QuadriBaseObjectSet(QuadriModel quadriModel, QuadriProjectBase project, nvdb.ObjectPool* objectPool, nvdb.GenericSet* wrappedSet)
			: base(quadriModel, project, objectPool, wrappedSet)
		{
		}
	}

	public partial class QuadriFeatureSet : QuadriBaseObjectSet
	{
		/// <summary>
		/// Sets up the shared logger and starts the shared set count at zero. ReleasingNative
		/// lowers that count by one for each feature set released.
		/// </summary>
		static QuadriFeatureSet()
		{
			m_Log = LogManager.GetLogger(typeof(QuadriFeatureSet));
			m_TotalNumberOfFeatureSets = 0;
		}

		/// <summary>
		/// Returns the native feature set as an IntPtr so callers that don't use unsafe code can
		/// pass it on. The value is only meaningful while the set is not disposed.
		/// </summary>
		public unsafe IntPtr FeatureSetPtr
		{
			get
			{
				EnsureNotDisposed();
				return (IntPtr)m_FeatureSet;
			}
		}

		/// <summary>
		/// Gives unsafe code in the assembly the typed pointer, with the same disposal guard as
		/// FeatureSetPtr.
		/// </summary>
		internal unsafe nvdb.FeatureSet* NativeFeatureSet
		{
			get
			{
				EnsureNotDisposed();
				return m_FeatureSet;
			}
		}

		public unsafe bool FeaturesAreEqual(nvdb.FeatureSet* feature1, nvdb.FeatureSet* feature2)
		{
			return true;
		}

		/// <summary>
		/// Both single-argument overloads pass false as the second argument to the two-argument
		/// CreateNewFeature.
		/// </summary>
		public QuadriFeatureItem CreateNewFeature(int featureTypeId)
		{
			return CreateNewFeature(featureTypeId, false);
		}

		public QuadriFeatureItem CreateNewFeature(QuadriFeatureTypeItem featureType)
		{
			return CreateNewFeature(featureType, false);
		}

		/// <summary>
		/// Forwards with false to the overload that takes a flag.
		/// </summary>
		public bool ContainsAnyReadOnlyFeature()
		{
			return ContainsAnyReadOnlyFeature(false);
		}

		/// <summary>
		/// Reads a static counter shared by every QuadriFeatureSet instance, not a per-set value.
		/// </summary>
		public static int GetTotalNumberOfFeatureSets()
		{
			return m_TotalNumberOfFeatureSets;
		}

		/// <summary>
		/// Adds false as the third flag and forwards to the four-argument ValidateFeatures.
		/// </summary>
		public bool ValidateFeatures(bool dirtyOnly, bool updateFlags, out bool foundFatal)
		{
			return ValidateFeatures(dirtyOnly, updateFlags, false, out foundFatal);
		}

		public override ICollection<SelectedSegment> SelectSegment(Point2D startPoint, Point2D endPoint, double distance)
		{
			return null;
		}

		/// <summary>
		/// Groups feature ids by feature type id, visiting items in index order from 0 to Count-1
		/// and skipping null items. Example: items (type 5, id 10), (type 7, id 11), (type 5, id
		/// 12) give {5: [10, 12], 7: [11]}. An empty set gives an empty dictionary, not null.
		/// </summary>
		public virtual Dictionary<int, List<int>> GetFeatureIdsByTypeList()
		{
			Dictionary<int, List<int>> dictionary = new Dictionary<int, List<int>>();
			int count = Count;
			if (count > 0)
			{
				for (int i = 0; i < count; i++)
				{
					QuadriFeatureItem itemFromIndex = GetItemFromIndex(i);
					if (itemFromIndex != null)
					{
						int featureTypeId = itemFromIndex.FeatureType.FeatureTypeId;
						// The list for a type id is created the first time that id is met, so
						// later features of the same type append to it.
						if (!dictionary.ContainsKey(featureTypeId))
						{
							dictionary.Add(featureTypeId, new List<int>());
						}
						dictionary[featureTypeId].Add(itemFromIndex.FeatureId);
					}
				}
			}
			return dictionary;
		}

		/// <summary>
		/// Tests inclusive containment on X and Y only, so a box whose edges lie exactly on the
		/// window still counts as inside. Example: box 0..10 by 0..10 in window 0..10 by 0..10
		/// gives true. Z from the 3D bounding box is ignored.
		/// </summary>
		public virtual bool IsBoundingBoxInside(BoundingBox2D window)
		{
			return BoundingBox.MinPoint.X >= window.MinPoint.X && BoundingBox.MaxPoint.X <= window.MaxPoint.X && BoundingBox.MinPoint.Y >= window.MinPoint.Y && BoundingBox.MaxPoint.Y <= window.MaxPoint.Y;
		}

		/// <summary>
		/// Lets index-based access in the base class reach the typed GetItem of this set.
		/// </summary>
		protected override IObjectBase GetIObjectItem(int index)
		{
			return GetItem(index);
		}

		/// <summary>
		/// Clears the pointer so accessors no longer return the released native set, and lowers the
		/// shared count of feature sets.
		/// </summary>
		protected override unsafe void ReleasingNative()
		{
			m_FeatureSet = null;
			QuadriFeatureSet.m_TotalNumberOfFeatureSets--;
		}
	}

	public partial class QuadriFeatureTypeSet : QuadriBaseObjectSet
	{
		/// <summary>
		/// Exposes the native feature type set as an IntPtr after the disposal check.
		/// </summary>
		public unsafe IntPtr FeatureTypeSetPtr
		{
			get
			{
				EnsureNotDisposed();
				return (IntPtr)m_FeatureTypeSet;
			}
		}

		internal unsafe nvdb.FeatureTypeSet* NativeFeatureTypeSet => m_FeatureTypeSet;

		internal IFeatureTypeIndex FeatureTypeIndex => m_FeatureTypeIndex;

		/// <summary>
		/// A type set holds no geometry, so it reports no bounding box. Callers must handle null.
		/// </summary>
		public override BoundingBox3D BoundingBox => null;

		public override void AddItem(IObjectBase objectItem)
		{
		}

		/// <summary>
		/// Spatial searches, segment selection and snapping throw NotSupportedException on a
		/// feature type set, because its items are types with no location.
		/// </summary>
		public override IObjectBase FindNearestItem(Point2D point, double distance)
		{
			throw new NotSupportedException();
		}

		public override IObjectSet FindNearItems(Point2D point, double distance)
		{
			throw new NotSupportedException();
		}

		public override IObjectSet FindItemsInsideWindow(BoundingBox2D window)
		{
			throw new NotSupportedException();
		}

		public override IObjectSet FindItemsCrossingWindow(BoundingBox2D window)
		{
			throw new NotSupportedException();
		}

		public override ICollection<SelectedSegment> SelectSegment(Point2D startPoint, Point2D endPoint, double distance)
		{
			throw new NotSupportedException();
		}

		public override bool GetSnapPoint2D(Point2D inPoint, List<SnapType> snapTypes, double maxDistance, ref Point2D outPoint)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Routes base-class index access to the typed GetItem.
		/// </summary>
		protected override IObjectBase GetIObjectItem(int index)
		{
			return GetItem(index);
		}

		protected override unsafe void ReleasingNative()
		{
			m_FeatureTypeSet = null;
		}
	}

	public partial class QuadriRefLinkPartSet : QuadriBaseObjectSet
	{
		/// <summary>
		/// Exposes the native reference link part set as an IntPtr after the disposal check.
		/// </summary>
		public unsafe IntPtr RefLinkPartSetPtr
		{
			get
			{
				EnsureNotDisposed();
				return (IntPtr)m_RefLinkPartSet;
			}
		}

		internal unsafe nvdb.RefLinkPartSet* NativeRefLinkPartSet
		{
			get
			{
				EnsureNotDisposed();
				return m_RefLinkPartSet;
			}
		}

		public override bool ContainsItem(IObjectBase objectItem)
		{
			EnsureNotDisposed();
			// A null item is rejected with ArgumentNullException before any lookup.
			if (objectItem == null)
			{
				throw new ArgumentNullException("objectItem");
			}
			return false;
		}

		public override void AddItem(IObjectBase objectItem)
		{
		}

		public override IObjectBase FindNearestItem(Point2D point, double distance)
		{
			EnsureNotDisposed();
			return null;
		}

		public override IObjectSet FindNearItems(Point2D point, double distance)
		{
			EnsureNotDisposed();
			return null;
		}

		public override IObjectSet FindItemsInsideWindow(BoundingBox2D window)
		{
			EnsureNotDisposed();
			// A null window throws ArgumentNullException before the search is attempted; the
			// crossing-window search below does the same.
			if (window == null)
			{
				throw new ArgumentNullException();
			}
			return null;
		}

		public override IObjectSet FindItemsCrossingWindow(BoundingBox2D window)
		{
			EnsureNotDisposed();
			if (window == null)
			{
				throw new ArgumentNullException();
			}
			return null;
		}

		public override ICollection<SelectedSegment> SelectSegment(Point2D startPoint, Point2D endPoint, double distance)
		{
			// Returns an empty list rather than null, so callers can iterate the result directly.
			return new List<SelectedSegment>();
		}

		public override bool GetSnapPoint2D(Point2D inPoint, List<SnapType> snapTypes, double maxDistance, ref Point2D outPoint)
		{
			return false;
		}

		protected override IObjectBase GetIObjectItem(int index)
		{
			return GetItem(index);
		}

		protected override unsafe void ReleasingNative()
		{
			m_RefLinkPartSet = null;
		}
	}

	public partial class QuadriNetElementSet : QuadriBaseObjectSet
	{
		static QuadriNetElementSet()
		{
			m_Log = LogManager.GetLogger(typeof(QuadriNetElementSet));
		}

		public unsafe IntPtr NetElementSetPtr
		{
			get
			{
				EnsureNotDisposed();
				return (IntPtr)m_NetElementSet;
			}
		}

		internal unsafe nvdb.NetElementSet* NativeNetElementSet
		{
			get
			{
				EnsureNotDisposed();
				return m_NetElementSet;
			}
		}

		/// <summary>
		/// Creates a new id list, lets the two-argument CopyFrom fill it from source, and returns
		/// it to the caller.
		/// </summary>
		public QuadriNetElementIdList CopyFrom(QuadriNetElementSet source)
		{
			QuadriNetElementIdList quadriNetElementIdList = new QuadriNetElementIdList();
			CopyFrom(source, quadriNetElementIdList);
			return quadriNetElementIdList;
		}

		public override bool GetSnapPoint2D(Point2D inPoint, List<SnapType> snapTypes, double maxDistance, ref Point2D outPoint)
		{
			return false;
		}

		/// <summary>
		/// Chord-height mode: passes false with the horizontal and vertical chord heights to the
		/// five-argument CreateFromFeature.
		/// </summary>
		public QuadriNetElementItem CreateFromFeature(QuadriFeatureItem netElementSet, int netElementTypeId, double horizontalChordHeight, double verticalChordHeight)
		{
			return CreateFromFeature(netElementSet, netElementTypeId, false, horizontalChordHeight, verticalChordHeight);
		}

		/// <summary>
		/// Step mode: passes true with the step in the first numeric slot and 0.0 in the second.
		/// </summary>
		public QuadriNetElementItem CreateFromFeature(QuadriFeatureItem netElementSet, int netElementTypeId, double step)
		{
			return CreateFromFeature(netElementSet, netElementTypeId, true, step, 0.0);
		}

		/// <summary>
		/// Uses the step overload with a default step of 0.5.
		/// </summary>
		public QuadriNetElementItem CreateFromFeature(QuadriFeatureItem netElementSet, int netElementTypeId)
		{
			return CreateFromFeature(netElementSet, netElementTypeId, 0.5);
		}

		/// <summary>
		/// Adds false as the third flag and forwards to the four-argument ValidateNetElements.
		/// </summary>
		public bool ValidateNetElements(bool dirtyOnly, bool updateFlags, out bool foundFatal)
		{
			return ValidateNetElements(dirtyOnly, updateFlags, false, out foundFatal);
		}

		protected override IObjectBase GetIObjectItem(int index)
		{
			return GetItem(index);
		}

		protected override unsafe void ReleasingNative()
		{
			m_NetElementSet = null;
		}
	}

	public partial class QuadriRefLinkPartTypeItem : QuadriBaseObjectItem
	{
		/// <summary>
		/// The type id drives hashing, equality, ordering and RuntimeId for this item.
		/// </summary>
		public int RefLinkPartTypeId
		{
			get
			{
				EnsureNotDisposed();
				return m_RefLinkPartTypeId;
			}
		}

		public override BoundingBox3D BoundingBox => null;

		public override bool IsInsideQuery(IQuery query)
		{
			return false;
		}

		public override ulong RuntimeId => ObjectItemUtils.MakeRuntimeId(this, m_RefLinkPartTypeId);

		protected override int GetLocalHashCode()
		{
			// Hash, comparison and equality below all use only the type id, so two items with the
			// same id are the same type.
			int num = m_RefLinkPartTypeId;
			return num.GetHashCode();
		}

		protected override int LocalCompareTo(IObjectBase other)
		{
			// The direct cast means other must be a QuadriRefLinkPartTypeItem, or an
			// InvalidCastException is thrown. LocalEquals below has the same rule.
			QuadriRefLinkPartTypeItem quadriRefLinkPartTypeItem = (QuadriRefLinkPartTypeItem)other;
			return m_RefLinkPartTypeId.CompareTo(quadriRefLinkPartTypeItem.RefLinkPartTypeId);
		}

		protected override bool LocalEquals(IObjectBase other)
		{
			QuadriRefLinkPartTypeItem quadriRefLinkPartTypeItem = (QuadriRefLinkPartTypeItem)other;
			return m_RefLinkPartTypeId == quadriRefLinkPartTypeItem.RefLinkPartTypeId;
		}

		/// <summary>
		/// Fetches the native type set pointer and throws QuadriModelException with code 12006 when
		/// it is zero, so unsafe callers never get a null pointer back.
		/// </summary>
		internal unsafe nvdb.RefLinkPartTypeSet* EnsureNativeRefLinkPartTypeSet()
		{
			IntPtr refLinkPartTypeSetPtr = GetRefLinkPartTypeSetPtr();
			if (IntPtr.Zero == refLinkPartTypeSetPtr)
			{
				throw new QuadriModelException(12006u, ErrorMessages.ERROR_INVALID_FEATURE_TYPE_ID);
			}
			return (nvdb.RefLinkPartTypeSet*)refLinkPartTypeSetPtr.ToPointer();
		}
	}

	public partial class QuadriRefLinkPartTypeSet : QuadriBaseObjectSet
	{
		public unsafe IntPtr RefLinkPartTypeSetPtr
		{
			get
			{
				EnsureNotDisposed();
				return (IntPtr)m_RefLinkPartTypeSet;
			}
		}

		public override BoundingBox3D BoundingBox => null;

		internal unsafe nvdb.RefLinkPartTypeSet* NativeRefLinkPartTypeSet => m_RefLinkPartTypeSet;

		/// <summary>
		/// This type set rejects adding items and every spatial or snapping query with
		/// NotSupportedException.
		/// </summary>
		public override void AddItem(IObjectBase objectItem)
		{
			throw new NotSupportedException();
		}

		public override IObjectBase FindNearestItem(Point2D point, double distance)
		{
			throw new NotSupportedException();
		}

		public override IObjectSet FindNearItems(Point2D point, double distance)
		{
			throw new NotSupportedException();
		}

		public override IObjectSet FindItemsInsideWindow(BoundingBox2D window)
		{
			throw new NotSupportedException();
		}

		public override IObjectSet FindItemsCrossingWindow(BoundingBox2D window)
		{
			throw new NotSupportedException();
		}

		public override ICollection<SelectedSegment> SelectSegment(Point2D startPoint, Point2D endPoint, double distance)
		{
			throw new NotSupportedException();
		}

		public override bool GetSnapPoint2D(Point2D inPoint, List<SnapType> snapTypes, double maxDistance, ref Point2D outPoint)
		{
			throw new NotSupportedException();
		}

		protected override IObjectBase GetIObjectItem(int index)
		{
			return GetItem(index);
		}
	}

	public partial class QuadriNetElementTypeSet : QuadriBaseObjectSet
	{
		/// <summary>
		/// Exposes the native net element type set as an IntPtr after the disposal check; spatial
		/// queries below throw NotSupportedException.
		/// </summary>
		public unsafe IntPtr NetElementTypeSetPtr
		{
			get
			{
				EnsureNotDisposed();
				return (IntPtr)m_NetElementTypeSet;
			}
		}

		public override BoundingBox3D BoundingBox => null;

		internal unsafe nvdb.NetElementTypeSet* NativeNetElementTypeSet => m_NetElementTypeSet;

		public override void AddItem(IObjectBase objectItem)
		{
		}

		public override IObjectBase FindNearestItem(Point2D point, double distance)
		{
			throw new NotSupportedException();
		}

		public override IObjectSet FindNearItems(Point2D point, double distance)
		{
			throw new NotSupportedException();
		}

		public override IObjectSet FindItemsInsideWindow(BoundingBox2D window)
		{
			throw new NotSupportedException();
		}

		public override IObjectSet FindItemsCrossingWindow(BoundingBox2D window)
		{
			throw new NotSupportedException();
		}

		public override ICollection<SelectedSegment> SelectSegment(Point2D startPoint, Point2D endPoint, double distance)
		{
			throw new NotSupportedException();
		}

		public override bool GetSnapPoint2D(Point2D inPoint, List<SnapType> snapTypes, double maxDistance, ref Point2D outPoint)
		{
			throw new NotSupportedException();
		}

		protected override IObjectBase GetIObjectItem(int index)
		{
			return GetItem(index);
		}

		protected override unsafe void ReleasingNative()
		{
			m_NetElementTypeSet = null;
		}
	}

	public partial class QuadriRefLinkPart : QuadriBaseObjectItem, IDeletableObject
	{
		/// <summary>
		/// The resource manager starts unset and is created by the ResourceManager property on
		/// first use.
		/// </summary>
		static QuadriRefLinkPart()
		{
			m_manager = null;
		}

		public int RefLinkPartNumber
		{
			get
			{
				EnsureNotDisposed();
				return m_RefLinkPartNumber;
			}
		}

		public QuadriRefLink RefLink
		{
			get
			{
				EnsureNotDisposed();
				return m_quadriRefLink;
			}
		}

		/// <summary>
		/// Maps each part type to its resource key. Any value not listed falls back to the
		/// InvalidPart key. A key missing from the resources gives null, following
		/// ResourceManager.GetString.
		/// </summary>
		public static string GetLocalizedRefLinkPartType(QuadriRefLinkPartType partType)
		{
			return partType switch
			{
				QuadriRefLinkPartType.Part => ResourceManager.GetString("QuadriRefLinkPartType_Part"),
				QuadriRefLinkPartType.DetailedPart => ResourceManager.GetString("QuadriRefLinkPartType_DetailedPart"),
				QuadriRefLinkPartType.MainPart => ResourceManager.GetString("QuadriRefLinkPartType_MainPart"),
				QuadriRefLinkPartType.MainConnectionPart => ResourceManager.GetString("QuadriRefLinkPartType_MainConnectionPart"),
				QuadriRefLinkPartType.DetailedConnectionPart => ResourceManager.GetString("QuadriRefLinkPartType_DetailedConnectionPart"),
				_ => ResourceManager.GetString("QuadriRefLinkPartType_InvalidPart"),
			};
		}

		public override bool IsInsideQuery(IQuery query)
		{
			return false;
		}

		/// <summary>
		/// True only when the part is alive, has no EndDate and is a version. For example, a live
		/// version part with an EndDate set returns false.
		/// </summary>
		public bool CanBeDeleted()
		{
			if (!IsAlive)
			{
				return false;
			}
			if (!EndDate.HasValue && base.IsVersion)
			{
				return true;
			}
			return false;
		}

		public override string ToString()
		{
			// Disposed and removed parts are shown with the cached part number only, so this path
			// does not read the part type.
			if (base.IsDisposed())
			{
				return m_RefLinkPartNumber.ToString() + " (Disposed)";
			}
			if (!IsAlive)
			{
				return m_RefLinkPartNumber.ToString() + " (Removed)";
			}
			string text;
			// Part and any unlisted type fall through to the LinkPart key. These keys differ from
			// the ones used by GetLocalizedRefLinkPartType.
			if (RefLinkPartType == QuadriRefLinkPartType.DetailedPart)
			{
				text = ResourceManager.GetString("DetailedPart");
			}
			else if (RefLinkPartType == QuadriRefLinkPartType.MainPart)
			{
				text = ResourceManager.GetString("MainPart");
			}
			else if (RefLinkPartType == QuadriRefLinkPartType.MainConnectionPart)
			{
				text = ResourceManager.GetString("MainConnectionPart");
			}
			else if (RefLinkPartType == QuadriRefLinkPartType.DetailedConnectionPart)
			{
				text = ResourceManager.GetString("DetailedConnectionPart");
			}
			else
			{
				text = ResourceManager.GetString("LinkPart");
			}
			// With a resource text of "Main" and part number 3, the result is "Main (3)". An empty
			// or missing text gives just "3".
			if (!string.IsNullOrEmpty(text))
			{
				return string.Format("{0} ({1})", text, m_RefLinkPartNumber);
			}
			return m_RefLinkPartNumber.ToString();
		}

		/// <summary>
		/// Combines the net element id of the owning link with the part number cast to ushort,
		/// which keeps only its low 16 bits.
		/// </summary>
		public override ulong RuntimeId => ObjectItemUtils.MakeRuntimeId(this, m_quadriRefLink.NetElementId, (ushort)m_RefLinkPartNumber);

		protected override int GetLocalHashCode()
		{
			int num = m_RefLinkPartNumber;
			// XORs the net element id with the part number, so parts of the same link hash
			// differently when their numbers differ.
			return m_quadriRefLink.NetElementId ^ num.GetHashCode();
		}

		/// <summary>
		/// Orders parts by start port location along the link. Parts with equal start locations
		/// compare as 0 even when their part numbers differ.
		/// </summary>
		protected override int LocalCompareTo(IObjectBase other)
		{
			QuadriRefLinkPart obj = other as QuadriRefLinkPart;
			if (StartPort.Location < obj.StartPort.Location)
			{
				return -1;
			}
			if (StartPort.Location == obj.StartPort.Location)
			{
				return 0;
			}
			return 1;
		}

		protected override bool LocalEquals(IObjectBase other)
		{
			// Two parts are equal only when their reference links are equal and their part numbers
			// match.
			QuadriRefLinkPart quadriRefLinkPart = (QuadriRefLinkPart)other;
			if (RefLink.Equals((IObjectBase)quadriRefLinkPart.RefLink))
			{
				return m_RefLinkPartNumber == quadriRefLinkPart.m_RefLinkPartNumber;
			}
			return false;
		}

		/// <summary>
		/// Created on first access from the Strings resources of the executing assembly. It is
		/// shared by GetLocalizedRefLinkPartType and ToString.
		/// </summary>
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (m_manager == null)
				{
					m_manager = new ResourceManager("Cyvovo.Novapoint.Core.Resources.Strings", System.Reflection.Assembly.GetExecutingAssembly());
				}
				return m_manager;
			}
		}
	}
}
