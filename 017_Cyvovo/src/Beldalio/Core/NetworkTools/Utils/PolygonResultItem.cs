using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.NetworkTools.Utils
{
	/// <summary>
	/// The item returned as result from IPolygonTopologyTool.CacluateResult method.
	/// </summary>
	public class PolygonResultItem
	{
		private PolygonWrapper m_polygonWrapper;

		/// <summary>
		/// The status of a feature
		/// </summary>
		public enum Status
		{
			/// <summary> Not changed </summary>
			Unchanged,
			/// <summary> New feature </summary>
			New,
			/// <summary> Existing topology feature that has been changed </summary>
			Modified,
			/// <summary> Deleted feature (existig feature that has been removed)</summary>
			Deleted
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="PolygonResultItem" /> class.
		/// </summary>
		/// <param name="resultFeature">The result featurer.</param>
		public PolygonResultItem(QuadriFeatureItem resultFeature) : this(resultFeature, Status.Unchanged)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PolygonResultItem" /> class.
		/// </summary>
		/// <param name="resultFeature">The result featurer.</param>
		/// <param name="featureStatus">The status of the feature.</param>
		public PolygonResultItem(QuadriFeatureItem resultFeature, Status featureStatus)
		{
			// The result feature is the key in PolygonResultSet, so it must never be null.
			ResultFeature = resultFeature ?? throw new System.ArgumentNullException("resultFeature");
			FeatureStatus = featureStatus;
		}

		/// <summary>
		/// Gets the result feature.
		/// </summary>
		/// <value>
		/// The result feature.
		/// </value>
		public QuadriFeatureItem ResultFeature
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets or sets the copy of the original featurer. If the featurer is new, then this will be null.
		/// </summary>
		/// <value>
		/// The copy of the original featurer.
		/// </value>
		public QuadriFeatureItem OriginalFeatureCopy
		{
			get;
			// Stays null for new features, which have no original to copy.
			set;
		}
		/// <summary>
		/// Gets or sets the status of the feature.
		/// </summary>
		/// <value>
		/// The status of the feature.
		/// </value>
		public Status FeatureStatus
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the polygon object.
		/// </summary>
		/// <value>
		/// The polygon object.
		/// </value>
		public PolygonWrapper PolygonObject
		{
			get
			{
				return m_polygonWrapper;
			}
			set
			{
				// Replacing the wrapper disposes the previous one, so the previous instance must
				// not be used after assignment. Assigning the same instance disposes it.
				if (m_polygonWrapper != null)
				{
					m_polygonWrapper.Dispose();
				}
				m_polygonWrapper = value;
			}
		}

		/// <summary>
		/// Sets this feature as new.
		/// </summary>
		public void SetNew()
		{
			// Only an unchanged item becomes New. An item already Modified or Deleted keeps its
			// status.
			if (FeatureStatus == Status.Unchanged)
			{
				FeatureStatus = Status.New;
			}
		}

		/// <summary>
		/// Sets this feature as modified.
		/// </summary>
		public void SetModified()
		{
			// Only an unchanged item becomes Modified, so a New item stays New after later edits.
			if (FeatureStatus == Status.Unchanged)
			{
				FeatureStatus = Status.Modified;
			}
		}
	}
}
