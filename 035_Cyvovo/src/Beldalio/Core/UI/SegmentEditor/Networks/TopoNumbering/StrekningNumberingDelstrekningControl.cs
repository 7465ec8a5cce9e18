/*
 * Adds a direct-writer override option to the base numbering editor. LoadTool ticks the check box
 * only when the visitor's writer is a DirectWriter whose override flag is set. SaveToTool updates
 * that writer's flag, and the extra controls follow ShowNumberingOptions.
 */
using System.Windows.Forms;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering
{
	public partial class StrekningNumberingDelstrekningControl : StrekningNumberingBaseControl
	{
		public StrekningNumberingDelstrekningControl()
		{
			InitializeComponent();
		}

		#region ITopologyNumberingEditor

		public override void LoadTool(NumberingTool tool, QuadriModel model)
		{
			base.LoadTool(tool, model);

			var writer = tool.Visitor.Writer as DirectWriter;
			m_chkOverrideExistingValue.Checked = writer != null && writer.OverrideExsitingValue;
		}

		public override void SaveToTool(NumberingTool tool)
		{
			base.SaveToTool(tool);

			var iVisitor = tool.Visitor as IncrementVisitorWithFixValueInBranch;
			if (iVisitor != null)
			{
				m_txtFixValue.Text = iVisitor.FixValueAtDepth.ToString();
			}

			var writer = tool.Visitor.Writer as DirectWriter;
			// A writer of any other type is replaced by a new DirectWriter, not adapted.
			if (writer == null)
				tool.Visitor.Writer = new DirectWriter(m_chkOverrideExistingValue.Checked);
			else
				writer.OverrideExsitingValue = m_chkOverrideExistingValue.Checked;
		}

		public override void ShowNumberingOptions(bool isShow)
		{
			base.ShowNumberingOptions(isShow);

			label2.Visible = isShow;
			m_txtFixValue.Visible = isShow;
			m_chkOverrideExistingValue.Visible = isShow;
		}
		
		#endregion
	}
}
