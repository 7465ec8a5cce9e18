/*
 * Presents one net element as a row in the object size list; its size is only what SetSize stored
 * and is zero until then.
 */
namespace Cyvovo.Novapoint.Core.Server.UI
{
	internal class NetElementSizeItem : IObjectSizeItem
	{
		readonly QuadriNetElementItem m_NetElement;
		MemorySize m_Size;
		QuadriItemServerState? m_Status;

		public NetElementSizeItem(QuadriNetElementItem netElement, bool deleted)
		{
			m_NetElement = netElement;
			Id = new SpecialInteger(netElement.NetElementId);

			if (deleted)
				m_Status = QuadriItemServerState.FEATURE_DELETED;
		}

		public string CategoryName => Resource1.NetworkCategory;

		public SpecialInteger Id { get; }

		public string Name
		{
			get
			{
				// The name is a fixed label: reference links get one text, and every other element
				// type gets the node text.
				if (m_NetElement.NetElementType == QuadriNetElementItemType.REF_LINK)
					return Resource1.RefLinkName;

				return Resource1.NodeName;
			}
		}

		public MemorySize Size => m_Size;

		public void SetSize(ulong size)
		{
			m_Size.Value = size;
		}

		public string TypeName => m_NetElement.NetElementTypeItem.Name;

		public string Status
		{
			get
			{
				// The state is read once and cached, unless the constructor already set it to
				// deleted.
				if (!m_Status.HasValue)
					m_Status = m_NetElement.NetElementState;
				return m_Status.ToString();
			}
		}
	}
}
