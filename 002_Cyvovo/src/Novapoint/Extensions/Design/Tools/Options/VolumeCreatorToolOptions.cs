/*
 * Defines option objects for a volume creation tool that builds cut and fill features between base
 * and comparison inputs. SpatialOptions groups medium, phase and generic attributes, and
 * VolumeCreatorToolOptions holds one SpatialOptions for cut and one for fill, both created only by
 * Reset. The constructor prepares surface, sub-surface and superstructure selections, priority
 * options, and defaults for input types and overlap order, while Reset sets user-facing values
 * such as fill ids and the output feature type. The cut classification getters fall back to
 * computed defaults whose display text comes from an attributes generator built on CurrentModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Extensions.Design.Misc;
using Cyvovo.Beldalio.Extensions.Design.Misc;

namespace Cyvovo.Novapoint.Extensions.Design.Tools.Options
{
    /// <summary>
    /// Holds the medium, phase and generic attributes for one output. Its properties stay empty
    /// until Reset fills them with medium 3, the text "Underground[3]" and the PEEF_U phase
    /// description.
    /// </summary>
    public class SpatialOptions
    {
        public string MediumText { get; set; }
        public int Medium { get; set; }
        public string Phase { get; set; }

        public GenericAttributeOptions GenericAttributeOptions { get; set; }

        public void Reset()
        {
            Medium = 3;
            Phase = EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.PEEF_U);
            MediumText = $"Underground[{Medium}]";
            GenericAttributeOptions = new GenericAttributeOptions();
        }
    }

    public class VolumeCreatorToolOptions : AttachedProjectFileToolOptions, IFeatureTypeToolOptions
    {
        public const string GENERIC_PROPERTYNAME_CUT_CIVILENGINEERING_CLASSIFICATION = "1500125";
        public const string GENERIC_PROPERTYNAME_CUT_LAYER_CLASSIFICATION = "1500129";
        /// <summary>
        /// Zero in the stored civil engineering classification id means an automatic choice. When
        /// the stored id is zero, the CutCivilEngineeringClassification getter computes a value
        /// instead of returning the stored one.
        /// </summary>
        public const int AUTOSEL_CUT_CIVILENGINEERING_CLASSIFICATION = 0;
        public const int DEFAULT_CUT_CIVILENGINEERING_CLASSIFICATION_SOIL_1 = 1500350;
        public const int DEFAULT_CUT_LAYER_CLASSIFICATION = 1500342;

        private GenericAttributeOptions m_GenericVolumeAttributeOption = new GenericAttributeOptions();
        private bool m_DoCreateCut;
        private bool m_DoCreateFill;
        private QuadriSelection m_ComparisonSurfaceSelection;
        private QuadriSelection m_BaseSurfaceSelection;
        private QuadriSelection m_OuterBoundariesSelection;
        private QuadriSelection m_HolesSelection;
        protected int m_selectedFeatureTypeId = 0;

        private QuadriSelection m_BaseSubSurfaceSelection;

        /// <summary>
        /// These statics are shared by all instances of this class: the empty id array, the
        /// per-model cache of possible feature type ids, and the recently used list created with
        /// 10.
        /// </summary>
        protected static int[] m_emptyIdList = new int[0];
        protected static Dictionary<Guid, List<int>> m_featureTypeIds = new Dictionary<Guid, List<int>>();
        protected static RecentlyUsedLogic<int> m_recentlyUsedFeatureTypeIds = new RecentlyUsedLogic<int>(10);
        private QuadriSelection m_SuperStructureSelection;


        private SpatialOptions m_CutSpatialOptions;
        private SpatialOptions m_FillSpatialOptions;

        //Cut Material Additional Information
        private Tuple<string, int> m_CutCivilEngineeringClassification;
        private Tuple<string, int> m_CutLayerClassification;
        /// <summary>
        /// Holds the civil engineering classes already taken by sub-surfaces.
        /// AutoSelectCutCivilEngineeringClassification checks it for the values 6 to 10, and it
        /// starts as an empty list.
        /// </summary>
        private List<int> m_UsedSubSurfacesCivilEngClass;

        //Fill Material Additional Information
        private int m_FillFeatureType;
        private int m_FillPurpose;
        private int m_FillMaterial;

        private bool m_Checked3DPreview;
        private bool m_CheckedTablePreview;

        //Base Info
        private PriorityControlOptions m_BasePriorityOptions;

        //Comparison Info
        private PriorityControlOptions m_ComparisonPriorityOptions;

        //Intersection Specific Information
        private int m_IntersectionFeatureType;

        public enum OverlappingSurfaceOrderMethod
        {
            UserDefined,
            Lowest,
            Highest
        }

        /// <summary>
        /// The constructor sets both methods to Lowest, and Reset does not change them.
        /// </summary>
        private OverlappingSurfaceOrderMethod m_BaseOverlappingSurfaceOrderMethod;
        private OverlappingSurfaceOrderMethod m_ComparisonOverlappingSurfaceOrderMethod;

        public enum InputType
        {
            Surfaces,
            Elevation
        }


        public enum OutputType
        {
            Polygon,
            LineString
        }

        /// <summary>
        /// The outer boundaries and holes selections are not created here and stay null until
        /// assigned. The cut and fill spatial options and the fill ids are only set by Reset.
        /// </summary>
        public VolumeCreatorToolOptions()
        {
            //SurfaceInformation
            m_ComparisonSurfaceSelection = new QuadriSelection();
            m_BaseSurfaceSelection = new QuadriSelection();

            //Preview
            m_Checked3DPreview = true;
            m_CheckedTablePreview = true;

            //Base Info
            BaseInputType = InputType.Surfaces;
            BaseElevation = 0;

            //Cut information
            m_BaseSubSurfaceSelection = new QuadriSelection();

            //Comparison Info
            ComparisonInputType = InputType.Surfaces;
            ComparisonElevation = 0;

            //Base/Comparison priority options
            m_BasePriorityOptions = new PriorityControlOptions();
            m_ComparisonPriorityOptions = new PriorityControlOptions();

            //Cut Material Information
            m_UsedSubSurfacesCivilEngClass = new List<int>();

            //Surface Overlapping
            m_BaseOverlappingSurfaceOrderMethod = OverlappingSurfaceOrderMethod.Lowest;
            m_ComparisonOverlappingSurfaceOrderMethod = OverlappingSurfaceOrderMethod.Lowest;

            //SuperStructure
            m_SuperStructureSelection = new QuadriSelection();
        }

        /// <summary>
        /// This returns the same instance every time. Reset clears that instance in place rather
        /// than replacing it, so references already handed out see the reset values.
        /// </summary>
        public GenericAttributeOptions GenericVolumeAttributeOptions => m_GenericVolumeAttributeOption;

        /// <summary>
        /// When True, the tool will create cut features.
        /// </summary>
        public bool DoCreateCut
        {
            get { return m_DoCreateCut; }
            set { m_DoCreateCut = value; }
        }

        /// <summary>
        /// When True, the tool will create fill features.
        /// </summary>
        public bool DoCreateFill
        {
            get { return m_DoCreateFill; }
            set { m_DoCreateFill = value; }
        }

        public bool Checked3DPreview
        {
            get { return m_Checked3DPreview; }
            set { m_Checked3DPreview = value; }
        }

        public bool CheckedTablePreview
        {
            get { return m_CheckedTablePreview; }
            set { m_CheckedTablePreview = value; }
        }

        public PriorityControlOptions BasePriorityOptions
        {
            get { return m_BasePriorityOptions; }
            set { m_BasePriorityOptions = value; }
        }

        public PriorityControlOptions ComparisonPriorityOptions
        {
            get { return m_ComparisonPriorityOptions; }
            set { m_ComparisonPriorityOptions = value; }
        }

        /// <summary>
        /// Restores the output feature type, generic attributes, medium and phase, cut and fill
        /// options, fill ids, preview flags, input types and priority options. The surface
        /// selections, overlap methods, stored cut classifications, used class list and
        /// intersection feature type keep their current values.
        /// </summary>
        public override void Reset()
        {
            // This writes the field directly, so the reset value is neither added to the recently
            // used list nor notified.
            m_selectedFeatureTypeId = 1111001;

            //Generic Attribute
            if (m_GenericVolumeAttributeOption == null) m_GenericVolumeAttributeOption = new GenericAttributeOptions();
            m_GenericVolumeAttributeOption.Reset();

            Medium = 3;
            Phase = EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(QuadriPhaseAttributeEnumType.PEEF_U);
            MediumText = $"Underground[{Medium}]";

            //Checkboxes
            m_DoCreateCut = true;
            m_DoCreateFill = true;

            //Spatial Options For Cut
            m_CutSpatialOptions = new SpatialOptions();
            m_FillSpatialOptions = new SpatialOptions();

            m_CutSpatialOptions.Reset();
            m_FillSpatialOptions.Reset();

            //Material Type For Fill
            m_FillFeatureType = 121001;
            m_FillPurpose = 121014;
            m_FillMaterial = 121026;

            //Preview
            m_Checked3DPreview = true;
            m_CheckedTablePreview = true;

            //Base Info
            BaseInputType = InputType.Surfaces;
            BaseElevation = 0;

            //Comparison Info
            ComparisonInputType = InputType.Surfaces;
            ComparisonElevation = 0;

            //Base/Comparison priority options
            m_BasePriorityOptions = new PriorityControlOptions();
            m_ComparisonPriorityOptions = new PriorityControlOptions();
        }

        public ICollection<int> PossibleFeatureTypeIds
        {
            get
            {
                if (CurrentModel == null)
                    return m_emptyIdList;
                else
                {
                    List<int> idList;
                    // The first read for a model id runs the project query. Later reads from any
                    // instance return the cached list.
                    if (!m_featureTypeIds.TryGetValue(CurrentModel.ModelId, out idList))
                    {
                        idList = GetPossibleTargetFeatureTypeIds();
                        m_featureTypeIds[CurrentModel.ModelId] = idList;
                    }
                    return idList;
                }
            }
        }

        public OutputType OutputType_ { get; set; }

        /// <summary>
        /// Collects the ids of the project's non-abstract volume feature types in set order, then
        /// disposes the query and the set. It throws InvalidOperationException when no model is
        /// set.
        /// </summary>
        protected List<int> GetPossibleTargetFeatureTypeIds()
        {
            if (CurrentModel == null)
            {
                throw new InvalidOperationException("CurrentModel is not set.");
            }

            var query = new QuadriFeatureTypeQuery();
            query.SpatialTypeFilter.Add(QuadriSpatialType.Volume);
            var featureTypeSet = CurrentModel.Project.GetFeatureTypes(query);
            var ids = new List<int>(featureTypeSet.Count);
            for (int i = 0; i < featureTypeSet.Count; i++)
            {
                var fti = featureTypeSet.GetItem(i);
                if (!fti.IsAbstract)
                {
                    ids.Add(fti.FeatureTypeId);
                }
            }
            query.Dispose();
            featureTypeSet.Dispose();
            return ids;
        }

        public int SelectedFeatureType
        {
            get { return m_selectedFeatureTypeId; }
            set
            {
                // Only a real change updates the field, adds the id to the shared recently used
                // list and raises a notification.
                if (m_selectedFeatureTypeId != value)
                {
                    m_selectedFeatureTypeId = value;
                    m_recentlyUsedFeatureTypeIds.Add(value);
                    NotifyChange();
                }
            }
        }

        public void NotifyChange()
        {
            base.NotifyChange();
        }

        public QuadriModel CurrentModel { get; set; }

        public ICollection<int> RecentlyUsedFeatureTypeIds => m_recentlyUsedFeatureTypeIds;

        public bool ReadOnly => false;

        public string EmptyText => string.Empty;

        /// <summary>
        /// Input comparison surfaces to compare via intersection
        /// </summary>
        public QuadriSelection ComparisonSurfaceSelection
        {
            get { return m_ComparisonSurfaceSelection; }
            set { m_ComparisonSurfaceSelection = value; }
        }

        /// <summary>BaseSurfaceSelection
        /// Input base surfaces to compare via intersection
        /// </summary>
        public QuadriSelection BaseSurfaceSelection
        {
            get { return m_BaseSurfaceSelection; }
            set { m_BaseSurfaceSelection = value; }
        }

        /// <summary>
        /// Input CutSubSurfaceSelection
        /// </summary>
        public QuadriSelection BaseSubSurfaceSelection
        {
            get { return m_BaseSubSurfaceSelection; }
            set { m_BaseSubSurfaceSelection = value; }
        }

        /// <summary>
        /// Input Superstructure Surfaces
        /// </summary>

        public QuadriSelection SuperStructureSelection
        {
            get { return m_SuperStructureSelection; }
            set { m_SuperStructureSelection = value; }
        }

        /// <summary>
        /// Input outer boundaries selection
        /// </summary>
        public QuadriSelection OuterBoundariesSelection
        {
            get { return m_OuterBoundariesSelection; }
            set { m_OuterBoundariesSelection = value; }
        }

        /// <summary>
        /// Input holes selection
        /// </summary>
        public QuadriSelection HolesSelection
        {
            get { return m_HolesSelection; }
            set { m_HolesSelection = value; }
        }

        public SpatialOptions CutSpatialOptions
        {
            get { return m_CutSpatialOptions; }
            set { m_CutSpatialOptions = value; }
        }

        public SpatialOptions FillSpatialOptions
        {
            get { return m_FillSpatialOptions; }
            set { m_FillSpatialOptions = value; }
        }

        /// <summary>
        /// Picks the civil engineering classification used when the stored id is the automatic
        /// marker, and returns it with its display text.
        /// </summary>
        private Tuple<string, int> AutoSelectCutCivilEngineeringClassification()
        {
            //Order of the Auto Selections
            // 1500350 -> 1500349 -> 1500354 -> 1500353 -> 1500352 -> 1500351;
            var autoSelCivilEngClassAttributeID = DEFAULT_CUT_CIVILENGINEERING_CLASSIFICATION_SOIL_1;

            // With no sub-surfaces selected, the result stays 1500350.
            if (m_BaseSubSurfaceSelection.IsEmpty())
            {
                //No input SubSurfaceSurfaces to the tool
                autoSelCivilEngClassAttributeID = DEFAULT_CUT_CIVILENGINEERING_CLASSIFICATION_SOIL_1;
            }
            else
            {
                // The first of the classes 6 to 10 missing from the used list decides the id. For
                // example, a used list of {6, 7} skips the first two checks and yields 1500353. If
                // all five classes are present, the result stays 1500350.
                if (m_UsedSubSurfacesCivilEngClass.Count > 0)
                {
                    if (!m_UsedSubSurfacesCivilEngClass.Contains(6))
                        autoSelCivilEngClassAttributeID = 1500349;
                    else if (!m_UsedSubSurfacesCivilEngClass.Contains(7))
                        autoSelCivilEngClassAttributeID = 1500354;
                    else if (!m_UsedSubSurfacesCivilEngClass.Contains(8))
                        autoSelCivilEngClassAttributeID = 1500353;
                    else if (!m_UsedSubSurfacesCivilEngClass.Contains(9))
                        autoSelCivilEngClassAttributeID = 1500352;
                    else if (!m_UsedSubSurfacesCivilEngClass.Contains(10))
                        autoSelCivilEngClassAttributeID = 1500351;
                }
                else
                {
                    // Sub-surfaces are selected but no classes are recorded yet, so the choice is
                    // 1500349.
                    autoSelCivilEngClassAttributeID = 1500349;
                }
            }


            VolumeCreatorSubSurfaceSurfaceAttributesGenerator vctAttributesGenerator =
                new VolumeCreatorSubSurfaceSurfaceAttributesGenerator(CurrentModel);
            // The generator's map runs from display text to id, so the text is found by searching
            // the values. If no entry matches, FirstOrDefault gives a default pair and the text is
            // null.
            Dictionary<string, int> civilAttributeInfo = vctAttributesGenerator.GenerateCivilEngineeringClassificationAttributes();
            var autoSelCivilEngClassAttributeIDText = civilAttributeInfo
                .FirstOrDefault(x => x.Value == autoSelCivilEngClassAttributeID).Key;

            return Tuple.Create(autoSelCivilEngClassAttributeIDText, autoSelCivilEngClassAttributeID);
        }

        public Tuple<string, int> CutCivilEngineeringClassification
        {
            get
            {
                // This reads Item2 of the stored tuple, so a value must be assigned before the
                // first read. An id of 0 recomputes the automatic choice on every read.
                if (m_CutCivilEngineeringClassification.Item2 == AUTOSEL_CUT_CIVILENGINEERING_CLASSIFICATION)
                    return AutoSelectCutCivilEngineeringClassification();
                return m_CutCivilEngineeringClassification;
            }
            set { m_CutCivilEngineeringClassification = value; }
        }

        /// <summary>
        /// Returns the stored tuple unchanged, so a saved automatic marker of 0 stays automatic
        /// instead of being fixed to the id chosen at save time.
        /// </summary>
        public Tuple<string, int> CutCivilEngineeringClassificationForSave =>
            m_CutCivilEngineeringClassification;


        public Tuple<string, int> CutLayerClassification
        {
            get
            {
                // Null text means no layer classification has been chosen. The default 1500342 and
                // its text are then returned without being stored, so every such read builds a new
                // generator from CurrentModel.
                if (m_CutLayerClassification.Item1 == null)
                {
                    VolumeCreatorSubSurfaceSurfaceAttributesGenerator vctAttributesGenerator =
                        new VolumeCreatorSubSurfaceSurfaceAttributesGenerator(CurrentModel);
                    Dictionary<string, int> layerAttributeInfo = vctAttributesGenerator.GenerateLayerClassificationAttributes();
                    var attributeTextValue = layerAttributeInfo
                        .FirstOrDefault(x => x.Value == DEFAULT_CUT_LAYER_CLASSIFICATION).Key;
                    return Tuple.Create(attributeTextValue, DEFAULT_CUT_LAYER_CLASSIFICATION);
                }

                return m_CutLayerClassification;
            }
            set { m_CutLayerClassification = value; }
        }

        /// <summary>
        /// The setter swaps the whole list reference, and the automatic cut classification reads
        /// whichever list is current.
        /// </summary>
        public List<int> UsedSubSurfacesCivilEngClass
        {
            get => m_UsedSubSurfacesCivilEngClass;
            set => m_UsedSubSurfacesCivilEngClass = value;
        }

        public int FillFeatureType => m_FillFeatureType;

        public int FillPurpose
        {
            get { return m_FillPurpose; }
            set { m_FillPurpose = value; }
        }

        public int FillMaterial
        {
            get { return m_FillMaterial; }
            set { m_FillMaterial = value; }
        }

        /// <summary>
        /// Neither the constructor nor Reset sets this value, so it stays 0 until a caller assigns
        /// it.
        /// </summary>
        public int IntersectionFeatureType
        {
            get { return m_IntersectionFeatureType; }
            set { m_IntersectionFeatureType = value; }
        }

        public OverlappingSurfaceOrderMethod BaseOverlappingSurfaceOrderMethod
        {
            get => m_BaseOverlappingSurfaceOrderMethod;
            set => m_BaseOverlappingSurfaceOrderMethod = value;
        }

        public OverlappingSurfaceOrderMethod ComparisonOverlappingSurfaceOrderMethod
        {
            get => m_ComparisonOverlappingSurfaceOrderMethod;
            set => m_ComparisonOverlappingSurfaceOrderMethod = value;
        }

        public PriorityControl BasePriorityControl { get; set; }

        public PriorityControl ComparisonPriorityControl { get; set; }

        public string MediumText { get; set; }
        public int Medium { get; set; }
        public string Phase { get; set; }

        /// <summary>
        /// Both the constructor and Reset set the base and comparison input types to Surfaces and
        /// the elevations to 0.
        /// </summary>
        public InputType BaseInputType { get; set; }

        public double BaseElevation { get; set; }

        public InputType ComparisonInputType { get; set; }
        public double ComparisonElevation { get; set; }
    }
}
