// Stands in for DevExpress: the key tips shown over a backstage view's items; it keeps whether they are shown.
namespace DevExpress.XtraBars.Ribbon
{
    public class KeyTipManager
    {
        public bool Shown { get; private set; }

        public void ShowKeyTips()
        {
            Shown = true;
        }

        public void HideKeyTips()
        {
            Shown = false;
        }
    }
}
