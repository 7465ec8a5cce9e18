/*
 * Options for a surface volume takeoff. They hold the surface geometry method and grid sizes, and
 * quadri selections for input surfaces, outer boundaries, holes, and lowest and highest surfaces.
 * They also hold conversion settings. The three method properties call NotifyChange only when the
 * value differs, while the selections and flags are plain stores with no notification. Reset
 * restores defaults in one update batch. ResetConversionProperties installs fresh
 * ConversionFileToolOptions whose result file is a cleared temporary path under the configured
 * temp folder.
 */
using System.Collections.Generic;
using Cyvovo.Core.Utils;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Beldalio.Core.IO.VolumeDefinitionHandler;
using Cyvovo.Beldalio.Core.Modeler.Quantity;
using Cyvovo.Beldalio.Extensions.Design.Misc;
using System.IO;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core;
using BeldalioConfiguration = Cyvovo.Novapoint.Core.NovapointConfiguration;

namespace Cyvovo.Beldalio.Extensions.Design.Tools
{
    /// <summary>
    /// Options for surface volume tool
    /// </summary>
    public class FreeformSurfacesVolumeToolOptions : QuantityTakeoffBaseOptions, IConversionFileContainer
    {
        private SurfaceGeometryType m_MethodSurfaceGeometryType;
        private int m_MethodMinimumGridSize;
        private int m_MethodSelectedGridSize;

        private QuadriSelection m_InputSurfacesSelection;
        private QuadriSelection m_OuterBoundariesSelection;
        private QuadriSelection m_HolesSelection;
        private QuadriSelection m_LowestSurfaceSelection;
        private QuadriSelection m_HighestSurfaceSelection;

        private bool m_DoStoreGeometry;
        private bool m_DoUseConversionRules;

        /// <summary>
        /// Conversion entities keyed by string; Reset replaces this with a new empty dictionary,
        /// and the constructor leaves it null.
        /// </summary>
        public Dictionary<string, VolumeConversionEntity> ConversionEntities { get; set; }

        public bool DoConvertToProxy { get; set; }

        public bool IsConversionDirty { get; set; }

        public bool IsReadOnly { get; set; }

        public DisplayBy GridDisplayBy { get; set; }

        public ConversionFileToolOptions ConversionFileToolOptions { get; set; }

        /// <summary>
        /// Only the input surfaces selection is created here, and the other four selections stay
        /// null until assigned. Both grid sizes stay zero until Reset sets them.
        /// </summary>
        public FreeformSurfacesVolumeToolOptions()
        {
            m_MethodSurfaceGeometryType = SurfaceGeometryType.GridBased;

            m_InputSurfacesSelection = new QuadriSelection();

            ConversionFileToolOptions = new ConversionFileToolOptions();
            // Sets up the temp folder and deletes any leftover conversion file during
            // construction, as well as on Reset.
            ResetConversionProperties();

            m_DoStoreGeometry = true;
        }

        public SurfaceGeometryType MethodSurfaceGeometryType
        {
            get { return m_MethodSurfaceGeometryType; }
            set
            {
                if (value == m_MethodSurfaceGeometryType) return;

                m_MethodSurfaceGeometryType = value;

                NotifyChange();
            }
        }

        public int MethodSelectedGridSize
        {
            get { return m_MethodSelectedGridSize; }
            set
            {
                if (value == m_MethodSelectedGridSize) return;

                m_MethodSelectedGridSize = value;

                NotifyChange();
            }
        }

        public int MethodMinimumGridSize
        {
            get { return m_MethodMinimumGridSize; }
            set
            {
                if (value == m_MethodMinimumGridSize) return;

                m_MethodMinimumGridSize = value;

                NotifyChange();
            }
        }

        public QuadriSelection InputSurfacesSelection
        {
            get { return m_InputSurfacesSelection; }
            set { m_InputSurfacesSelection = value; }
        }

        public QuadriSelection OuterBoundarySelection
        {
            get { return m_OuterBoundariesSelection; }
            set { m_OuterBoundariesSelection = value; }
        }

        public QuadriSelection HolesSelection
        {
            get { return m_HolesSelection; }
            set { m_HolesSelection = value; }
        }

        public QuadriSelection LowestSurfaceSelection
        {
            get { return m_LowestSurfaceSelection; }
            set { m_LowestSurfaceSelection = value; }
        }

        public QuadriSelection HighestSurfaceSelection
        {
            get { return m_HighestSurfaceSelection; }
            set { m_HighestSurfaceSelection = value; }
        }

        public bool DoStoreGeometry
        {
            get { return m_DoStoreGeometry; }
            set { m_DoStoreGeometry = value; }
        }

        public bool DoUseConversionRules
        {
            get { return m_DoUseConversionRules; }
            set { m_DoUseConversionRules = value; }
        }

        public override void Reset()
        {
            BeginUpdate();
            try
            {
                base.Reset();

                m_MethodSurfaceGeometryType = SurfaceGeometryType.GridBased;
                // Defaults are a selected grid size of 50 and a minimum of 10. They are written to
                // the fields directly, so no per-property notification fires inside the update
                // batch.
                m_MethodSelectedGridSize = 50;
                m_MethodMinimumGridSize = 10;

                ConversionFileToolOptions = new ConversionFileToolOptions();
                ResetConversionProperties();
                // After Reset, conversion to proxy is on, while the constructor leaves it false.
                DoConvertToProxy = true;
                DoUseConversionRules = false;

                ConversionEntities = new Dictionary<string, VolumeConversionEntity>();
                GridDisplayBy = DisplayBy.FeatureType;
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Swaps the current ConversionFileToolOptions for a new reset instance and makes sure the
        /// VolumeTool folder exists. It then removes any earlier VolumeConversionFile.cf.xml there
        /// and sets that path as the result file.
        /// </summary>
        public void ResetConversionProperties()
        {
            ConversionFileToolOptions = new ConversionFileToolOptions();
            ConversionFileToolOptions.Reset();

            var nvtVolumeTempFolder = BeldalioConfiguration.TempFolder + @"\VolumeTool";
            if (!Directory.Exists(nvtVolumeTempFolder))
            {
                // CreateDirectory also creates a missing temp folder above VolumeTool.
                Directory.CreateDirectory(nvtVolumeTempFolder);
            }

            // The same fixed path is used on every call, so each reset removes the file the
            // previous one pointed at and leaves the result path with no file behind it.
            var tmpCfFile = BeldalioConfiguration.TempFolder + @"\VolumeTool\VolumeConversionFile.cf.xml";
            if (File.Exists(tmpCfFile))
            {
                File.Delete(tmpCfFile);
            }
            ConversionFileToolOptions.ConversionFileToMakeResult = tmpCfFile;
        }
    }
}
