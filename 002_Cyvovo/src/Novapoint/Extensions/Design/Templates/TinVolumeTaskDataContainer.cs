/*
 * Pairs TinVolumeTaskSectionHandler with TinVolumeTaskApplier, so section data is applied as a TIN
 * volume task; a new TinVolumeTaskInfo with default property values serves as the default data.
 */
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;
using System.Diagnostics.CodeAnalysis;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    public class TinVolumeTaskDataContainer : DataContainerBase
    {
        #region Constructors

        public TinVolumeTaskDataContainer() :
            base(new TinVolumeTaskSectionHandler(), new TinVolumeTaskApplier())
        {
        }

        #endregion

        #region DataContainerBase Implementation

        protected override object CreateDefaultData()
        {
            TinVolumeTaskInfo volTaskInfo = new TinVolumeTaskInfo();
            
            return volTaskInfo;
        }
        #endregion
    }
}
