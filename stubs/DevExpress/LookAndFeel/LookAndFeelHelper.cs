// Stands in for DevExpress: tells the controls that the default look has changed.
namespace DevExpress.LookAndFeel
{
    public class LookAndFeelHelper
    {
        public static void ForceDefaultLookAndFeelChanged()
        {
            UserLookAndFeel.Default.SetSkinStyle(UserLookAndFeel.Default.SkinName);
        }
    }
}
