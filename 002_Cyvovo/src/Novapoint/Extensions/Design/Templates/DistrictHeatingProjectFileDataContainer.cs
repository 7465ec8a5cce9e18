/*
 * Pairs the design project file section handler with DistrictHeatingProjectFileApplier, so section
 * data read from a template is applied through that applier; an empty DesignProjectFileInfo is the
 * default data.
 */
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    public class DistrictHeatingProjectFileDataContainer : DataContainerBase
    {
        #region Constructors

        public DistrictHeatingProjectFileDataContainer()
            : base(new DesignProjectFileSectionHandler(), new DistrictHeatingProjectFileApplier())
        {
        }

        #endregion

        #region DataContainerBase implementation

        protected override object CreateDefaultData()
        {
            return new DesignProjectFileInfo();
        }
        #endregion
    }
}
