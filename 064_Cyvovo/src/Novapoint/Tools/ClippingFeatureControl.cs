using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Settings page of an import or export: whether the features read are clipped by features of the model, and
    /// by the features of which of the model's feature types.
    /// </summary>
    public class ClippingFeatureControl : UserControl
    {
        private readonly CheckBox m_DoClippingCheckBox = new CheckBox { Text = "Clip by the features of the types checked below", AutoSize = true, Dock = DockStyle.Top };
        private readonly CheckedListBox m_FeatureTypeList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public ClippingFeatureControl(bool doFeatureClipping, List<int> clippingFeatureTypeIds, IModel model)
        {
            Controls.Add(m_FeatureTypeList);
            Controls.Add(m_DoClippingCheckBox);

            QuadriModel quadriModel = model as QuadriModel;
            if (quadriModel != null)
            {
                QuadriFeatureTypeSet featureTypes = quadriModel.Project.GetCompleteFeatureTypeSet();
                for (int i = 0; i < featureTypes.Count; ++i)
                {
                    QuadriFeatureTypeItem featureType = featureTypes.GetItem(i);
                    m_FeatureTypeList.Items.Add(featureType, clippingFeatureTypeIds != null && clippingFeatureTypeIds.Contains(featureType.FeatureTypeId));
                }
            }

            m_DoClippingCheckBox.CheckedChanged += (sender, e) => m_FeatureTypeList.Enabled = m_DoClippingCheckBox.Checked;
            m_DoClippingCheckBox.Checked = doFeatureClipping;
            m_FeatureTypeList.Enabled = doFeatureClipping;
        }

        /// <summary>
        /// The choices of the page as <see cref="UpdateToOptions"/> took them last (null before).
        /// </summary>
        public ClippingFeatureOptions Options { get; private set; }

        /// <summary>
        /// Takes the choices of the page into <see cref="Options"/>.
        /// </summary>
        public void UpdateToOptions()
        {
            Options = new ClippingFeatureOptions
            {
                DoFeatureClipping = m_DoClippingCheckBox.Checked,
                ClippingFeatureTypeIDs = m_FeatureTypeList.CheckedItems.Cast<QuadriFeatureTypeItem>().Select(featureType => featureType.FeatureTypeId).ToList()
            };
        }
    }
}
