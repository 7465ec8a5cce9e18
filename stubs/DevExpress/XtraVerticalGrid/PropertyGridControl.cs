// Stands in for DevExpress: a property grid: a row per property of the object shown, with the rows' captions, in the rows'
// order, shown and edited in a Windows Forms property grid.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
    public class PropertyGridControl : Control, ISupportInitialize
    {
        private readonly PropertyGrid m_grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };
        private readonly Label m_caption = new Label { Dock = DockStyle.Top, Visible = false };
        private readonly List<BaseRow> m_rows = new List<BaseRow>();
        private object m_selectedObject;
        private int m_initCount;

        public PropertyGridControl()
        {
            OptionsBehavior = new PGridOptionsBehavior();
            OptionsMenu = new VGridOptionsMenu();
            OptionsView = new PGridOptionsView();
            DefaultEditors = new PGridDefaultEditors();
            RepositoryItems = new RepositoryItemCollection();
            m_grid.SelectedGridItemChanged += (s, e) => FocusedRowChanged?.Invoke(this, EventArgs.Empty);
            m_grid.PropertyValueChanged += (s, e) => CellValueChanged?.Invoke(this, EventArgs.Empty);
            Controls.Add(m_grid);
            Controls.Add(m_caption);
        }

        public PGridOptionsBehavior OptionsBehavior { get; private set; }

        public VGridOptionsMenu OptionsMenu { get; private set; }

        public PGridOptionsView OptionsView { get; private set; }

        /// <summary>
        /// Only stored in this stub: nothing here reads it, unlike DevExpress, which edits each
        /// property of a listed type with that type's editor.
        /// </summary>
        public PGridDefaultEditors DefaultEditors { get; private set; }

        public RepositoryItemCollection RepositoryItems { get; private set; }

        /// <summary>
        /// TreeButtonStyle and BorderStyle are only stored in this stub; unlike DevExpress, setting
        /// them does not change how the control is drawn.
        /// </summary>
        public TreeButtonStyle TreeButtonStyle { get; set; }

        public BorderStyles BorderStyle { get; set; }

        public string Caption
        {
            get { return m_caption.Text; }
            set { m_caption.Text = value; }
        }

        /// <summary>The rows of the object shown.</summary>
        public IList<BaseRow> Rows
        {
            get { return m_rows; }
        }

        /// <summary>The description of the focused row.</summary>
        public string FocusedRowDescription
        {
            get { return m_grid.SelectedGridItem?.PropertyDescriptor?.Description; }
        }

        public event EventHandler DataSourceChanged;

        /// <summary>
        /// Raised with EventArgs.Empty in this stub, unlike DevExpress, whose FocusedRowChanged
        /// handler gets the newly and previously focused rows.
        /// </summary>
        public event EventHandler FocusedRowChanged;

        /// <summary>
        /// Raised with EventArgs.Empty in this stub, unlike DevExpress, whose CellValueChanged
        /// handler gets the changed row and its new value.
        /// </summary>
        public event EventHandler CellValueChanged;

        public event CustomPropertyDescriptorsEventHandler CustomPropertyDescriptors;

        public object SelectedObject
        {
            get { return m_selectedObject; }
            set
            {
                m_selectedObject = value;
                BuildRows();
                DataSourceChanged?.Invoke(this, EventArgs.Empty);
                Show();
            }
        }

        public void BeginInit()
        {
            m_initCount++;
        }

        public void EndInit()
        {
            if (m_initCount > 0 && --m_initCount == 0) Show();
        }

        public void RetrieveFields()
        {
            BuildRows();
            Show();
        }

        private PropertyDescriptorCollection Properties(object source)
        {
            var properties = TypeDescriptor.GetProperties(source, new Attribute[] { BrowsableAttribute.Yes });
            var e = new CustomPropertyDescriptorsEventArgs(source, properties);
            CustomPropertyDescriptors?.Invoke(this, e);
            return e.Properties ?? properties;
        }

        private void BuildRows()
        {
            m_rows.Clear();
            if (m_selectedObject == null) return;
            foreach (PropertyDescriptor p in Properties(m_selectedObject))
            {
                var row = new PGridEditorRow { Name = p.Name };
                row.Properties.Caption = p.DisplayName;
                row.Properties.FieldName = p.Name;
                row.Properties.ReadOnly = p.IsReadOnly;
                object value = null;
                try { value = p.GetValue(m_selectedObject); } catch (Exception) { }
                row.Properties.Value = value;
                if (value != null && p.Converter != null && p.Converter.GetPropertiesSupported())
                {
                    foreach (PropertyDescriptor c in p.Converter.GetProperties(value) ?? new PropertyDescriptorCollection(null))
                    {
                        var child = new PGridEditorRow { Name = c.Name };
                        child.Properties.Caption = c.DisplayName;
                        child.Properties.FieldName = p.Name + "." + c.Name;
                        row.ChildRows.Add(child);
                    }
                }
                m_rows.Add(row);
            }
        }

        private void Show()
        {
            if (m_initCount > 0) return;
            m_caption.Visible = OptionsView.ShowCaption && !string.IsNullOrEmpty(m_caption.Text);
            m_grid.PropertySort = OptionsBehavior.PropertySort == PropertySort.NoSort ? System.Windows.Forms.PropertySort.NoSort
                : OptionsBehavior.PropertySort == PropertySort.Alphabetical ? System.Windows.Forms.PropertySort.Alphabetical : System.Windows.Forms.PropertySort.CategorizedAlphabetical;
            m_grid.Font = Font;
            // OptionsBehavior.Editable is not applied, so writable properties stay editable here
            // even when it is false, unlike DevExpress, where false stops editing in the grid.
            m_grid.SelectedObject = m_selectedObject == null ? null : new RowsDescriptor(m_selectedObject, Properties(m_selectedObject), m_rows);
        }

        /// <summary>The object shown, with its properties named and ordered as the rows.</summary>
        private class RowsDescriptor : CustomTypeDescriptor
        {
            private readonly object m_target;
            private readonly PropertyDescriptorCollection m_properties;

            public RowsDescriptor(object target, PropertyDescriptorCollection properties, IList<BaseRow> rows)
                : base(TypeDescriptor.GetProvider(target).GetTypeDescriptor(target))
            {
                m_target = target;
                var shown = new List<PropertyDescriptor>();
                foreach (var row in rows)
                {
                    var p = properties.Find(row.Properties.FieldName, false);
                    if (p != null && row.Visible) shown.Add(new CaptionedProperty(p, row.Properties.Caption));
                }
                m_properties = new PropertyDescriptorCollection(shown.ToArray());
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                return m_properties;
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                return m_properties;
            }

            public override object GetPropertyOwner(PropertyDescriptor pd)
            {
                return m_target;
            }
        }

        private class CaptionedProperty : PropertyDescriptor
        {
            private readonly PropertyDescriptor m_inner;
            private readonly string m_caption;

            public CaptionedProperty(PropertyDescriptor inner, string caption) : base(inner)
            {
                m_inner = inner;
                m_caption = caption;
            }

            public override string DisplayName
            {
                get { return m_caption ?? m_inner.DisplayName; }
            }

            public override Type ComponentType
            {
                get { return m_inner.ComponentType; }
            }

            public override bool IsReadOnly
            {
                get { return m_inner.IsReadOnly; }
            }

            public override Type PropertyType
            {
                get { return m_inner.PropertyType; }
            }

            public override bool CanResetValue(object component)
            {
                return m_inner.CanResetValue(component);
            }

            public override object GetValue(object component)
            {
                return m_inner.GetValue(component);
            }

            public override void ResetValue(object component)
            {
                m_inner.ResetValue(component);
            }

            public override void SetValue(object component, object value)
            {
                m_inner.SetValue(component, value);
            }

            public override bool ShouldSerializeValue(object component)
            {
                return m_inner.ShouldSerializeValue(component);
            }
        }
    }
}
