// Stands in for DevExpress: the extra skins; registering them adds their assembly to the skin register.
using DevExpress.Skins;

namespace DevExpress.UserSkins
{
    public class BonusSkins
    {
        public static void Register()
        {
            SkinManager.Default.RegisterAssembly(typeof(BonusSkins).Assembly);
        }
    }
}
