// Stands in for DevExpress: a tab control; changing its page raises SelectedPageChanged.
using System;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl
    {
        private XtraTabPage m_previous;

        public XtraTabControl()
        {
            SelectedIndexChanged += (s, e) =>
            {
                var page = SelectedPage;
                SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(m_previous, page));
                m_previous = page;
            };
        }

        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();

        public XtraTabPage SelectedTabPage
        {
            get { return SelectedPage; }
            set { SelectedTab = value; }
        }

        private XtraTabPage SelectedPage
        {
            get { return SelectedTab as XtraTabPage; }
        }

        /// <summary>False hides the tab headers.</summary>
        public DefaultBoolean ShowTabHeader
        {
            // Setting True reads back as Default in this stub, while DevExpress returns the value
            // that was set.
            get { return Appearance == TabAppearance.Normal ? DefaultBoolean.Default : DefaultBoolean.False; }
            set
            {
                if (value == DefaultBoolean.False)
                {
                    Appearance = TabAppearance.FlatButtons;
                    ItemSize = new System.Drawing.Size(0, 1);
                    SizeMode = TabSizeMode.Fixed;
                }
                else
                {
                    Appearance = TabAppearance.Normal;
                    SizeMode = TabSizeMode.Normal;
                }
            }
        }

        public event TabPageChangedEventHandler SelectedPageChanged;

        /// <summary>The pages, each added by its text.</summary>
        public new XtraTabPageCollection TabPages
        {
            get { return new XtraTabPageCollection(this); }
        }
    }
}
