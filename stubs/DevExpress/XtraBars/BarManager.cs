// Stands in for DevExpress: owns the bars and items of a form and shows the bars in its dock controls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public class BarManager : Component, ISupportInitialize
    {
        private readonly ToolTipController m_toolTipController = new ToolTipController();
        private int m_initCount;

        public BarManager()
        {
            Bars = new BarCollection(this);
            DockControls = new BarDockControls(this);
            Items = new BarManagerItemCollection(this);
            RepositoryItems = new RepositoryItemCollection();
        }

        public BarManager(IContainer container) : this()
        {
            container?.Add(this);
        }

        public BarCollection Bars { get; private set; }

        public BarDockControls DockControls { get; private set; }

        public BarManagerItemCollection Items { get; private set; }

        public RepositoryItemCollection RepositoryItems { get; private set; }

        /// <summary>The form or control whose dock controls show the bars.</summary>
        public Control Form { get; set; }

        public int MaxItemId { get; set; }

        public bool AllowCustomization { get; set; } = true;

        public bool AllowQuickCustomization { get; set; } = true;

        public bool ShowScreenTipsInMenus { get; set; }

        public bool UseAltKeyForMenu { get; set; } = true;

        /// <summary>The link under the mouse pointer, if any.</summary>
        public BarItemLink HighlightedLink { get; internal set; }

        public int GetNewItemId()
        {
            return MaxItemId++;
        }

        public ToolTipController GetToolTipController()
        {
            return m_toolTipController;
        }

        public void BeginInit()
        {
            m_initCount++;
        }

        public void EndInit()
        {
            if (m_initCount > 0) m_initCount--;
            LayoutChanged();
        }

        /// <summary>Shows every bar again in the dock control of its side.</summary>
        internal void LayoutChanged()
        {
            if (m_initCount > 0) return;
            foreach (var dock in DockControls) dock.ShowBars(Bars.Where(b => b.DockStyle == dock.BarDockStyle));
        }
    }
}
