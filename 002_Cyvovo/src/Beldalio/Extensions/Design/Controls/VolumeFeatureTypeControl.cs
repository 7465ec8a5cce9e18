/*
 * Links two existing combo boxes into a two-step choice: a volume feature type, then one of that
 * type's constraint attribute values. Initialize fills the first box from
 * VolumeDefinitionContext.DataGateWay and selects its first entry. Through the index-changed
 * handler, that refills the second box with "key value" strings and a parallel list of the pairs.
 * Picking an entry in the second box copies the IDs into one shared VolumeFeatureTypeArgs and
 * raises FeatureChanged with it. SetDefaultSelected should follow Initialize, because it searches
 * items the boxes already hold.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Beldalio.Core.IO.VolumeDefinitionHandler.Entity;
using Cyvovo.Beldalio.Core.IO.VolumeDefinitionHandler.Context;

namespace Cyvovo.Beldalio.Extensions.Design.Controls
{
    public class VolumeFeatureTypeArgs : EventArgs
    {
        public VolumeFeatureTypeArgs()
        {
            VolumeTypeRefDef = new VolumeTypeRegDefinition();
        }
        public VolumeTypeRegDefinition VolumeTypeRefDef { get; set; }
        public VolumeFeatureTypeEnum Type { get; set; }
    }

    public class VolumeFeatureTypeControl
    {
        private ComboBox m_volumeTypeCombo;
        private ComboBox m_typeIDCombo;
        /// <summary>
        /// One instance is reused for every FeatureChanged call, so handlers receive the same
        /// object, updated in place.
        /// </summary>
        private VolumeFeatureTypeArgs m_args;
        //in m_typeIDCombo.SelectedIndex changed event, we only get string info from SelectedIndex. in stead, we will use the attribute key.
        // so, use this m_attributeValues variable to save what need.
        private List<KeyValuePair<long, string>> m_attributeValues;

        /// <summary>
        /// Only wires events here; both boxes stay empty until Initialize is called.
        /// </summary>
        public VolumeFeatureTypeControl(ComboBox volumeType, ComboBox typeID)
        {
            m_volumeTypeCombo = volumeType;
            m_typeIDCombo = typeID;
            m_args = new VolumeFeatureTypeArgs();
            m_attributeValues = new List<KeyValuePair<long, string>>();
            m_volumeTypeCombo.SelectedIndexChanged += VolumeFeatureTypeChanged;
            m_typeIDCombo.SelectedIndexChanged += FeatureTypeIDChanged;
        }

        public void SetDefaultSelected(VolumeFeatureTypeEnum type, long materailAttrValue)
        {
            m_volumeTypeCombo.SelectedIndex = m_volumeTypeCombo.FindStringExact(type.ToString());
            // Prefix search with a trailing space, so value 12 matches "12 Sand" but not "120
            // Clay"; no match gives -1, which clears the selection.
            m_typeIDCombo.SelectedIndex = m_typeIDCombo.FindString(materailAttrValue.ToString() + " ");
        }

        public void Initialize()
        {
            m_volumeTypeCombo.Items.Clear();
            foreach (VolumeFeatureType tmp in VolumeDefinitionContext.DataGateWay.VolumeFeatureTypes)
                m_volumeTypeCombo.Items.Add(tmp.VolumeType);
            // Needs at least one volume feature type, since index 0 on an empty list throws;
            // selecting it fills the type-ID box.
            m_volumeTypeCombo.SelectedIndex = 0;
        }

        private void InitTypeIDComboBox(VolumeFeatureTypeEnum type)
        {
            m_typeIDCombo.Enabled = true;
            // The items and m_attributeValues are cleared and refilled together in the same order,
            // so an item index is also an index into the list.
            m_typeIDCombo.Items.Clear();
            m_attributeValues.Clear();
            VolumeFeatureType volumeFeatureType = GetVolumeFeatureType(type);
            
            foreach (KeyValuePair<long, string> kvp in volumeFeatureType.VolumeConstraintAttribute.VolumeConstraintAttributeEnums)
            {
                string tmp = kvp.Key + " " + kvp.Value;
                m_typeIDCombo.Items.Add(tmp);
                m_attributeValues.Add(kvp);
            }
        }

        //Get the Volume Feature Type String like "CorridorLayer", "Cut" and "Fill" from the combox list.
        private void VolumeFeatureTypeChanged(object sender, EventArgs e)
        {
            m_args.Type = (VolumeFeatureTypeEnum)m_volumeTypeCombo.SelectedItem;
            InitTypeIDComboBox(m_args.Type);

        }

        private void FeatureTypeIDChanged(object sender, EventArgs e)
        {
            // Clearing the items resets the selection to -1, which this guard skips; it also skips
            // when nobody subscribes.
            if (FeatureChanged != null && m_typeIDCombo.SelectedIndex >= 0)
            {
                VolumeFeatureType volumeFeatureType = GetVolumeFeatureType(m_args.Type);
                KeyValuePair <long, string> kvp = m_attributeValues[m_typeIDCombo.SelectedIndex];

                m_args.VolumeTypeRefDef.FeatureTypeID = volumeFeatureType.FeatureTypeId;
                m_args.VolumeTypeRefDef.MaterialAttributeTypeID = volumeFeatureType.VolumeConstraintAttribute.AttributeID;
                m_args.VolumeTypeRefDef.MaterialAttributeValue = kvp.Key;
                // Fixed IDs, the same for every selection.
                m_args.VolumeTypeRefDef.SpatialAttributeTypeID = 1900046;
                m_args.VolumeTypeRefDef.VolumeAttributeTypeID = 3000103;
                FeatureChanged(this, m_args);
            }
        }

        /// <summary>
        /// Linear search of the gateway's list for the first entry with the given VolumeType;
        /// returns null when none matches.
        /// </summary>
        private VolumeFeatureType GetVolumeFeatureType(VolumeFeatureTypeEnum type)
        {
            VolumeFeatureType volumeFeatureType = null;
            foreach (VolumeFeatureType tmp in VolumeDefinitionContext.DataGateWay.VolumeFeatureTypes)
            {
                if (tmp.VolumeType == type)
                {
                    volumeFeatureType = tmp;
                    break;
                }
            }
            return volumeFeatureType;
        }

        public event EventHandler FeatureChanged;		
    }
}
