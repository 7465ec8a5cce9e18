using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Beldalio.Extensions.Design.Properties;

// ReSharper disable PossibleNullReferenceException

namespace Cyvovo.Beldalio.Extensions.Design.Controls
{
    /// <summary>
    /// Custom cell class for functionality we require for our grid
    /// </summary>
    public class ConversionSettingComboBox : DataGridViewComboBoxCell
    {
        /// <summary>
        /// Clears the value and locks the cell. The subclasses' EnableCell reverses this by
        /// unlocking the cell and choosing a default item.
        /// </summary>
        public void DisableCell()
        {
            Value = "";
            this.ReadOnly = true;
        }
    }
    /// <summary>
    /// Custom cell class for functionality we require for our grid
    /// </summary>
    public class AttributeComboBox : DataGridViewComboBoxCell
    {
        public AttributeComboBox()
        {
            // DisplayStyle Nothing draws the cell without a drop-down button until it is edited.
            this.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
        }
    }

    /// <summary>
    /// Custom cell class for functionality we require for our grid
    /// </summary>
    public class SolidFeatureTypeComboBox : ConversionSettingComboBox
    {
        public SolidFeatureTypeComboBox()
            : base()
        {
            this.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            this.Items.Add(Cyvovo.Novapoint.Extensions.Design.Properties.Resources.VolumeToolConversionSettingComboboxCutItem);
            this.Items.Add(Cyvovo.Novapoint.Extensions.Design.Properties.Resources.VolumeToolConversionSettingComboboxFillItem);
            this.Items.Add(Cyvovo.Novapoint.Extensions.Design.Properties.Resources.VolumeToolConersionSettingComboboxCorridorStructureLayerItem);

        }
        public void EnableCell()
        {
            // Defaults to Items[0], the Cut item given the constructor's Add order. Reordering
            // those Add calls changes the default.
            Value = this.Items[0];
            this.ReadOnly = false;
        }
    }

    /// <summary>
    /// Custom cell class for functionality we require for our grid
    /// </summary>
    public class SolidDetailComboBox : ConversionSettingComboBox
    {
        public SolidDetailComboBox()
            : base()
        {
            this.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
        }
        /// <summary>
        /// Appends values without clearing, in the dictionary's enumeration order. The long keys
        /// are not kept.
        /// </summary>
        public void SetItems(Dictionary<long, string> details)
        {
            foreach (var detail in details)
                Items.Add(detail.Value);
        }

        public void EnableCell()
        {
            // SetItems must have added at least one item first, or Items[0] throws.
            Value = this.Items[0];
            this.ReadOnly = false;
        }
    }

    /// <summary>
    /// Custom cell class for functionality we require for our grid
    /// </summary>
    public class DesignedOrExistingComboBox : ConversionSettingComboBox
    {
        public DesignedOrExistingComboBox()
            : base()
        {
            this.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            this.Items.Add(Cyvovo.Novapoint.Extensions.Design.Properties.Resources.VolumeToolConersionSettingComboboxDesignedItem);
            this.Items.Add(Cyvovo.Novapoint.Extensions.Design.Properties.Resources.VolumeToolConersionSettingComboboxExistingItem);
        }

        public void EnableCell()
        {
            // Defaults to Items[1], the Existing item given the constructor's Add order.
            Value = this.Items[1];
            this.ReadOnly = false;
        }
    }
}
