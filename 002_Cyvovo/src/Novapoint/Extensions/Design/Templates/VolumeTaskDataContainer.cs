/*
 * Pairs VolumeTaskSectionHandler with VolumeTaskApplier, so an InputTaskType section read from a
 * template is applied as a volume calculation task; a new VolumeTaskInfo is the default data.
 */
using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;
using System.Diagnostics.CodeAnalysis;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Misc;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    public class VolumeTaskDataContainer : DataContainerBase
    {
        #region Constructors

        public VolumeTaskDataContainer() :
            base(new VolumeTaskSectionHandler(), new VolumeTaskApplier())
        {
        }

        #endregion

        #region DataContainerBase Implementation

        protected override object CreateDefaultData()
        {
            var volTaskInfo = new VolumeTaskInfo();
            
            return volTaskInfo;
        }
        #endregion
    }
}
