/*
 * Presents one feature as a row in the object size list, with its name, type, size and server
 * state read from the feature on demand.
 */
namespace Cyvovo.Novapoint.Core.Server.UI
{
	internal class FeatureSizeItem : IObjectSizeItem
	{
		readonly QuadriFeatureItem m_Feature;
		MemorySize m_Size;
		QuadriItemServerState? m_Status;

		public FeatureSizeItem(QuadriFeatureItem feature, bool deleted)
		{
			m_Feature = feature;
			Id = new SpecialInteger(feature.FeatureId);

			// Deleted items get a fixed deleted status, so Status never reads the feature's own
			// state.
			if (deleted)
				m_Status = QuadriItemServerState.FEATURE_DELETED;
		}

		public string CategoryName => Resource1.FeaturesCategory;

		public SpecialInteger Id { get; }

		public string Name
		{
			get
			{
				string name = m_Feature.Name;
				if (!string.IsNullOrEmpty(name))
					return name;

				return m_Feature.FeatureTypeName;
			}
		}

		public MemorySize Size
		{
			get
			{
				// Zero means not yet set, so the size is then read from the feature stream.
				if (m_Size.Value == 0)
					m_Size.Value = m_Feature.GetStreamSize(false);
				return m_Size;
			}
		}

		public void SetSize(ulong size)
		{
			m_Size.Value = size;
		}

		public string TypeName => m_Feature.FeatureTypeName;

		public string Status
		{
			get
			{
				if (!m_Status.HasValue)
					m_Status = m_Feature.FeatureState;
				return m_Status.ToString();
			}
		}
	}
}
