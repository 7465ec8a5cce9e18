/*
 * A WinForms control that edits a NumberingTool. LoadTool copies the matcher's attribute set, the
 * visit-if value and the increment visitor's start and step into the controls, and SaveToTool
 * writes them back. The attribute-set control is built in code after InitializeComponent because
 * its bounds come from the designer-placed title panels. Subclasses override the three virtual
 * members and call the base first, then handle their own writer options. ShowNumberingOptions
 * hides or shows the label and text-box controls that hold the numbering settings.
 */
using System;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controls;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Networks.TopoNumbering;

namespace Cyvovo.Beldalio.Core.UI.SegmentEditor.Networks.TopoNumbering
{
	public partial class StrekningNumberingBaseControl : UserControl, ITopologyNumberingEditor
	{
		/// <summary>
		/// Created by CreateAttributeControl, and holds the matcher's attribute types for LoadTool
		/// and SaveToTool.
		/// </summary>
		AtrtibuteSetControl m_attrCtrl = null;

		public StrekningNumberingBaseControl()
		{
			InitializeComponent();

			// Must follow InitializeComponent, since the placement reads the designer-created
			// panels and label.
			CreateAttributeControl();
		}


		#region Control creation

		void CreateAttributeControl()
		{
			m_attrCtrl = new AtrtibuteSetControl();
			SuspendLayout();

			// Location is set first because the width and height below read Left and Top. Example:
			// a vegsystem title bottom of 40 and a strekning title top of 200 give Top 45 and
			// Height 200 - 45 - 5 = 150.
			m_attrCtrl.Location = new System.Drawing.Point(m_lblIfLable.Left, m_vegsystemTitle.Bottom + 5);
			m_attrCtrl.Width = m_vegsystemTitle.Right - m_attrCtrl.Left;
			m_attrCtrl.Height = m_strekningTitle.Top - m_attrCtrl.Top - 5;
			m_attrCtrl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			Controls.Add(m_attrCtrl);

			ResumeLayout();
		}

		#endregion

		#region ITopologyNumberingEditor

		public Control Editor
		{
			get { return this; }
		}

		public virtual void LoadTool(NumberingTool tool, QuadriModel model)
		{
			SingleFeatureRefLinkMatcher matcher = tool.Matcher as SingleFeatureRefLinkMatcher;
			var featureTypeId = matcher.FeatureTypeId;
			QuadriFeatureTypeItem featureType;
			// For an unknown feature type it returns before touching any control, so all fields
			// keep their current contents.
			if (!model.Project.FeatureTypes.TryGetValue(featureTypeId, out featureType)) return;

			var attrTypes = matcher.AttrTypes;
			m_attrCtrl.LoadAttributes(featureType, matcher.AttrTypes);

			var visitor = tool.VisitCondition as SingleAttrVisitIf;
			if (visitor.Value != null)
				m_txtVisitIfVal.Text = visitor.Value.ToString();

			var options = tool.Options as OneFeatureTypeNavigateOptions;
			if (options != null)
			{
				QuadriFeatureTypeItem featureType2 = null;
				if (model.Project.FeatureTypes.TryGetValue(options.FeatureTypeId, out featureType2))
				{
					var attrType = featureType2.AttributeTypes.Find(tool.Visitor.AttributeTypeId);
					if (attrType != null)
						label3.Text = String.Format(label3.Text, attrType.Name);
				}
			}
			var iVisitor = tool.Visitor as IncrementVisitor;
			if (iVisitor != null)
			{
				m_txtStartVal.Text = iVisitor.Start.ToString();
				m_txtStep.Text = iVisitor.Step.ToString();
			}
		}

		public virtual void SaveToTool(NumberingTool tool)
		{
			SingleFeatureRefLinkMatcher matcher = tool.Matcher as SingleFeatureRefLinkMatcher;
			var featureTypeId = matcher.FeatureTypeId;
			var attrTypes = matcher.AttrTypes;

			m_attrCtrl.SaveAttributes(attrTypes);

			var visitor = tool.VisitCondition as SingleAttrVisitIf;
			// Blank or whitespace text clears the condition value. Any other text must parse as an
			// integer, or Convert.ToInt32 throws FormatException.
			if (String.IsNullOrWhiteSpace(m_txtVisitIfVal.Text))
				visitor.Value = null;
			else
				visitor.Value = Convert.ToInt32(m_txtVisitIfVal.Text);

			var iVisitor = tool.Visitor as IncrementVisitor;
			if (iVisitor != null)
			{
				// A blank field keeps the visitor's current start or step.
				if (!String.IsNullOrWhiteSpace(m_txtStartVal.Text))
					iVisitor.Start = Convert.ToInt32(m_txtStartVal.Text);

				if (!String.IsNullOrWhiteSpace(m_txtStep.Text))
					iVisitor.Step = Convert.ToInt32(m_txtStep.Text);
			}
		}

		public virtual void ShowNumberingOptions(bool isShow)
		{
			label3.Visible = isShow;
			label4.Visible = isShow;
			label5.Visible = isShow;
			m_txtStartVal.Visible = isShow;
			m_txtStep.Visible = isShow;
		}

		#endregion
	}
}
