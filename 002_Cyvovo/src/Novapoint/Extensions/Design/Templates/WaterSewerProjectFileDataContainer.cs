/*
 * Uses the plain design project section handler, with DesignProjectFileInfo as default data, but
 * applies the data through WaterSewerProjectFileApplier.
 */
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    public class WaterSewerProjectFileDataContainer : DataContainerBase
    {
        #region Initialize

        public WaterSewerProjectFileDataContainer() : base(new DesignProjectFileSectionHandler(), new WaterSewerProjectFileApplier()) { }
        #endregion

        #region Overriden methods

        protected override object CreateDefaultData() {
            return new DesignProjectFileInfo();
        }

        #endregion
    }
}
