/*
 * Adds a CachedWriter choice to the base editor: override existing values, or renumber from them.
 * LoadTool selects override only when the writer is a CachedWriter whose flag is set, and defaults
 * to renumbering otherwise. SaveToTool stores the result in the existing CachedWriter or in a new
 * one.
 */
using Cyvovo.Novapoint.Core;
namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering
{
	public partial class StrekningNumberingSekvensControl : StrekningNumberingBaseControl
	{
		public StrekningNumberingSekvensControl()
		{
			InitializeComponent();
		}

		#region StrekningNumberingBaseControl

		public override void LoadTool(NumberingTool tool, QuadriModel model)
		{
			base.LoadTool(tool, model);
			var writer = tool.Visitor.Writer as CachedWriter;
			if (writer != null)
			{
				m_radOverrideExisting.Checked = writer.OverrideExsitingValue;
				m_radRenumberByExisting.Checked = !writer.OverrideExsitingValue;
			}
			else
			{
				m_radOverrideExisting.Checked = false;
				m_radRenumberByExisting.Checked = true;
			}
		}

		public override void SaveToTool(NumberingTool tool)
		{
			base.SaveToTool(tool);

			var writer = tool.Visitor.Writer as CachedWriter;
			if (writer != null)
				writer.OverrideExsitingValue = !m_radRenumberByExisting.Checked;
			else
				tool.Visitor.Writer = new CachedWriter(!m_radRenumberByExisting.Checked);
		}

		public override void ShowNumberingOptions(bool isShow)
		{
			base.ShowNumberingOptions(isShow);
			m_radOverrideExisting.Visible = isShow;
			m_radRenumberByExisting.Visible = isShow;
		}

		#endregion
	}
}
