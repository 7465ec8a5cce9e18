/*
 * Tool options holding an external system tag, which raises a change notification only when its
 * value actually differs and is cleared on Reset inside the same update bracket as the base reset.
 */
using System.Xml.Serialization;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
	public class GeneralDesignToolOptions : AttachedProjectAndConversionFileToolOptions
	{
		private string m_ExternalSystemTag;

		public string ExternalSystemTag
		{
			get
			{
				return m_ExternalSystemTag;
			}
			set
			{
				if (value == m_ExternalSystemTag) return;
				m_ExternalSystemTag = value;
				NotifyChange();
			}
		}

		public override void Reset()
		{
            BeginUpdate();
			base.Reset();
			ExternalSystemTag = null;
			EndUpdate();
		}
	}
}
