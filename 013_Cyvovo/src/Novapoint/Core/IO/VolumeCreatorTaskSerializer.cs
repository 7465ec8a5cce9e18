/*
 * Defines the VolumeCreator task type. A fixed set of static property definitions describes the
 * base and comparison surfaces, boundaries and holes, cut and fill attributes, preview flags and
 * surface-ordering options. Typed wrapper properties read and write task values through base-class
 * accessors keyed by those definitions. Each constructor call runs SetupDefinition, which first
 * picks one of two super-structure query definitions depending on whether a marker file exists,
 * then gathers every definition into a TaskTypeDefinition at version 0.8 with no child rules.
 * Getters turn unset values into fixed defaults, and those defaults differ from property to
 * property.
 */
using log4net;
using System;
using System.IO;
using Cyvovo.Core;
using Cyvovo.Core.UI.Utils;
using Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO
{
    /// <summary>
    /// Pairs each static TaskPropertyDefinition with a typed property. The same instance is both
    /// listed in SetupDefinition's array and passed as the key in its accessor, so adding a
    /// property means touching both places.
    /// </summary>
    public class VolumeCreatorTaskSerializer : DesignTaskSerializerBase, IPhase
    {
        /// <summary>
        /// Tag string that SetupDefinition passes as the first TaskTypeDefinition argument.
        /// </summary>
        public const string TAG = "VolumeCreator";

        /// <summary>
        /// This is one of the NormalInputQuery definitions, each exposed as a QuadriSelection
        /// property. All of them except the super-structure one are built with both trailing flags
        /// set to true.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ComparisonSurfaceQueryPropDef =
            new TaskPropertyDefinition("ComparisonSurfaceSelection",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.COMPARISON_INPUTSURFACEQUERY_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.COMPARISON_INPUTSURFACEQUERY_PROPERTY_DESCRIPTION,
                TaskPropertyType.NormalInputQuery, true, true);

        private static readonly TaskPropertyDefinition m_BaseSurfaceQueryPropDef =
            new TaskPropertyDefinition("BaseSurfaceSelection",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.BASE_INPUTSURFACEQUERY_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.BASE_INPUTSURFACEQUERY_PROPERTY_DESCRIPTION,
                TaskPropertyType.NormalInputQuery, true, true);

        private static readonly TaskPropertyDefinition m_OuterBoundariesQueryPropDef =
            new TaskPropertyDefinition("OuterBoundariesSelection",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_OUTERBOUNDARIESQUERY_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_OUTERBOUNDARIESQUERY_PROPERTY_DESCRIPTION,
                TaskPropertyType.NormalInputQuery, true, true);

        private static readonly TaskPropertyDefinition m_HolesQueryPropDef =
            new TaskPropertyDefinition("HolesSelection",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_HOLESQUERY_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_HOLESQUERY_PROPERTY_DESCRIPTION,
                TaskPropertyType.NormalInputQuery, true, true);

        /// <summary>
        /// MEDIUM (integer) and MEDIUMTEXT (string) share the same caption and description
        /// resources, so only their keys and types tell them apart. Unlike the cut and fill
        /// counterparts, which pass true, these general medium and phase definitions pass false as
        /// the fifth argument.
        /// </summary>
        private static readonly TaskPropertyDefinition m_Medium =
            new TaskPropertyDefinition("MEDIUM", Cyvovo.Novapoint.Core.IO.Properties.Resources.MEDIUM_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.MEDIUM_PROPERTY_DESCRIPTION, TaskPropertyType.Integer,
                false);

        private static readonly TaskPropertyDefinition m_MediumText =
            new TaskPropertyDefinition("MEDIUMTEXT",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.MEDIUM_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.MEDIUM_PROPERTY_DESCRIPTION, TaskPropertyType.String,
                false);

        private static readonly TaskPropertyDefinition m_Phase =
            new TaskPropertyDefinition("PHASE", Cyvovo.Novapoint.Core.IO.Properties.Resources.PHASE_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.PHASE_PROPERTY_DESCRIPTION, TaskPropertyType.String,
                false);

        /// <summary>
        /// Boolean toggle read by DoCreateCut. Its getter turns an unset value into false.
        /// </summary>
        private static readonly TaskPropertyDefinition m_DoCreateCut =
            new TaskPropertyDefinition("DOCREATECUT", Cyvovo.Novapoint.Core.IO.Properties.Resources.DO_CREAT_CUT_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.DO_CREAT_CUT_DESCRIPTION,
                TaskPropertyType.Boolean, true);

        private static readonly TaskPropertyDefinition m_DoCreateFill =
            new TaskPropertyDefinition("DOCREATEFILL",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.DO_CREAT_FILL_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.DO_CREAT_FILL_DESCRIPTION,
                TaskPropertyType.Boolean, true);

        /// <summary>
        /// First of the cut-side trio: integer medium, medium text and phase string. The FILL
        /// definitions below mirror this trio key for key.
        /// </summary>
        private static readonly TaskPropertyDefinition m_CutMedium =
            new TaskPropertyDefinition("CUTMEDIUM", Cyvovo.Novapoint.Core.IO.Properties.Resources.CUT_MEDIUM_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.CUT_MEDIUM_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true);

        private static readonly TaskPropertyDefinition m_CutMediumText =
            new TaskPropertyDefinition("CUTMEDIUMTEXT",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.CUT_MEDIUM_PROPERTY_TEXT_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.CUT_MEDIUM_PROPERTY_TEXT_DESCRIPTION,
                TaskPropertyType.String, true);

        private static readonly TaskPropertyDefinition m_CutPhase =
            new TaskPropertyDefinition("CUTPHASE", Cyvovo.Novapoint.Core.IO.Properties.Resources.CUT_PHASE_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.CUT_PHASE_PROPERTY_DESCRIPTION,
                TaskPropertyType.String, true);

        private static readonly TaskPropertyDefinition m_FillMedium =
            new TaskPropertyDefinition("FILLMEDIUM", Cyvovo.Novapoint.Core.IO.Properties.Resources.FILL_MEDIUM_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.FILL_MEDIUM_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true);

        private static readonly TaskPropertyDefinition m_FillMediumText =
            new TaskPropertyDefinition("FILLMEDIUMTEXT",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.FILL_MEDIUM_TEXT_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.FILL_MEDIUM_TEXT_PROPERTY_DESCRIPTION,
                TaskPropertyType.String, true);

        private static readonly TaskPropertyDefinition m_FillPhase =
            new TaskPropertyDefinition("FILLPHASE", Cyvovo.Novapoint.Core.IO.Properties.Resources.FILL_PHASE_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.FILL_PHASE_PROPERTY_DESCRIPTION,
                TaskPropertyType.String, true);

        /// <summary>
        /// Attachment-typed definition built with the flags false, true, which backs
        /// CutGeneralAttributeFile. It is protected static, so derived classes can reach it; the
        /// fill-side attachment definition matches this.
        /// </summary>
        protected static TaskPropertyDefinition m_CutGeneralAttributeFilePropDef =
            new TaskPropertyDefinition("CUTGENERALATTRIBUTEFILE",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.CUT_GENERALATTRIBUTE_FILE_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.CUT_GENERALATTRIBUTE_FILE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Attachment, false, true);

        /// <summary>
        /// FILLPURPOSE and the following FILLMATERIAL are plain integers whose getters return 0
        /// when nothing is stored.
        /// </summary>
        private static readonly TaskPropertyDefinition m_FillPurposePropDef =
            new TaskPropertyDefinition("FILLPURPOSE",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.FILL_PURPOSE_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.FILL_PURPOSE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true);

        private static readonly TaskPropertyDefinition m_FillMaterialPropDef =
            new TaskPropertyDefinition("FILLMATERIAL",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.FILL_MATERIAL_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.FILL_MATERIAL_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true);

        protected static TaskPropertyDefinition m_FillGeneralAttributeFilePropDef =
            new TaskPropertyDefinition("FILLGENERALATTRIBUTEFILE",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.FILL_GENERALATTRIBUTEFILE_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.FILL_GENERALATTRIBUTEFILE_PROPERTY_DESCRIPTION,
                TaskPropertyType.Attachment, false, true);

        /// <summary>
        /// Both preview flags read as true when unset, unlike the other boolean properties in this
        /// class, which read as false.
        /// </summary>
        private static readonly TaskPropertyDefinition m_Checked3DPreview =
            new TaskPropertyDefinition("CHECKED3DPREVIEW",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.CHECKED_3D_PREVIEW_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.CHECKED_3D_PREVIEW_DESCRIPTION,
                TaskPropertyType.Boolean, true);

        private static readonly TaskPropertyDefinition m_CheckedTablePreview =
            new TaskPropertyDefinition("CHECKEDTABLEPREVIEW",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.CHECKED_TABLE_PREVIEW_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.CHECKED_TABLE_PREVIEW_DESCRIPTION,
                TaskPropertyType.Boolean, true);

        /// <summary>
        /// Integer input type for the base side; it reads as 0 when unset. SetupDefinition lists it
        /// alongside BASEELEVATION and the base surface queries.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BaseInputType =
            new TaskPropertyDefinition("BASEINPUTTYPE",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_BASEINPUTTYPE_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_BASEINPUTTYPE_DESCRIPTION,
                TaskPropertyType.Integer, true);

        /// <summary>
        /// Built with the MeasurementType.Length overload rather than a TaskPropertyType.
        /// BaseElevation accesses it as a double through GetDoubleProperty and SetDoubleProperty.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BaseElevation =
            new TaskPropertyDefinition("BASEELEVATION",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_BASEELEVATION_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_BASEELEVATION_DESCRIPTION,
                MeasurementType.Length, true, true);

        private static readonly TaskPropertyDefinition m_ComparisonInputType =
            new TaskPropertyDefinition("COMPARISONINPUTTYPE",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_COMPARISONINPUTTYPE_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_COMPARISONINPUTTYPE_DESCRIPTION,
                TaskPropertyType.Integer, true);

        private static readonly TaskPropertyDefinition m_ComparisonElevation =
            new TaskPropertyDefinition("COMPARISONELEVATION",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_COMPARISONELEVATION_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_COMPARISONELEVATION_DESCRIPTION,
                MeasurementType.Length, true, true);

        /// <summary>
        /// The two user-defined order strings use the shorter four-argument constructor without the
        /// trailing flags. Their getters apply no fallback value.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ComparisonUserDefinedOrderForOverlappingSurfaces =
        new TaskPropertyDefinition("COMPARISONUSERDEFINEDORDERFOROVERLAPPINGSURFACES",
            Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_COMPARISONUSERDEFINEDORDERFOROVERLAPPINGSURFACES_CAPTION,
            Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_COMPARISONUSERDEFINEDORDERFOROVERLAPPINGSURFACES_DESCRIPTION,
            TaskPropertyType.String);

        private static readonly TaskPropertyDefinition m_BaseUserDefinedOrderForOverlappingSurfaces =
            new TaskPropertyDefinition("BASEUSERDEFINEDORDERFOROVERLAPPINGSURFACES",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_BASEUSERDEFINEDORDERFOROVERLAPPINGSURFACES_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_BASEUSERDEFINEDORDERFOROVERLAPPINGSURFACES_DESCRIPTION,
                TaskPropertyType.String);

        /// <summary>
        /// The two reprioritize booleans also use the four-argument constructor. Their getters read
        /// an unset value as false.
        /// </summary>
        private static readonly TaskPropertyDefinition m_ComparisonReprioritizeFeatureListPropertyDefinition =
            new TaskPropertyDefinition("COMPARISONPRIORITIZE",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_COMPARISONPRIORITIZE_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_COMPARISONPRIORITIZE_DESCRIPTION,
                TaskPropertyType.Boolean);

        private static readonly TaskPropertyDefinition m_BaseReprioritizeFeatureListPropertyDefinition =
            new TaskPropertyDefinition("BASEPRIORITIZE",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_BASEPRIORITIZE_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_BASEPRIORITIZE_DESCRIPTION,
                TaskPropertyType.Boolean);
                
        private static readonly TaskPropertyDefinition m_BaseSubSurfaceQueryPropDef =
            new TaskPropertyDefinition("BaseSubSurfaceSelection",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_SUBSURFACEQUERY_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_SUBSURFACEQUERY_PROPERTY_DESCRIPTION,
                TaskPropertyType.NormalInputQuery, true, true);

        /// <summary>
        /// The two overlapping-surface order methods are the only integers here whose getters fall
        /// back to 1 instead of 0.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BaseOverlappingSurfaceOrderMethod =
            new TaskPropertyDefinition("BASESURFACEPRIORITYMETHOD",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_BASE_OVERLAPPING_SURFACE_ORDER_METHOD_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_BASE_OVERLAPPING_SURFACE_ORDER_METHOD_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true);

        private static readonly TaskPropertyDefinition m_ComparisonOverlappingSurfaceOrderMethod =
            new TaskPropertyDefinition("COMPARISONSURFACEPRIORITYMETHOD",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_COMPARISON_OVERLAPPING_SURFACE_ORDER_METHOD_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_COMPARISON_OVERLAPPING_SURFACE_ORDER_METHOD_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true);

        /// <summary>
        /// Civil-engineering class and layer class integers, both defaulting to 0 when unset.
        /// SetupDefinition places them in the cut group of the definition array.
        /// </summary>
        private static readonly TaskPropertyDefinition m_CivilEngClassForComparisonAsLowest =
            new TaskPropertyDefinition("CIVILENGCLASSCOMPARISONASLOWEST",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_CIVILENGCLASS_FOR_COMPARISON_ASLOWEST_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_CIVILENGCLASS_FOR_COMPARISON_ASLOWEST_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true);

        private static readonly TaskPropertyDefinition m_LayerClassForComparisonAsLowest =
            new TaskPropertyDefinition("LAYERCLASSCOMPARISONASLOWEST",
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_LAYERCLASS_FOR_COMPARISON_ASLOWEST_PROPERTY_CAPTION,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_LAYERCLASS_FOR_COMPARISON_ASLOWEST_PROPERTY_DESCRIPTION,
                TaskPropertyType.Integer, true);

        /// <summary>
        /// Neither readonly nor initialized here. SetupDefinition assigns it on every constructor
        /// call before building the definitions array, so SuperStructureSelection uses whichever
        /// definition the most recent construction assigned.
        /// </summary>
        private static TaskPropertyDefinition m_SuperStructureQueryPropDef;

        /// <summary>
        /// SetupDefinition runs before the base constructor receives its result, so the static
        /// super-structure field is already assigned before any instance member can read it.
        /// </summary>
        public VolumeCreatorTaskSerializer()
            : base(SetupDefinition())
        {
        }

        /// <summary>
        /// Selection properties pass the matching definition straight to GetSelection and
        /// SetSelection, with no default substituted here.
        /// </summary>
        public QuadriSelection ComparisonSurfaceSelection
        {
            get => GetSelection(m_ComparisonSurfaceQueryPropDef);

            set => SetSelection(m_ComparisonSurfaceQueryPropDef, value);
        }

        public QuadriSelection BaseSurfaceSelection
        {
            get => GetSelection(m_BaseSurfaceQueryPropDef);

            set => SetSelection(m_BaseSurfaceQueryPropDef, value);
        }

        /// <summary>
        /// Stored under its own key BaseSubSurfaceSelection, separate from the BaseSurfaceSelection
        /// key used above.
        /// </summary>
        public QuadriSelection BaseSubSurfaceSelection
        {
            get => GetSelection(m_BaseSubSurfaceQueryPropDef);

            set => SetSelection(m_BaseSubSurfaceQueryPropDef, value);
        }
        
        public QuadriSelection OuterBoundariesSelection
        {
            get => GetSelection(m_OuterBoundariesQueryPropDef);

            set => SetSelection(m_OuterBoundariesQueryPropDef, value);
        }

        /// <summary>
        /// Keyed by the static field that SetupDefinition reassigns. Which of the two
        /// super-structure definitions it uses depends on whether the marker file existed at the
        /// last construction.
        /// </summary>
        public QuadriSelection SuperStructureSelection
        {
            get => GetSelection(m_SuperStructureQueryPropDef);

            set => SetSelection(m_SuperStructureQueryPropDef, value);
        }

        /// <summary>
        /// Integer getters in this class map a null result to a default. Here a task with no MEDIUM
        /// value yields Medium == 0.
        /// </summary>
        public int Medium
        {
            get
            {
                var result = GetIntegerProperty(m_Medium);

                return result ?? 0;
            }
            set => SetIntegerProperty(m_Medium, value);
        }

        /// <summary>
        /// With no PHASE string stored, the getter returns the EnumTypeHelper description of
        /// QuadriPhaseAttributeEnumType.QuadriPhase_Design instead of null. The setter stores
        /// whatever string it receives.
        /// </summary>
        public string Phase
        {
            get => GetStringProperty(m_Phase) ??
                   EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(
                       QuadriPhaseAttributeEnumType.QuadriPhase_Design);
            set => SetStringProperty(m_Phase, value);
        }

        /// <summary>
        /// Returns an empty string rather than null when unset. CutMediumText and FillMediumText
        /// follow the same rule.
        /// </summary>
        public string MediumText
        {
            get => GetStringProperty(m_MediumText) ?? "";
            set => SetStringProperty(m_MediumText, value);
        }

        /// <summary>
        /// Cut-side medium code, reading 0 when unset.
        /// </summary>
        public int CutMedium
        {
            get
            {
                var result = GetIntegerProperty(m_CutMedium);

                return result ?? 0;
            }
            set => SetIntegerProperty(m_CutMedium, value);
        }

        /// <summary>
        /// Same design-phase fallback as Phase, applied to the CUTPHASE key.
        /// </summary>
        public string CutPhase
        {
            get => GetStringProperty(m_CutPhase) ??
                    EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(
                        QuadriPhaseAttributeEnumType.QuadriPhase_Design);
            set => SetStringProperty(m_CutPhase, value);
        }

        public string CutMediumText
        {
            get => GetStringProperty(m_CutMediumText) ?? "";
            set => SetStringProperty(m_CutMediumText, value);
        }

        /// <summary>
        /// Fill-side counterpart of CutMedium, also reading 0 when unset.
        /// </summary>
        public int FillMedium
        {
            get
            {
                var result = GetIntegerProperty(m_FillMedium);

                return result ?? 0;
            }
            set => SetIntegerProperty(m_FillMedium, value);
        }

        /// <summary>
        /// Same design-phase fallback as Phase, applied to the FILLPHASE key.
        /// </summary>
        public string FillPhase
        {
            get => GetStringProperty(m_FillPhase) ??
                    EnumTypeHelper<QuadriPhaseAttributeEnumType>.GetDescription(
                        QuadriPhaseAttributeEnumType.QuadriPhase_Design);
            set => SetStringProperty(m_FillPhase, value);
        }

        public string FillMediumText
        {
            get => GetStringProperty(m_FillMediumText) ?? "";
            set => SetStringProperty(m_FillMediumText, value);
        }

        /// <summary>
        /// Read-only property whose value comes from GetFullPathOfAttachment. Changes go through
        /// one of the two methods below.
        /// </summary>
        public string CutGeneralAttributeFile
        {
            get { return GetFullPathOfAttachment(m_CutGeneralAttributeFilePropDef); }
        }

        /// <summary>
        /// Passes the file name to the base ApplyAttachment. The argument order here is file name
        /// first, then definition, which is the reverse of SetAttachmentProperty below.
        /// </summary>
        public void ApplyCutGeneralAttributeFile(string fullFileName)
        {
            ApplyAttachment(fullFileName, m_CutGeneralAttributeFilePropDef);
        }

        /// <summary>
        /// Writes the given path directly into the attachment property through
        /// SetAttachmentProperty rather than going through ApplyAttachment.
        /// </summary>
        public void SetAbsoluteCutGeneralAttributeFile(string fullFileName)
        {
            SetAttachmentProperty(m_CutGeneralAttributeFilePropDef, fullFileName);
        }


        public QuadriSelection HolesSelection
        {
            get => GetSelection(m_HolesQueryPropDef);

            set => SetSelection(m_HolesQueryPropDef, value);
        }

        /// <summary>
        /// HasValue &amp;&amp; Value makes an unset flag read as false. A stored null gives false,
        /// and a stored true gives true.
        /// </summary>
        public bool DoCreateCut
        {
            get
            {
                var result = GetBooleanProperty(m_DoCreateCut);
                return result.HasValue && result.Value;
            }
            set => SetBooleanProperty(m_DoCreateCut, value);
        }

        /// <summary>
        /// Same unset-as-false rule as DoCreateCut, applied to the fill toggle.
        /// </summary>
        public bool DoCreateFill
        {
            get
            {
                var result = GetBooleanProperty(m_DoCreateFill);
                return result.HasValue && result.Value;
            }
            set => SetBooleanProperty(m_DoCreateFill, value);
        }

        /// <summary>
        /// Fill purpose code, reading 0 when unset; FillMaterial below behaves the same way.
        /// </summary>
        public int FillPurpose
        {
            get
            {
                var result = GetIntegerProperty(m_FillPurposePropDef);

                return result ?? 0;
            }
            set => SetIntegerProperty(m_FillPurposePropDef, value);
        }

        public int FillMaterial
        {
            get
            {
                var result = GetIntegerProperty(m_FillMaterialPropDef);

                return result ?? 0;
            }
            set => SetIntegerProperty(m_FillMaterialPropDef, value);
        }

        /// <summary>
        /// Read-only full path of the fill attachment. It is changed through
        /// ApplyFillGeneralAttributeFile or SetAbsoluteFillGeneralAttributeFile.
        /// </summary>
        public string FillGeneralAttributeFile
        {
            get { return GetFullPathOfAttachment(m_FillGeneralAttributeFilePropDef); }
        }

        public void ApplyFillGeneralAttributeFile(string fullFileName)
        {
            ApplyAttachment(fullFileName, m_FillGeneralAttributeFilePropDef);
        }

        public void SetAbsoluteFillGeneralAttributeFile(string fullFileName)
        {
            SetAttachmentProperty(m_FillGeneralAttributeFilePropDef, fullFileName);
        }

        /// <summary>
        /// Starts from true and replaces it only when a value is stored. A task that never saved
        /// this flag therefore reads as checked (true), while a stored false reads as false.
        /// </summary>
        public bool Checked3DPreview
        {
            get
            {
                var returnValue = true;
                var result = GetBooleanProperty(m_Checked3DPreview);

                if (result != null)
                {
                    returnValue = result.Value;
                }
                
                return returnValue;
            }
            set => SetBooleanProperty(m_Checked3DPreview, value);
        }

        /// <summary>
        /// Same true-by-default rule as Checked3DPreview, applied to the table preview flag.
        /// </summary>
        public bool CheckedTablePreview
        {
            get
            {
                var returnValue = true;
                var result = GetBooleanProperty(m_CheckedTablePreview);

                if (result != null)
                {
                    returnValue = result.Value;
                }

                return returnValue;
            }
            set => SetBooleanProperty(m_CheckedTablePreview, value);
        }

        /// <summary>
        /// Base input type, reading 0 when unset. ComparisonInputType below uses the same default.
        /// </summary>
        public int BaseInputType
        {
            get
            {
                var result = GetIntegerProperty(m_BaseInputType);

                return result ?? 0;
            }
            set => SetIntegerProperty(m_BaseInputType, value);
        }

        public int ComparisonInputType
        {
            get
            {
                var result = GetIntegerProperty(m_ComparisonInputType);

                return result ?? 0;
            }
            set => SetIntegerProperty(m_ComparisonInputType, value);
        }

        /// <summary>
        /// Returns 0 when no elevation is stored. A stored 12.5 comes back as 12.5, with no
        /// conversion in this getter.
        /// </summary>
        public double BaseElevation
        {
            get
            {
                var result = GetDoubleProperty(m_BaseElevation);
                return result != null ? result.Value : 0;
            }
            set => SetDoubleProperty(m_BaseElevation, value);
        }

        public double ComparisonElevation
        {
            get
            {
                var result = GetDoubleProperty(m_ComparisonElevation);
                return result != null ? result.Value : 0;
            }
            set => SetDoubleProperty(m_ComparisonElevation, value);
        }

        /// <summary>
        /// The null check followed by Value reads an unset flag as false, in the same way as
        /// DoCreateCut.
        /// </summary>
        public bool ComparisonRepriotizeFeatureList
        {
            get
            {
                var result = GetBooleanProperty(m_ComparisonReprioritizeFeatureListPropertyDefinition);
                return result != null && result.Value;
            }
            set => SetBooleanProperty(m_ComparisonReprioritizeFeatureListPropertyDefinition, value);
        }

        public bool BaseRepriotizeFeatureList
        {
            get
            {
                var result = GetBooleanProperty(m_BaseReprioritizeFeatureListPropertyDefinition);
                return result != null && result.Value;
            }
            set => SetBooleanProperty(m_BaseReprioritizeFeatureListPropertyDefinition, value);
        }

        /// <summary>
        /// No fallback is applied, so for an unset key this returns whatever GetStringProperty
        /// gives. The medium text getters, by contrast, substitute an empty string.
        /// </summary>
        public string ComparisonUserDefinedOrderForOverlappingSurfaces
        {
            get => GetStringProperty(m_ComparisonUserDefinedOrderForOverlappingSurfaces);
            set => SetStringProperty(m_ComparisonUserDefinedOrderForOverlappingSurfaces, value);
        }

        public string BaseUserDefinedOrderForOverlappingSurfaces
        {
            get => GetStringProperty(m_BaseUserDefinedOrderForOverlappingSurfaces);
            set => SetStringProperty(m_BaseUserDefinedOrderForOverlappingSurfaces, value);
        }

        /// <summary>
        /// Defaults to 1 when unset, unlike the other integer getters here, which default to 0. A
        /// task with no stored value reports BaseOverlappingSurfaceOrderMethod == 1.
        /// </summary>
        public int BaseOverlappingSurfaceOrderMethod
        {
            get
            {
                var result = GetIntegerProperty(m_BaseOverlappingSurfaceOrderMethod);

                return result ?? 1;
            }
            set => SetIntegerProperty(m_BaseOverlappingSurfaceOrderMethod, value);
        }

        /// <summary>
        /// Comparison-side counterpart, which also falls back to 1.
        /// </summary>
        public int ComparisonOverlappingSurfaceOrderMethod
        {
            get
            {
                var result = GetIntegerProperty(m_ComparisonOverlappingSurfaceOrderMethod);

                return result ?? 1;
            }
            set => SetIntegerProperty(m_ComparisonOverlappingSurfaceOrderMethod, value);
        }

        /// <summary>
        /// Civil-engineering class for the comparison case, reading 0 when unset;
        /// LayerClassForComparisonAsLowest uses the same default.
        /// </summary>
        public int CivilEngClassForComparisonAsLowest
        {
            get
            {
                var result = GetIntegerProperty(m_CivilEngClassForComparisonAsLowest);

                return result ?? 0;
            }
            set => SetIntegerProperty(m_CivilEngClassForComparisonAsLowest, value);
        }

        public int LayerClassForComparisonAsLowest
        {
            get
            {
                var result = GetIntegerProperty(m_LayerClassForComparisonAsLowest);

                return result ?? 0;
            }
            set => SetIntegerProperty(m_LayerClassForComparisonAsLowest, value);
        }

        /// <summary>
        /// Runs once for each constructor call. The other definition fields have static
        /// initializers, which have completed before this static method runs, so only the
        /// super-structure field needs assigning here. It must be assigned before the array is
        /// built, because the array captures the field's current value.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            // The two branches build SUPERSTRUCTURESELECTION definitions that differ only in the
            // fifth argument: true when the marker file exists, false otherwise. The check touches
            // the file system on every construction.
            if (File.Exists(@"C:/Temp/VolumeTask.VisibleSuperStructure.txt"))
            {
                m_SuperStructureQueryPropDef = new TaskPropertyDefinition("SUPERSTRUCTURESELECTION",
                            Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_SUPERSTRUCTUREQUERY_PROPERTY_CAPTION,
                            Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_SUPERSTRUCTUREQUERY_PROPERTY_DESCRIPTION,
                            TaskPropertyType.NormalInputQuery, true, false);
            }
            else
            {
                m_SuperStructureQueryPropDef = new TaskPropertyDefinition("SUPERSTRUCTURESELECTION",
                            Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_SUPERSTRUCTUREQUERY_PROPERTY_CAPTION,
                            Cyvovo.Novapoint.Core.IO.Properties.Resources.VOLUMECREATOR_SUPERSTRUCTUREQUERY_PROPERTY_DESCRIPTION,
                            TaskPropertyType.NormalInputQuery, false, false);
            }

            // Groups the base inputs, comparison inputs, boundary queries, cut attributes, fill
            // attributes, ordering options, preview flags, cut and fill toggles, and the general
            // medium and phase. All 35 definitions declared in the class appear here exactly once.
            var definitions = new[]
            {
                // base
                m_BaseInputType,
                m_BaseElevation,
                m_BaseSurfaceQueryPropDef,
                m_BaseSubSurfaceQueryPropDef,

                // comparison
                m_ComparisonInputType,
                m_ComparisonElevation,
                m_ComparisonSurfaceQueryPropDef,

                m_OuterBoundariesQueryPropDef,
                m_HolesQueryPropDef,
                m_SuperStructureQueryPropDef,

                m_CutPhase,
                m_CutMedium,
                m_CutMediumText,
                m_CivilEngClassForComparisonAsLowest,
                m_LayerClassForComparisonAsLowest,
                m_CutGeneralAttributeFilePropDef,

                m_FillPhase,
                m_FillMedium,
                m_FillMediumText,
                m_FillPurposePropDef,
                m_FillMaterialPropDef,
                m_FillGeneralAttributeFilePropDef,
                m_BaseOverlappingSurfaceOrderMethod,
                m_BaseUserDefinedOrderForOverlappingSurfaces,
                m_BaseReprioritizeFeatureListPropertyDefinition,
                m_ComparisonOverlappingSurfaceOrderMethod,
                m_ComparisonUserDefinedOrderForOverlappingSurfaces,
                m_ComparisonReprioritizeFeatureListPropertyDefinition,

                m_Checked3DPreview,
                m_CheckedTablePreview,

                m_DoCreateCut,
                m_DoCreateFill,

                m_Medium,
                m_MediumText,
                m_Phase
            };

            var version = new Version(0, 8);

            // Converts the embedded SVG resource into a 16 by 16 bitmap for the icon. The raw SVG
            // resource is also passed to the definition alongside it.
            var image = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource(
                "ModelingVolumes_svg", ConfigurationResources.ModelingVolumes_svg, 16, 16);

            // Argument layout matches GeneralDesignTaskSerializer: tag, localized name and
            // description, bitmap, raw SVG, then the property list. It differs in passing null
            // where that class passes child permission rules, followed by false and version 0.8.
            return new TaskTypeDefinition(TAG, Cyvovo.Novapoint.Core.IO.Properties.Resources.VolumeCreatorTaskSerializer_NAME,
                Cyvovo.Novapoint.Core.IO.Properties.Resources.VolumeCreatorTaskSerializer_DESCRIPTION, image, ConfigurationResources.ModelingVolumes_svg,
                definitions, null, false, version);
        }
    }
}
