/*
 * Binds the land use planning section handler, which also reads plan standards, to
 * LandUsePlanningProjectFileApplier, and supplies an empty LandUsePlanningProjectFileInfo as
 * default data.
 */
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    public class LandUsePlanningProjectFileDataContainer : DataContainerBase
    {
        #region Initialize

        public LandUsePlanningProjectFileDataContainer() : base(new LandUsePlanningProjectFileSectionHandler(), new LandUsePlanningProjectFileApplier()) { }
        #endregion

        #region Overriden methods

        protected override object CreateDefaultData() {
            return new LandUsePlanningProjectFileInfo();
        }

        #endregion
    }
}
