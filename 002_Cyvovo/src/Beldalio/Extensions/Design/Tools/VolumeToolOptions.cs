/*
 * Holds the settings of a volume calculation on top of the shared quantity takeoff options:
 * surface geometry method, selected and minimum grid sizes, a user-defined segmentation file, a
 * definition group and a feature selection. Most setters skip assignment when the value is
 * unchanged and otherwise call NotifyChange so listeners hear of edits. Reset restores defaults
 * inside BeginUpdate/EndUpdate, writing the method fields directly so they raise no separate
 * notifications.
 */
using log4net;
using System.Reflection;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.Design.Tools;

namespace Cyvovo.Beldalio.Extensions.Design.Tools
{
    public class VolumeToolOptions : QuantityTakeoffBaseOptions
    {
        public VolumeToolOptions()
        {
            // Only the geometry type gets a value here; the grid sizes and other defaults come
            // from Reset.
            m_MethodSurfaceGeometryType = SurfaceGeometryType.SigradGeometryTypeMany;
        }

        #region Members

        private static ILog m_Log;

        #endregion

        #region Properties

        /// <summary>
        /// Equal values return early, so reassigning the current geometry type raises no change
        /// notification.
        /// </summary>
        public SurfaceGeometryType MethodSurfaceGeometryType
        {
            get { return m_MethodSurfaceGeometryType; }
            set
            {
                if (value == m_MethodSurfaceGeometryType)
                    return;

                m_MethodSurfaceGeometryType = value;
                NotifyChange();
            }
        }

        /// <summary>
        /// User-defined file for segmentation. This is the path of the selected file.
        /// </summary>
        public string UserDefinedSegmentationFile
        {
            // Stores the path only; this setter does not call NotifyChange.
            get { return m_UserDefinedSegmentationFile; }
            set
            {
                if (value == m_UserDefinedSegmentationFile)
                    return;

                m_UserDefinedSegmentationFile = value;
            }
        }

        /// <summary>
        /// Bestimmt selektierte Grid Size, zB 20m, 50m etc.
        /// </summary>
        public int MethodSelectedGridSize
        {
            get { return m_MethodSelectedGridSize; }
            set
            {
                if (value == m_MethodSelectedGridSize)
                    return;

                m_MethodSelectedGridSize = value;
                NotifyChange();
            }
        }

        /// <summary>
        /// Assigned without an equality check or change notification.
        /// </summary>
        public string DefinitionGroup
        {
            get { return m_DefinitionGroup; }
            set
            {
                m_DefinitionGroup = value;

            }
        }
        /// <summary>
        /// Bestimmt min. Grid Size, zB 10m
        /// </summary>
        public int MethodMinimumGridSize
        {
            get { return m_MethodMinimumGridSize; }
            set
            {
                if (value == m_MethodMinimumGridSize)
                    return;

                m_MethodMinimumGridSize = value;
                NotifyChange();
            }
        }

        /// <summary>
        /// Plain storage with no change notification; Reset clears it to null.
        /// </summary>
        public QuadriSelection FeatureSelection
        {
            get { return m_FeatureSelection; }
            set { m_FeatureSelection = value; }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The try/finally guarantees EndUpdate even if base.Reset or a property setter throws,
        /// keeping the update count balanced.
        /// </summary>
        public override void Reset()
        {
            BeginUpdate();
            try
            {
                base.Reset();

                m_MethodSurfaceGeometryType = SurfaceGeometryType.SigradGeometryTypeMany;
                // Defaults: 50 for the selected grid size and 10 for the minimum, matching the
                // examples in the property comments.
                m_MethodSelectedGridSize = 50;
                m_MethodMinimumGridSize = 10;

                // These base-class settings go through their properties, unlike the method fields
                // above; a segmentation step of 10 with FullLength true, start and end chainage 0
                // and alignment task id 0 make up the default segmentation.
                DefinitionFile = "";
                AlignmentTaskId = 0;
                StartChainage = 0;
                EndChainage = 0;
                FullLength = true;
                SegmentationStep = 10;
                m_UserDefinedSegmentationFile = "";

                DoCreateVolumeFeature = true;
                DoCreateVolumeGeometry = true;

                FeatureSelection = null;
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Lazily created logger named after this class, held in the static m_Log.
        /// </summary>
        private static ILog Log { get { return m_Log ?? (m_Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType)); } }

        #endregion

        #region Member variables

        private SurfaceGeometryType m_MethodSurfaceGeometryType;
        private int m_MethodSelectedGridSize;
        private int m_MethodMinimumGridSize;
        private string m_DefinitionGroup;
        private QuadriSelection m_FeatureSelection;
        private string m_UserDefinedSegmentationFile;
        #endregion
    }
}
