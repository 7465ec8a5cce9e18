/*
 * Binds the design project section handler, which reads and writes the XML, to
 * DesignProjectFileApplier, and supplies an empty DesignProjectFileInfo as default data.
 */
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    public class DesignProjectFileDataContainer : DataContainerBase
    {
        #region Initialize

        public DesignProjectFileDataContainer() : base(new DesignProjectFileSectionHandler(), new DesignProjectFileApplier()) { }
        #endregion

        #region Overriden methods

        protected override object CreateDefaultData() {
            return new DesignProjectFileInfo();
        }

        #endregion
    }
}
