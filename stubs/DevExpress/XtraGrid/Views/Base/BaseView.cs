// Stands in for DevExpress: a view of a grid control's data.
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        private GridControl m_gridControl;
        private int m_updateCount;

        public BaseView()
        {
            Appearance = new ViewAppearances();
        }

        public string Name { get; set; }

        public object Tag { get; set; }

        /// <summary>The kind of view, as a registrator names it.</summary>
        protected virtual string ViewName
        {
            get { return GetType().Name; }
        }

        public GridControl GridControl
        {
            get { return m_gridControl; }
            set
            {
                m_gridControl = value;
                if (value != null && !value.ViewCollection.Contains(this)) value.ViewCollection.Add(this);
            }
        }

        public ViewAppearances Appearance { get; private set; }

        public BorderStyles BorderStyle { get; set; }

        /// <summary>The editor open in a cell, if any.</summary>
        public BaseEdit ActiveEditor
        {
            get { return GridControl?.ActiveEditor; }
        }

        public bool IsEditing
        {
            get { return ActiveEditor != null; }
        }

        public event BaseContainerValidateEditorEventHandler ValidatingEditor;

        public event EventHandler Click;

        public event EventHandler DoubleClick;

        public event System.Windows.Forms.KeyEventHandler KeyDown;

        public event System.Windows.Forms.MouseEventHandler MouseDown;

        public event System.Windows.Forms.MouseEventHandler MouseUp;

        public virtual void ShowEditor()
        {
            GridControl?.ShowEditor();
        }

        public virtual void HideEditor()
        {
            GridControl?.HideEditor();
        }

        /// <summary>Takes the open editor's value into its cell; false when it does not pass validation.</summary>
        public virtual bool PostEditor()
        {
            return GridControl == null || GridControl.PostEditor();
        }

        /// <summary>The look of the view's parts (its editors take it).</summary>
        protected DevExpress.LookAndFeel.UserLookAndFeel ElementsLookAndFeel
        {
            get { return GridControl?.LookAndFeel ?? DevExpress.LookAndFeel.UserLookAndFeel.Default; }
        }

        /// <summary>Draws a row again.</summary>
        public void InvalidateRow(int rowHandle)
        {
            if (this is ColumnView view) GridControl?.RefreshRow(view, rowHandle);
        }

        public void CloseEditor()
        {
            if (PostEditor()) HideEditor();
        }

        public void ActivateEditor()
        {
            ShowEditor();
        }

        public void BeginUpdate()
        {
            m_updateCount++;
        }

        public void EndUpdate()
        {
            if (m_updateCount > 0 && --m_updateCount == 0) DataChanged();
        }

        public void BeginDataUpdate()
        {
            BeginUpdate();
        }

        public void EndDataUpdate()
        {
            EndUpdate();
        }

        protected bool IsUpdating
        {
            get { return m_updateCount > 0; }
        }

        public virtual void BeginInit()
        {
            BeginUpdate();
        }

        public virtual void EndInit()
        {
            EndUpdate();
        }

        /// <summary>Reads the data again and shows it.</summary>
        public virtual void RefreshData()
        {
            DataChanged();
        }

        /// <summary>Shows the columns and rows again.</summary>
        public virtual void LayoutChanged()
        {
            if (!IsUpdating) GridControl?.ShowView(this, true);
        }

        internal virtual void DataChanged()
        {
            if (!IsUpdating) GridControl?.ShowView(this, false);
        }

        internal bool RaiseValidatingEditor(BaseContainerValidateEditorEventArgs e)
        {
            ValidatingEditor?.Invoke(this, e);
            return e.Valid;
        }

        internal void RaiseClick() { Click?.Invoke(this, EventArgs.Empty); }

        internal void RaiseDoubleClick() { DoubleClick?.Invoke(this, EventArgs.Empty); }

        internal void RaiseKeyDown(System.Windows.Forms.KeyEventArgs e) { KeyDown?.Invoke(this, e); }

        internal void RaiseMouseDown(System.Windows.Forms.MouseEventArgs e) { MouseDown?.Invoke(this, e); }

        internal void RaiseMouseUp(System.Windows.Forms.MouseEventArgs e) { MouseUp?.Invoke(this, e); }

        internal string Kind
        {
            get { return ViewName; }
        }
    }
}
