// Stands in for DevExpress: a page (tab) of a ribbon: its groups.
using System.ComponentModel;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPage : Component
    {
        private string m_text = string.Empty;
        private bool m_visible = true;

        public RibbonPage()
        {
            Groups = new RibbonPageGroupCollection(this);
            ImageOptions = new BarItemImageOptions();
            Appearance = new AppearanceObject();
        }

        public RibbonPage(string text) : this()
        {
            m_text = text;
        }

        public string Name { get; set; }

        public object Tag { get; set; }

        public string Text
        {
            get { return m_text; }
            set { m_text = value ?? string.Empty; Ribbon?.LayoutChanged(); }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; Ribbon?.LayoutChanged(); }
        }

        public RibbonPageGroupCollection Groups { get; private set; }

        public BarItemImageOptions ImageOptions { get; private set; }

        public AppearanceObject Appearance { get; private set; }

        /// <summary>The category that holds the page.</summary>
        public RibbonPageCategory Category { get; internal set; }

        public bool IsInDefaultCategory
        {
            get { return Category != null && Category.IsDefaultCategory; }
        }

        public RibbonControl Ribbon
        {
            get { return Category?.Ribbon; }
        }
    }
}
