/*
 * Lets one cell edit in the single-line editor apply a value to every feature in a multi-feature
 * row. Create builds the plugin only for rows holding more than one feature. The first apply
 * gathers the matching attribute from each feature, creating it where the feature type allows, and
 * caches that list. Each apply then sets the cell value on all cached attributes inside one model
 * update.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.FeatureEditor
{
    /// <summary>
    /// Handle the singleline feature editor on multiple features selected.
    /// If need more features type supported, check FeatureRowInfor, and Show/HideInSingeLineEditor
    /// Don't handle it in FeatureRowInfor, which will create too much event in a feature selected event scenario
    /// </summary>
    class MultiFeatureCellControllerPlugin : FeatureCellControllerPlugin
    {
        FeatureRowInfor m_rowInfo = null;
        /// <summary>
        /// Built on the first apply with a non-null value and reused on later ones. The cell's
        /// attribute type is read only while this list is being built.
        /// </summary>
        List<QuadriBaseAttribute> m_cachedAttrs = null;
        public MultiFeatureCellControllerPlugin(FeatureRowInfor rowInfor)
        {
            m_rowInfo = rowInfor;
        }

        /// <summary>
        /// Apply cell value to all features selected
        /// </summary>
        public override bool OnApplyValue(FeatureCellController controller, DataGridViewCell cell)
        {
            // A null value returns before any model update starts, so nothing is changed.
            if (cell.Value == null) return true;
            QuadriModel model = controller.Feature.Model;
            try
            {
                FeatureAttributeCellController controller2 = (FeatureAttributeCellController)controller;
                // BeginUpdate wraps all the SetValue calls, and the finally block pairs it with
                // EndUpdate.
                model.BeginUpdate();
                if (m_cachedAttrs == null)
                {
                    m_cachedAttrs = new List<QuadriBaseAttribute>(m_rowInfo.Features.Count);
                    QuadriAttributeTypeSet attrTypeSet = null;
                    foreach (QuadriFeatureItem item in m_rowInfo.Features)
                    {
                        // The feature being edited reuses the controller's own attribute instead
                        // of doing a lookup.
                        if (item.Equals(controller2.Feature) && controller2.Attribute != null)
                            m_cachedAttrs.Add(controller2.Attribute);
                        else
                        {
                            QuadriBaseAttribute attr;
                            QuadriAttributeType attrType = FeatureAttributeCellController.GetAttrType(cell);
                            QuadriAttributeSet attrSet = item.Attributes;
                            if (!attrSet.TryGetAttribute(attrType.Id, out attr))
                            {
                                // The attribute type set is taken from the first feature lacking
                                // the attribute and reused for the rest of the loop.
                                if (attrTypeSet == null) attrTypeSet = item.FeatureType.AttributeTypes;
                                if (attrTypeSet.Find(attrType.Id) != null)
                                    attr = attrSet.CreateNewAttribute(attrType.Id);
                                else attr = null;
                            }
                            // Features whose type has no such attribute are left out and stay
                            // unchanged.
                            if (attr != null) m_cachedAttrs.Add(attr);
                        }
                    }
                }
                foreach (QuadriBaseAttribute attr in m_cachedAttrs)
                    attr.SetValue(cell.Value);
                // The flag is cleared only after every value is set. If anything throws, the flag
                // keeps its value and the error goes to the user log.
                controller.IsModified = false;
            }
            catch (Exception e)
            {
                SegmentEditorControl.UserLog.Error(e.Message, e);
            }
            finally
            {
                model.EndUpdate();
            }
            return true;
        }

        public static MultiFeatureCellControllerPlugin Create(FeatureRowInfor rowInfor)
        {
            // With zero or one feature, null is returned and no multi-feature plugin is created.
            if (rowInfor.Features.Count > 1)
                return new MultiFeatureCellControllerPlugin(rowInfor);
            return null;
        }
    }
}
