/*
 * Points m_codelist at structure.BaseCodeList.ProfileSectorBoundary and sets the inherited
 * bCompulsory flag on.
 */
namespace PriveLia.RockSupport
{
    public class ProfileBoundaryConverter : CodeListConverter
    {
        public ProfileBoundaryConverter()
        {
            this.m_codelist = structure.BaseCodeList.ProfileSectorBoundary;
            this.bCompulsory = true;
        }
    }
}
