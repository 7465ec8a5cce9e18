// Stands in for DevExpress: the ribbon skin of a look; it answers the skin name the look keeps.
using DevExpress.LookAndFeel;

namespace DevExpress.Skins
{
    public class RibbonSkins
    {
        public static string GetSkin(UserLookAndFeel lookAndFeel)
        {
            return (lookAndFeel ?? UserLookAndFeel.Default).SkinName;
        }
    }
}
