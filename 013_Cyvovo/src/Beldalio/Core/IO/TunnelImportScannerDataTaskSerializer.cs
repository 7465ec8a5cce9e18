using System.Drawing;

using Cyvovo.Core.UI.Utils;
using Cyvovo.Core;
using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Core.IO
{
    /// <summary>
    /// A class to serialize and deserialize the tunnel import ScannerData task
    /// </summary>
    public class TunnelImportScannerDataTaskSerializer : CalculationBasisTaskSerializerBase
    {
        /// <summary>
        /// The xml tag matching the TunnelImportScannerDataTaskSerializer class
        /// </summary>
        public const string TAG = "TunnelImportScannerData";

        #region tasktype definition

        /// <summary>
        /// Initializes a new instance of the TunnelImportScannerDataTaskSerializer class.
        /// </summary>
        public TunnelImportScannerDataTaskSerializer()
            : base(CreateTaskTypeDefinition(), false)
        {
        }

        /// <summary>
        /// Create the task type definition
        /// </summary>
        private static TaskTypeDefinition CreateTaskTypeDefinition()
        {

            // The icon is built from the embedded SVG at 16 by 16 pixels each time a definition is
            // created.
            System.Drawing.Image TaskTypeTunnelScanData25 = Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create()
            .ConvertSvgToBitmap_FromResource("PriveLiaScanData_svg", ConfigurationResources.PriveLiaScanData_svg, 16, 16);

            // No version argument is passed, unlike the other task types here; the only property
            // is the tunnel link.
            return new TaskTypeDefinition(
                TAG,
                Resources.TunnelImportScannerDataTaskSerializer_NAME,
                Resources.TunnelImportScannerDataTaskSerializer_DESCRIPTION,
                TaskTypeTunnelScanData25, ConfigurationResources.PriveLiaScanData_svg,
                new[]
                    {
                        m_ConnectedTunnelTaskPropDef
                    });
        }

        #endregion tasktype definition

        #region task relations properties

        /// <summary>
        /// Gets or sets the TaskId of the connected tunnel task.
        /// </summary>
        public int TunnelTaskReference
        {
            get
            {
                // The same property key as the tunnel geology task's tunnel link, so both store
                // the connected tunnel under one name.
                return this.GetSingleTaskRelationProperty(m_ConnectedTunnelTaskPropDef);
            }
            set
            {
                this.SetSingleTaskRelationProperty(m_ConnectedTunnelTaskPropDef, value);
            }
        }

        #endregion task relations properties

        #region task properties

        /// <summary>
        /// ConnectedTunnelTask Task Property definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ConnectedTunnelTaskPropDef = new TaskPropertyDefinition("ConnectedTunnelTask", Resources.ConnectedTunnelTask_PROPERTY_CAPTION, Resources.ConnectedTunnelTask_PROPERTY_DESCRIPTION, TaskPropertyType.TaskRelationStrongSingle, true);

        #endregion task properties
    }
}
