// Stands in for DevExpress: a tab of a backstage view: pressing it shows its content control.
namespace DevExpress.XtraBars.Ribbon
{
    public class BackstageViewTabItem : BackstageViewItemBase
    {
        public BackstageViewClientControl ContentControl { get; set; }

        public bool Selected
        {
            get { return Backstage != null && Backstage.SelectedTab == this; }
            set { if (value && Backstage != null) Backstage.SelectedTab = this; }
        }

        public override void PerformClick()
        {
            if (!Enabled) return;
            if (Backstage != null) Backstage.SelectedTab = this;
            base.PerformClick();
        }
    }
}
