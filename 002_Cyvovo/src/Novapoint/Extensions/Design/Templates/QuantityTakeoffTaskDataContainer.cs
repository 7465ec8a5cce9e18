/*
 * Binds QuantityTakeoffTaskSectionHandler to QuantityTakeoffTaskApplier and supplies, as default
 * data, an empty QuantityTakeoffTaskDefinitions with no definitions and an empty task type.
 */
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    public class QuantityTakeoffTaskDataContainer : DataContainerBase
    {
        #region Initialize
        public QuantityTakeoffTaskDataContainer() : base(new QuantityTakeoffTaskSectionHandler(), new QuantityTakeoffTaskApplier()) { }
        #endregion

        #region Overriden methods

        protected override object CreateDefaultData() {
            return new QuantityTakeoffTaskDefinitions();
        }

        #endregion
    }
}
