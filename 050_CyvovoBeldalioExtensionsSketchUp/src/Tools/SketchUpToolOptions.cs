/*
 * Holds the settings for the SketchUp tool: phase, the TIN surface-patch flag, whether to generate
 * an SKP file, the current model, and a file version read from a config file. Reset restores the
 * defaults inside a BeginUpdate/EndUpdate pair. Without a model, the feature-type choices come
 * from a fixed static list. Once CurrentModel is set, the choices are recomputed on every read
 * from the model's project. That computed list holds only the non-abstract feature types that
 * appear under the Solid, Surface and MultiSurface spatial-type queries alike.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Beldalio.Extensions.SketchUp.Properties;
using Cyvovo.Novapoint.ImportExport;
using Version = Cyvovo.Novapoint.ImportExport.Version;
using System.IO;


namespace Cyvovo.Beldalio.Extensions.SketchUp.Tools
{
    public class SketchUpToolOptions : ToolOptions, IFeatureTypeToolOptions
    {
        private QuadriModel m_Model;

        #region Constructors

        /// <summary>
        /// All assignments, including CurrentModel's NotifyChange, run between BeginUpdate and
        /// EndUpdate.
        /// </summary>
        public override void Reset()
        {
            BeginUpdate();

            // Phase is stored as the description text of the Existing enum value, not as the enum
            // itself.
            Phase = EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.Existing);
            DoCreateAllSurfacePatchesWithTin = true;
            CurrentModel = null;
            DoGenerateSkpFile = false;

            string filePath = GetConfigFilePath();
            // The version is read from the same SketchUpTool.txt path that IsConfigFileExist
            // checks.
            Version version = SKPVersion.ReadFromFile(filePath);
            FileVersion = version;

            EndUpdate();
        }

        /// <summary>
        /// This is the fallback list used while no model is set. Because it is static, one list is
        /// shared by every instance.
        /// </summary>
        private static List<int> m_PossibleFeatureTypeIds =
            new List<int> { 1111001, 1570002, 2750073, 1700020 };

        #endregion

        #region Public Methods

        #region PossibleFeatureTypeIds
        public QuadriModel CurrentModel
        {
            get { return m_Model; }
            set
            {
                // NotifyChange fires only on a real change. Setting the model also switches
                // PossibleFeatureTypeIds from the fixed list to the computed one.
                if (m_Model != value)
                {
                    m_Model = value;
                    NotifyChange();
                }
            }
        }

        public bool DoGenerateSkpFile { get; set; }


        public string Phase { get; set; }

        public bool DoCreateAllSurfacePatchesWithTin { get; set; }

        public Version FileVersion { get; set; }

        public ICollection<int> PossibleFeatureTypeIds
        {
            get
            {
                // With a model set, each read runs three project queries and builds a new list.
                if (CurrentModel != null)
                {
                    return CalculateTheListWhichContainsSolidsSurfacesAndMultiSurface(CurrentModel);
                }

                return m_PossibleFeatureTypeIds;
            }
        }
        #endregion
        public ICollection<int> RecentlyUsedFeatureTypeIds
        {
            get
            {
                // No recently used list is kept, so callers always get null.
                return null;
            }
        }

        public bool ReadOnly
        {
            get
            {
                return false;
            }
        }

        public string EmptyText
        {
            get
            {
                return Resources.SelectOutputFeature;
            }
        }

        public int SelectedFeatureType
        {
            get { return m_SelectedFeatureType; }
            set
            {
                // Unlike CurrentModel, this setter raises no change notification.
                if (m_SelectedFeatureType != value)
                {
                    m_SelectedFeatureType = value;
                }
            }
        }
        #endregion

        #region Private Methods


        /// <summary>
        /// The default is the first entry of the fallback list.
        /// </summary>
        private int m_SelectedFeatureType = 1111001;

        #region Calculate TheList

        /// <summary>
        /// Returns the IDs found in all three per-type lists, in the ascending order of the solids
        /// list. The tempList check skips any repeats. For example, solids {1,2,3}, surfaces {2,3}
        /// and multi-surface {3} give {3}.
        /// </summary>
        public List<int> CalculateTheListWhichContainsSolidsSurfacesAndMultiSurface(QuadriModel currentModel)
        {
            List<int> solids = CalculateTheListWhichContainsAQuadriSpatialType(currentModel, QuadriSpatialType.Solid);
            List<int> surfaces = CalculateTheListWhichContainsAQuadriSpatialType(currentModel, QuadriSpatialType.Surface);
            List<int> multiSurface = CalculateTheListWhichContainsAQuadriSpatialType(currentModel, QuadriSpatialType.MultiSurface);
            List<int> tempList = new List<int>();
            foreach (var solidItemId in solids)
            {
                if (tempList.Contains(solidItemId))
                {
                    continue;
                }
                if (surfaces.Contains(solidItemId) && multiSurface.Contains(solidItemId))
                {
                    tempList.Add(solidItemId);
                }
            }
            return tempList;
        }

        public List<int> CalculateTheListWhichContainsAQuadriSpatialType(QuadriModel currentModel, QuadriSpatialType spatialType)
        {
            // Returns an empty list when the project has no non-abstract type of this spatial
            // kind.
            List<int> featureTypeItemIds = new List<int>();
           
            QuadriFeatureTypeQuery quadriFeatureTypeQuery = new QuadriFeatureTypeQuery();
            quadriFeatureTypeQuery.SpatialTypeFilter.Add(spatialType);

            // The using block disposes the feature type set once the IDs have been copied out.
            using (QuadriFeatureTypeSet quadriSolidsSet = 
                currentModel.Project.GetFeatureTypes(quadriFeatureTypeQuery))
            {
                for (int i = 0; i < quadriSolidsSet.Count; i++)
                {
                    QuadriFeatureTypeItem quadriItem = quadriSolidsSet.GetItem(i);
                    
                    // Abstract feature types are skipped, so only concrete types can be offered.
                    if (quadriItem.IsAbstract)
                    {
                        continue;
                    }

                    featureTypeItemIds.Add(quadriItem.FeatureTypeId);
                }

                // Sorting ascending gives the intersection above a stable, ordered result.
                featureTypeItemIds.Sort();
            }

            return featureTypeItemIds;
        }

        #endregion
        /// <summary>
        /// Check whether SketchUpTool.txt exists
        /// </summary>
        public bool IsConfigFileExist()
        {
            return File.Exists(GetConfigFilePath());
        }

        private string GetConfigFilePath()
        {
            // The full path is built by SKPVersion.MakeConfigFilePath from the bare file name.
            // Reset and IsConfigFileExist both use this path.
            return SKPVersion.MakeConfigFilePath("SketchUpTool.txt");
        }

        #endregion
    }
}
