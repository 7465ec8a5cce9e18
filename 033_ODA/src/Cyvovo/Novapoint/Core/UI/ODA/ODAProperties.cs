/*
 * Property panel built from a DevExpress property grid with a description strip under it, showing
 * whichever BaseProperty is assigned to Object. Assigning Object rebinds the grid at once and sets
 * its caption from the object's Type. The constructor must call InitializeComponent before
 * SetupStyles, because SetupStyles configures the grid that InitializeComponent creates.
 */
namespace Cyvovo.Novapoint.Core.UI.ODA
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraVerticalGrid;
    using DevExpress.XtraVerticalGrid.Rows;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Windows.Forms;

    public class ODAProperties : UserControl
    {
        /// <summary>
        /// DisposeManaged disposes this container only when it is non-null.
        /// </summary>
        private Container components = null;
        private PropertyGridControl propGridControl;
        private PropertyDescriptionControl propDescControl;
        private BaseProperty m_object;

        public ODAProperties()
        {
            bool flag = false;
            try
            {
                this.InitializeComponent();
                this.SetupStyles();
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// The setter calls Update, so assigning null throws when Update reads Type.
        /// </summary>
        public BaseProperty Object
        {
            get
            {
                return this.m_object;
            }
            set
            {
                this.m_object = value;
                this.Update();
            }
        }

        private void DisposeManaged()
        {
            Container container = this.components;
            if (container != null)
            {
                container.Dispose();
            }
        }

        /// <summary>
        /// Sets the caption from Type and then binds the object, so caption and rows describe the
        /// same instance.
        /// </summary>
        protected void Update()
        {
            PropertyGridControl control = this.propGridControl;
            string type = this.m_object.Type;
            control.Caption = type;
            this.propGridControl.SelectedObject = this.m_object;
        }

        protected void SetupStyles()
        {
            // The caption shows the bound object's Type. Read-only row appearance applies because
            // every property on the shown property classes is marked ReadOnly(true).
            this.propGridControl.OptionsView.ShowCaption = true;
            this.propGridControl.OptionsView.LevelIndent = 0;
            this.propGridControl.OptionsView.AllowReadOnlyRowAppearance = DefaultBoolean.True;
            RepositoryItemTextEdit item = new RepositoryItemTextEdit();
            RepositoryItemColorPickEdit edit2 = new RepositoryItemColorPickEdit();
            edit2.BeginInit();
            // Color rows show the color as integer text with the text editor hidden and the swatch
            // centered.
            edit2.ColorText = ColorText.Integer;
            edit2.ColorAlignment = HorzAlignment.Center;
            edit2.TextEditStyle = TextEditStyles.HideTextEditor;
            edit2.Name = "RepositoryItemColorEdit";
            edit2.EndInit();
            item.BeginInit();
            item.AutoHeight = false;
            // "0.####" shows up to four decimals and drops trailing zeros: 1.0 shows as "1" and
            // 3.14159 as "3.1416".
            item.DisplayFormat.FormatString = "0.####";
            item.DisplayFormat.FormatType = FormatType.Numeric;
            item.EditFormat.FormatString = "0.####";
            item.EditFormat.FormatType = FormatType.Numeric;
            item.Name = "RepositoryItemNumberEdit";
            item.EndInit();
            // Each repository item is registered twice: as the default editor for its value type,
            // so every double row uses item and every Color row uses edit2, and in the grid's
            // RepositoryItems collection.
            List<DefaultEditor> list = new List<DefaultEditor>();
            list.Add(new DefaultEditor(typeof(double), item));
            list.Add(new DefaultEditor(typeof(Color), edit2));
            List<RepositoryItem> list2 = new List<RepositoryItem>();
            list2.Add(item);
            list2.Add(edit2);
            PGridDefaultEditors defaultEditors = this.propGridControl.DefaultEditors;
            DefaultEditor[] collection = list.ToArray();
            defaultEditors.AddRange(collection);
            RepositoryItemCollection repositoryItems = this.propGridControl.RepositoryItems;
            RepositoryItem[] items = list2.ToArray();
            repositoryItems.AddRange(items);
        }

        /// <summary>
        /// The Fill grid is added before the Bottom description control. WinForms docks children
        /// from the last added to the first, so the description strip takes its bottom space first
        /// and the grid fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.AutoScaleMode = AutoScaleMode.Font;
            PropertyGridControl control = new PropertyGridControl();
            this.propGridControl = control;
            control.BeginInit();
            this.propGridControl.Dock = DockStyle.Fill;
            PropertyDescriptionControl control2 = new PropertyDescriptionControl();
            this.propDescControl = control2;
            control2.Dock = DockStyle.Bottom;
            this.propDescControl.PropertyGrid = this.propGridControl;
            base.Controls.Add(this.propGridControl);
            base.Controls.Add(this.propDescControl);
            this.propGridControl.EndInit();
        }

        [HandleProcessCorruptedStateExceptions]
        protected unsafe override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
