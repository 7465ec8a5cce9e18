/*
 * Shows a dialog grid in which each row of a shared MapValue list pairs a source value with a
 * destination value, both chosen from combo columns. The constructor only stores the three
 * caller-owned lists. The Load handler fills the columns, binds the grid and only then turns on
 * edit-on-enter. Editor events let the user type free text in ComboBox-style columns, add that
 * text to the column's items, and open EditAttributeValue from the source column's extra entry.
 * Rows whose MapValue reports Changed are drawn in bold.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;
using Cyvovo.Novapoint.Core.IO.ConversionFileUI;
using Cyvovo.Beldalio.Core.IO.ConversionFileUI.Properties;

namespace Cyvovo.Beldalio.Core.IO.ConversionFileUI {
    /// <summary>
    /// The grid is bound to m_mapValues, so edits land in the caller's own list.
    /// </summary>
    public class MapValueToEnum : Form {
        /// <summary>
        /// Sentinel entry in the source editor's list; picking it opens the edit dialog instead of
        /// being stored.
        /// </summary>
        public static readonly AttributeValue EDIT_VALUE = new AttributeValue(Resources.EditValue, string.Empty, 1);

        readonly BindingList<MapValue> m_mapValues;
        readonly BindingList<object> m_sourceEnums;
        readonly BindingList<object> m_destinationEnums;
        DataGridViewCellStyle m_styleBold;
        DataGridViewCellStyle m_styleNormal;

        private IContainer components;
        protected Button btnCancel;
        protected Label label2;
        protected Panel panel1;
        protected Label label1;
        protected DataGridView gridMapValues;
        protected Button btnOK;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
        private DataGridViewComboBoxColumn colSource;
        private DataGridViewComboBoxColumn colDestination;

        public MapValueToEnum(BindingList<MapValue> mapValues, BindingList<object> sourceEnums, BindingList<object> destinationEnums) {
            m_mapValues = mapValues;
            m_sourceEnums = sourceEnums;
            m_destinationEnums = destinationEnums;

            InitializeComponent();
        }

        private void MapValueToEnum_Load(object sender, EventArgs e) {
            gridMapValues.AutoGenerateColumns = false;

            m_styleNormal = gridMapValues.DefaultCellStyle;
            // The bold style copies the grid's default, so font is the only difference between
            // changed and unchanged cells.
            Font boldFont = new Font(m_styleNormal.Font, FontStyle.Bold);
            m_styleBold = new DataGridViewCellStyle(m_styleNormal) {
                Font = boldFont
            };

            colSource.Items.Clear();
            colSource.Items.AddRange((m_sourceEnums).ToArray());

            // The first item sets the mode for the whole list: strings give a typeable ComboBox,
            // other objects are bound by EnumPid and shown by Value in a fixed drop-down, and an
            // empty list also allows typing.
            if (m_destinationEnums.Count > 0) {
                if (m_destinationEnums[0] is string) {
                    colDestination.Items.Clear();
                    colDestination.Items.AddRange((m_destinationEnums).ToArray());

                    colDestination.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                } else {
                    colDestination.DisplayMember = "Value";
                    colDestination.ValueMember = "EnumPid";
                    colDestination.DataSource = m_destinationEnums;

                    colDestination.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
                }
            } else {
                colDestination.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            }

            gridMapValues.DataSource = m_mapValues;
            m_mapValues.AddingNew += OnAddingNew;

            // Existing rows are styled once here; later changes are restyled from CellValidated.
            foreach (DataGridViewRow row in gridMapValues.Rows) {
                UpdateRow(row);
            }
            gridMapValues.EditMode = DataGridViewEditMode.EditOnEnter;
        }

        void OnAddingNew(object sender, AddingNewEventArgs e) {
            // Remove last added row in case of an edit.
            if (gridMapValues.Rows.Count == m_mapValues.Count) {
                // For example, 3 grid rows and 3 items leave 2 items before the new one is
                // appended.
                m_mapValues.RemoveAt(m_mapValues.Count - 1);
            }
        }

        void UpdateRow(DataGridViewRow row) {
            MapValue mapValue = row.DataBoundItem as MapValue;
            // The grid's new-row placeholder has no MapValue yet and stays unstyled.
            if (mapValue == null) {
                return;
            }

            DataGridViewCell cell = row.Cells[colSource.Index];
            
            row.Cells[colDestination.Index].Style = mapValue.Changed ? m_styleBold : m_styleNormal;
            cell.Style = mapValue.Changed ? m_styleBold : m_styleNormal;
        }

        private void gridMapValues_CellValidated(object sender, DataGridViewCellEventArgs e) {
            // Header cells report row index -1.
            if (e.RowIndex < 0) {
                return;
            }
            DataGridViewRow row = gridMapValues.Rows[e.RowIndex];

            UpdateRow(row);
        }

        private void btnOK_Click(object sender, EventArgs e) {
            // Cancel needs no handler: btnCancel's DialogResult and the form's CancelButton close
            // the dialog.
            DialogResult = DialogResult.OK;
            Hide();
        }

        private void gridMapValues_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
            if (gridMapValues.CurrentCell == null) {
                return;
            }
            DataGridViewComboBoxColumn col = gridMapValues.Columns[gridMapValues.CurrentCell.ColumnIndex] as DataGridViewComboBoxColumn;
            // Only ComboBox-style columns get a typeable editor: the source column always, the
            // destination column only when its list holds strings or is empty.
            if (col == null || col.DisplayStyle != DataGridViewComboBoxDisplayStyle.ComboBox) {
                return;
            }
            ComboBox cb = e.Control as ComboBox;
            if (cb == null) {
                return;
            }
            cb.DropDownStyle = ComboBoxStyle.DropDown;
            cb.AutoCompleteMode = AutoCompleteMode.None;
            if (gridMapValues.CurrentCell.ColumnIndex == colSource.Index) {
                // Editing controls are reused between cells, so removing first keeps a single
                // subscription.
                cb.SelectionChangeCommitted -= comboBox_SelectionChangeCommitted;
                cb.SelectionChangeCommitted += comboBox_SelectionChangeCommitted;
                // DataSource is cleared first because Items cannot be changed while a data source
                // is set.
                cb.DataSource = null;
                cb.Items.Clear();
                cb.Items.Add(AttributeValue.Empty);
                cb.Items.Add(EDIT_VALUE);
            }
            if (gridMapValues.CurrentCell.ColumnIndex == colDestination.Index) {
                // The destination editor starts with no entries, so its values come from typing.
                cb.Items.Clear();
            }
        }

        private void comboBox_SelectionChangeCommitted(object sender, EventArgs e) {
            DataGridViewComboBoxEditingControl cb = sender as DataGridViewComboBoxEditingControl;
            if (cb != null) {
                // Reference comparison: only the EDIT_VALUE instance itself opens the dialog.
                if (cb.SelectedItem == EDIT_VALUE) {
                    EditAttributeValue editDialog = new EditAttributeValue(null, AttributeValue.Empty);
                    if (editDialog.ShowDialog(this) == DialogResult.OK) {
                        AttributeValue newValue = editDialog.EditedValue;
                        cb.EditingControlFormattedValue = newValue;
                        if (!newValue.Equals(cb.SelectedItem)) {
                            // A value from the dialog that the editor does not yet list is added
                            // so it can be selected.
                            if (!cb.Items.Contains(newValue)) {
                                cb.Items.Add(newValue);

                            }
                            cb.SelectedItem = newValue;
                        }
                    } else {
                        // Revert to the original value.
                        cb.SelectedItem = cb.EditingControlFormattedValue;
                        // Cancelling leaves the cell unchanged and returns before EndEdit runs.
                        gridMapValues.CancelEdit();
                        return;
                    }
                } else {
                    cb.EditingControlFormattedValue = cb.SelectedItem;
                }
            }
            // Commits at once, so a choice takes effect without leaving the cell.
            gridMapValues.EndEdit();
        }

        private void gridMapValues_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
            if (e.RowIndex < 0) {
                return;
            }

            DataGridViewComboBoxColumn col = gridMapValues.Columns[gridMapValues.CurrentCell.ColumnIndex] as DataGridViewComboBoxColumn;
            if (col == null || col.DisplayStyle != DataGridViewComboBoxDisplayStyle.ComboBox) {
                return;
            }

            // A combo cell only accepts values found in its items, so typed text is added to them
            // first; typing X in the source column adds X to colSource and stores X in the cell.
            string newValue = e.FormattedValue.ToString();
            if (!col.Items.Contains(newValue)) {
                col.Items.Add(newValue);
            }
            gridMapValues.NotifyCurrentCellDirty(true);
            gridMapValues.CurrentCell.Value = newValue;
        }

        protected override void Dispose(bool disposing) {
            // components is disposed only when it was created; child controls are released by
            // base.Dispose.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only colSource and colDestination are added to the grid; colDestination gets no
        /// DisplayStyle here because MapValueToEnum_Load picks it from the destination list.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MapValueToEnum));
            btnCancel = new Button();
            label2 = new Label();
            panel1 = new Panel();
            label1 = new Label();
            gridMapValues = new DataGridView();
            btnOK = new Button();
            dataGridViewComboBoxColumn1 = new DataGridViewComboBoxColumn();
            dataGridViewComboBoxColumn2 = new DataGridViewComboBoxColumn();
            colSource = new DataGridViewComboBoxColumn();
            colDestination = new DataGridViewComboBoxColumn();
            panel1.SuspendLayout();
            ((ISupportInitialize)gridMapValues).BeginInit();
            SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.ForeColor = SystemColors.ControlDarkDark;
            label2.Name = "label2";
            // 
            // panel1
            // 
            resources.ApplyResources(panel1, "panel1");
            panel1.BackColor = SystemColors.ControlLightLight;
            panel1.Controls.Add(label2);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(gridMapValues);
            panel1.Name = "panel1";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // gridMapValues
            // 
            gridMapValues.AllowUserToDeleteRows = false;
            gridMapValues.AllowUserToResizeRows = false;
            resources.ApplyResources(gridMapValues, "gridMapValues");
            gridMapValues.BackgroundColor = SystemColors.Control;
            gridMapValues.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gridMapValues.Columns.AddRange(new DataGridViewColumn[] { colSource, colDestination });
            // Edits on enter once loaded (see MapValueToEnum_Load): Mono's grid, editing on enter when its handle is
            // made, would hold the new row's combo editor open and fail to change the columns' items on load.
            gridMapValues.EditMode = DataGridViewEditMode.EditProgrammatically;
            gridMapValues.Name = "gridMapValues";
            gridMapValues.RowHeadersVisible = false;
            gridMapValues.RowTemplate.Height = 24;
            gridMapValues.SelectionMode = DataGridViewSelectionMode.CellSelect;
            gridMapValues.CellValidated += gridMapValues_CellValidated;
            gridMapValues.CellValidating += gridMapValues_CellValidating;
            gridMapValues.EditingControlShowing += gridMapValues_EditingControlShowing;
            // 
            // btnOK
            // 
            resources.ApplyResources(btnOK, "btnOK");
            btnOK.Name = "btnOK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;
            // 
            // dataGridViewComboBoxColumn1
            // 
            dataGridViewComboBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewComboBoxColumn1.DataPropertyName = "SourceValue";
            dataGridViewComboBoxColumn1.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            dataGridViewComboBoxColumn1.DisplayStyleForCurrentCellOnly = true;
            dataGridViewComboBoxColumn1.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
            dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            // 
            // dataGridViewComboBoxColumn2
            // 
            dataGridViewComboBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewComboBoxColumn2.DataPropertyName = "DestinationValue";
            dataGridViewComboBoxColumn2.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            dataGridViewComboBoxColumn2.DisplayStyleForCurrentCellOnly = true;
            dataGridViewComboBoxColumn2.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(dataGridViewComboBoxColumn2, "dataGridViewComboBoxColumn2");
            dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
            // 
            // colSource
            // 
            colSource.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colSource.DataPropertyName = "SourceValue";
            colSource.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
            colSource.DisplayStyleForCurrentCellOnly = true;
            colSource.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(colSource, "colSource");
            colSource.Name = "colSource";
            // 
            // colDestination
            // 
            colDestination.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colDestination.DataPropertyName = "DestinationValue";
            colDestination.DisplayStyleForCurrentCellOnly = true;
            colDestination.FlatStyle = FlatStyle.Flat;
            resources.ApplyResources(colDestination, "colDestination");
            colDestination.Name = "colDestination";
            // 
            // MapValueToEnum
            // 
            AcceptButton = btnOK;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            Controls.Add(btnCancel);
            Controls.Add(panel1);
            Controls.Add(btnOK);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MapValueToEnum";
            ShowIcon = false;
            ShowInTaskbar = false;
            Load += MapValueToEnum_Load;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)gridMapValues).EndInit();
            ResumeLayout(false);
        }
    }
}
