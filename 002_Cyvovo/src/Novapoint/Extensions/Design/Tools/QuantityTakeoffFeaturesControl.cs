/*
 * A user control that lists QTFeature rows in a grid bound through a BindingSource, with one
 * column per row property plus a "+" button column. The constructor builds the designer layout,
 * stores the options, then calls PopulateUI. PopulateUI fills the summation-type drop-down from
 * SumType and adds each feature from the options to the binding source. Grid edits therefore set
 * properties on those same QTFeature objects. When the operand or value cell of a row changes, the
 * value cell turns red for a division by zero. Binding and grid errors are only written to the
 * user log.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Collections.Generic;
using log4net;
using Cyvovo.Core.Log;
using Cyvovo.Core.Application;
using System.ComponentModel;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class QuantityTakeoffFeaturesControl : UserControl
    {
        private QuantityTakeoffFeaturesOptions m_options;
        /// <summary>
        /// Static, so all instances of the control share one logger, created on first use by the
        /// properties below.
        /// </summary>
        private static ILog m_Log;
        private static IUserLog m_UserLog;

        private DataGridView Features_dataGridView;
        private System.ComponentModel.IContainer components = null;
        private BindingSource QTFeatureBindingSource;
        private System.Windows.Forms.DataGridViewButtonColumn ExpandColumn;
        private DataGridViewCheckBoxColumn doSumDataGridViewCheckBoxColumn;
        private DataGridViewTextBoxColumn featureDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn parentDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn noOfInstancesDataGridViewTextBoxColumn;
        private DataGridViewComboBoxColumn summationTypeDataGridViewComboBoxColumn;
        private DataGridViewComboBoxColumn ModifyerOperand;
        private DataGridViewTextBoxColumn ModifyerTextValue;


        public QuantityTakeoffFeaturesControl(QuantityTakeoffFeaturesOptions options)
        {
            InitializeComponent();
            m_options = options;
            PopulateUI();
        }

        public void UpdateToOptions()
        { }


        private void PopulateUI()
        {
            // With no feature list the method returns before the combo setup, so the grid stays
            // empty and the summation-type column gets no items.
            if (m_options.FeatureElements == null) return;
            try
            {
                // The lookup uses the column Name set by the designer; if that name changes, the
                // lookup returns null, the next line throws, and the catch below only logs the
                // message.
                DataGridViewComboBoxColumn combo= (DataGridViewComboBoxColumn)Features_dataGridView.Columns["summationTypeDataGridViewComboBoxColumn"];
                combo.ValueType = typeof(string);
                // The combo shows each SumType's Name, such as "3D Length", and stores its Value,
                // such as "Summation_3DLength", in QTFeature.SummationType. A SummationType that
                // matches no Value makes the grid raise DataError.
                combo.DataSource = SumType.GetSumTypes();

                combo.DisplayMember = "Name"; //What the user sees as drop-down list items
                combo.ValueMember = "Value"; //What you get from cell.Value


                foreach (QTFeature f in m_options.FeatureElements)
                { QTFeatureBindingSource.Add(f); }
                // Handlers are attached only after the rows are added, so those adds are not
                // logged. Each handler writes just the event's name.
                QTFeatureBindingSource.AddingNew += (s, ev) => UserLog.Info("AddingNew");
                QTFeatureBindingSource.BindingComplete += (s, ev) => UserLog.Info("BindingComplete");
                QTFeatureBindingSource.CurrentChanged += (s, ev) => UserLog.Info("CurrentChanged");
                QTFeatureBindingSource.CurrentItemChanged += (s, ev) => UserLog.Info("CurrentItemChanged");
                QTFeatureBindingSource.DataError += (s, ev) => UserLog.Info("DataError");
                QTFeatureBindingSource.DataMemberChanged += (s, ev) => UserLog.Info("DataMemberChanged");
                QTFeatureBindingSource.DataSourceChanged += (s, ev) => UserLog.Info("DataSourceChanged");
                QTFeatureBindingSource.ListChanged += (s, ev) => UserLog.Info("ListChanged");
                QTFeatureBindingSource.PositionChanged += (s, ev) => UserLog.Info("PositionChanged");
            }
            catch (Exception ex)
            {
                // A failure partway through leaves whatever was already bound in place and is
                // reported only by its message.
                UserLog.Info(ex.Message);
            }
        }

        private void Features_dataGridView_DataError(object sender, System.Windows.Forms.DataGridViewDataErrorEventArgs e)
        {
            UserLog.Info("Features_dataGridView_DataError");
        }

        private static ILog Log
        {
            get { return m_Log ?? (m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }

        private static IUserLog UserLog
        {
            // GetCurrentMethod here is the property getter, so DeclaringType names this control
            // class for the logger.
            get { return m_UserLog ?? (m_UserLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)); }
        }
        private void Features_dataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            int rowIndex = e.RowIndex;
            int columnIndex = e.ColumnIndex;
        }

        private void Features_dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // These are the Index values of ModifyerOperand and ModifyerTextValue from the
            // designer's AddRange order (ExpandColumn is 0). Index does not change when the user
            // reorders columns, because reordering changes DisplayIndex only.
            int operandColumnIndex = 6;
            int valueColumnIndex = 7;
            int rowIndex = e.RowIndex;
            // A row index of -1 is the header row, so header changes are skipped.
            if (rowIndex >= 0 && (e.ColumnIndex == operandColumnIndex || e.ColumnIndex == valueColumnIndex))
            {
                double val;
                // Text that does not parse leaves val at 0. So "/" with "0" or with "abc" turns
                // red, while "/" with "2" and "*" with "0" stay black.
                double.TryParse(Features_dataGridView.Rows[rowIndex].Cells[valueColumnIndex].Value.ToString(), out val);
                // A new style replaces the cell's whole style each time and resets the background
                // to white.
                DataGridViewCellStyle style = new DataGridViewCellStyle();
                style.BackColor = System.Drawing.Color.White;
                if (Features_dataGridView.Rows[rowIndex].Cells[operandColumnIndex].Value.ToString() == "/" && val == 0)
                {
                    style.ForeColor = System.Drawing.Color.Red;
                } else
                {
                    style.ForeColor = System.Drawing.Color.Black;
                }
                Features_dataGridView.Rows[rowIndex].Cells[valueColumnIndex].Style = style;
            }
        }

        /// <summary>
        /// The components container also owns QTFeatureBindingSource, which was created with it, so
        /// disposing the container disposes the binding source too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuantityTakeoffFeaturesControl));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.Features_dataGridView = new System.Windows.Forms.DataGridView();
            this.QTFeatureBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ExpandColumn = new System.Windows.Forms.DataGridViewButtonColumn();
            this.doSumDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.featureDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.parentDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.noOfInstancesDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.summationTypeDataGridViewComboBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ModifyerOperand = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ModifyerTextValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.Features_dataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QTFeatureBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // Features_dataGridView
            // 
            this.Features_dataGridView.AllowUserToAddRows = false;
            this.Features_dataGridView.AllowUserToDeleteRows = false;
            this.Features_dataGridView.AllowUserToOrderColumns = true;
            this.Features_dataGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this.Features_dataGridView, "Features_dataGridView");
            this.Features_dataGridView.AutoGenerateColumns = false;
            this.Features_dataGridView.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.Features_dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Features_dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ExpandColumn,
            this.doSumDataGridViewCheckBoxColumn,
            this.featureDataGridViewTextBoxColumn,
            this.parentDataGridViewTextBoxColumn,
            this.noOfInstancesDataGridViewTextBoxColumn,
            this.summationTypeDataGridViewComboBoxColumn,
            this.ModifyerOperand,
            this.ModifyerTextValue});
            this.Features_dataGridView.DataSource = this.QTFeatureBindingSource;
            this.Features_dataGridView.Name = "Features_dataGridView";
            this.Features_dataGridView.RowHeadersVisible = false;
            this.Features_dataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Features_dataGridView_CellClick);
            this.Features_dataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.Features_dataGridView_CellValueChanged);
            this.Features_dataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.Features_dataGridView_DataError);
            // 
            // QTFeatureBindingSource
            // 
            this.QTFeatureBindingSource.DataSource = typeof(Cyvovo.Novapoint.Extensions.Design.Tools.QTFeature);
            // 
            // ExpandColumn
            // 
            this.ExpandColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ExpandColumn.DefaultCellStyle = dataGridViewCellStyle2;
            this.ExpandColumn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.ExpandColumn, "ExpandColumn");
            this.ExpandColumn.Name = "ExpandColumn";
            this.ExpandColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ExpandColumn.Text = "+";
            this.ExpandColumn.UseColumnTextForButtonValue = true;
            // 
            // doSumDataGridViewCheckBoxColumn
            // 
            this.doSumDataGridViewCheckBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.doSumDataGridViewCheckBoxColumn.DataPropertyName = "DoSum";
            resources.ApplyResources(this.doSumDataGridViewCheckBoxColumn, "doSumDataGridViewCheckBoxColumn");
            this.doSumDataGridViewCheckBoxColumn.Name = "doSumDataGridViewCheckBoxColumn";
            // 
            // featureDataGridViewTextBoxColumn
            // 
            this.featureDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.featureDataGridViewTextBoxColumn.DataPropertyName = "Feature";
            resources.ApplyResources(this.featureDataGridViewTextBoxColumn, "featureDataGridViewTextBoxColumn");
            this.featureDataGridViewTextBoxColumn.Name = "featureDataGridViewTextBoxColumn";
            // 
            // parentDataGridViewTextBoxColumn
            // 
            this.parentDataGridViewTextBoxColumn.DataPropertyName = "Parent";
            resources.ApplyResources(this.parentDataGridViewTextBoxColumn, "parentDataGridViewTextBoxColumn");
            this.parentDataGridViewTextBoxColumn.Name = "parentDataGridViewTextBoxColumn";
            // 
            // noOfInstancesDataGridViewTextBoxColumn
            // 
            this.noOfInstancesDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.noOfInstancesDataGridViewTextBoxColumn.DataPropertyName = "NoOfInstances";
            resources.ApplyResources(this.noOfInstancesDataGridViewTextBoxColumn, "noOfInstancesDataGridViewTextBoxColumn");
            this.noOfInstancesDataGridViewTextBoxColumn.Name = "noOfInstancesDataGridViewTextBoxColumn";
            // 
            // summationTypeDataGridViewComboBoxColumn
            // 
            this.summationTypeDataGridViewComboBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.summationTypeDataGridViewComboBoxColumn.DataPropertyName = "SummationType";
            this.summationTypeDataGridViewComboBoxColumn.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.summationTypeDataGridViewComboBoxColumn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.summationTypeDataGridViewComboBoxColumn, "summationTypeDataGridViewComboBoxColumn");
            this.summationTypeDataGridViewComboBoxColumn.Name = "summationTypeDataGridViewComboBoxColumn";
            this.summationTypeDataGridViewComboBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // ModifyerOperand
            // 
            this.ModifyerOperand.DataPropertyName = "ModifyerOperand";
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ModifyerOperand.DefaultCellStyle = dataGridViewCellStyle3;
            this.ModifyerOperand.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.ModifyerOperand.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            resources.ApplyResources(this.ModifyerOperand, "ModifyerOperand");
            this.ModifyerOperand.Items.AddRange(new object[] {
            " ",
            "+",
            "-",
            "*",
            "/"});
            this.ModifyerOperand.Name = "ModifyerOperand";
            this.ModifyerOperand.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ModifyerOperand.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ModifyerTextValue
            // 
            this.ModifyerTextValue.DataPropertyName = "ModifyerTextValue";
            resources.ApplyResources(this.ModifyerTextValue, "ModifyerTextValue");
            this.ModifyerTextValue.Name = "ModifyerTextValue";
            // 
            // QuantityTakeoffFeaturesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.Features_dataGridView);
            this.Name = "QuantityTakeoffFeaturesControl";
            ((System.ComponentModel.ISupportInitialize)(this.Features_dataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QTFeatureBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
