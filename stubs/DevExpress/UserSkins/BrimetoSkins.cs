// Stands in for DevExpress: the program's own skin assembly ("Quadri 2020"); the start registers its assembly with the skin register.
namespace DevExpress.UserSkins
{
    public class BrimetoSkins
    {
        public const string SkinName = "Quadri 2020";
    }
}
