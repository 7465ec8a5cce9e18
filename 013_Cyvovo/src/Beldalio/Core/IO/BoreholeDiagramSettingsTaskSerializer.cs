/*
 * Describes a borehole diagram settings task to the GeoSuiteSerializerBase framework and gives
 * typed access to its stored values. The constructor calls SetupDefinition, which builds a
 * TaskTypeDefinition from the tag, the localized name and description, a configuration resource,
 * an array of static TaskPropertyDefinition objects and the serialization version, and hands it to
 * the base class. Each public property then reads or writes one setting by passing its matching
 * definition to the base Get/Set helpers for integers, doubles, booleans or a selection. The class
 * has no instance fields of its own, so all values live wherever the base class keeps them. The
 * definitions are static and shared by every instance, and the type initializer finishes them
 * before any constructor runs.
 */
using System;

using log4net;
using Cyvovo.Core.UnitTransformation;
using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Beldalio.Core.IO
{
    /// <summary>
    /// Serializer for Task
    /// </summary>
    public class BoreholeDiagramSettingsTaskSerializer : GeoSuiteSerializerBase
    {
        /// <summary>
        /// Passed as the last argument to every integer, double and boolean definition below, so
        /// changing this one constant changes all of them at once. Because it is const, the
        /// compiler substitutes its value, and it does not depend on the order in which static
        /// fields are initialized. The input features definition uses a four-argument constructor
        /// and does not receive it.
        /// </summary>
        private const bool Browseable = false;
        /// <summary>
        /// Tag defining the specific serializer inside the supertask.
        /// </summary>
        public const string TAG = "GeoSuiteBoreholeDiagramSettings";

        /// <summary>
        /// Construktor
        /// </summary>
        public BoreholeDiagramSettingsTaskSerializer()
            :
            base(SetupDefinition())
        {
        }

        /// <summary>
        /// Static because it runs inside the base(...) call, before the instance exists, so it can
        /// only use static members. It reads static readonly fields that are declared further down
        /// the file. Those fields are already set because every static field initializer runs
        /// before the first instance constructor. Each call creates a new TaskTypeDefinition, so
        /// every serializer instance gets its own definition object built over the same shared
        /// property definitions.
        /// </summary>
        private static TaskTypeDefinition SetupDefinition()
        {
            // Arguments in order: the TAG constant, the localized name and description, a
            // configuration resource, the property definition array, null, false and the
            // serialization version. The array order is not the declaration order; for example the
            // input features entry sits seventh. Every definition used by a public property in
            // this class appears in this array. Adding a setting therefore takes three changes: a
            // definition field, an accessor property and an entry here.
            TaskTypeDefinition typeDefinition = new TaskTypeDefinition(
                TAG,
                Resources.GeoSuiteBoreholeDiagramSettingsTaskSerializer_NAME,
                Resources.GeoSuiteBoreholeDiagramSettingsTaskSerializer_DESCRIPTION,
                ConfigurationResources.TaskType_BoreholeDiagramSettings_16,
                new[] 
                {
                    m_BoreholeDiagramSettingsScaleqTqcMaxPropDef, 
                    m_BoreholeDiagramSettingsScaleqTqcStepPropDef, 
                    m_BoreholeDiagramSettingsScalefTfcMaxPropDef, 
                    m_BoreholeDiagramSettingsScalefTfcStepPropDef,
                    m_BoreholeDiagramSettingsScalePorePressureMaxPropDef,
                    m_BoreholeDiagramSettingsScalePorePressureStepPropDef,
                    m_InputFeaturesPropDef,
                   m_BoreholeDiagramSettingsScaleVimPropDef,
                   m_BoreholeDiagramSettingsScaleSlbPropDef,
                       m_BoreholeDiagramSettingsScaleJbPropDef,
                       m_BoreholeDiagramSettingsScaleHfAPropDef,
                   m_BoreholeDiagramSettingsScaleTrTrSPropDef,
                   m_BoreholeDiagramSettingsScaleStepTrTrSPropDef,
                   m_BoreholeDiagramSettingsScaleTauMaxPropDef,
                   m_BoreholeDiagramSettingsScaleTauStepPropDef,
                   m_BoreholeDiagramSettingsScaleSensStMaxPropDef,
                   m_BoreholeDiagramSettingsScaleSensStStepPropDef,
                   m_BoreholeDiagramSettingsScaleWaterContentMaxPropDef,
                   m_BoreholeDiagramSettingsScaleWaterContentStepPropDef,
                   m_BoreholeDiagramSettingsScaleDensityMaxPropDef,
                   m_BoreholeDiagramSettingsScaleDensityStepPropDef,
                   m_BoreholeDiagramSettingsScalePenetrationTimeMaxPropDef,
                   m_BoreholeDiagramSettingsScalePenetrationTimeStepPropDef,
                   m_BoreholeDiagramSettingsScaleRateOfPenetrationMaxPropDef,
                   m_BoreholeDiagramSettingsScaleRateOfPenetrationStepPropDef,
                   m_BoreholeDiagramSettingsScaleAppliedLoadMaxPropDef,
                   m_BoreholeDiagramSettingsScaleAppliedLoadStepPropDef,
                   m_BoreholeDiagramSettingsScaleRateOfTurningMaxPropDef,
                   m_BoreholeDiagramSettingsScaleRateOfTurningStepPropDef,
                   m_BoreholeDiagramSettingsScaleFlushPressureMaxPropDef,
                   m_BoreholeDiagramSettingsScaleFlushPressureStepPropDef,
                   m_BoreholeDiagramSettingsScaleFlushFlowMaxPropDef,
                   m_BoreholeDiagramSettingsScaleFlushFlowStepPropDef,
                   m_BoreholeDiagramSettingsScaleHammerPressureMaxPropDef,
                   m_BoreholeDiagramSettingsScaleHammerPressureStepPropDef,
                   m_BoreholeDiagramSettingsScaleRotationPressureMaxPropDef,
                   m_BoreholeDiagramSettingsScaleRotationPressureStepPropDef,
                  m_BoreholeDiagramSettingsScaleDtrykkMaxPropDef,
                   m_BoreholeDiagramSettingsScaleDtrykkScalePropDef,
                   m_BoreholeDiagramSettingsScaleDreieMaxPropDef,
                   m_BoreholeDiagramSettingsScaleDreieScalePropDef,
                   m_BoreholeDiagramSettingsScaleFjellMaxPropDef,
                   m_BoreholeDiagramSettingsScaleFjellScalePropDef,
                   m_BoreholeDiagramSettingsScaleP1MaxPropDef,
                   m_BoreholeDiagramSettingsScaleP1ScalePropDef,
                   m_BoreholeDiagramSettingsScaleP2MaxPropDef,
                   m_BoreholeDiagramSettingsScaleP2ScalePropDef,
                   m_BoreholeDiagramSettingsScalePoreMaxPropDef,
                   m_BoreholeDiagramSettingsScalePoreScalePropDef,
                   m_BoreholeDiagramSettingsScaleEnkelMaxPropDef,
                   m_BoreholeDiagramSettingsScaleEnkelScalePropDef,
                   m_BoreholeDiagramSettingsScaleVBMaxPropDef,
                   m_BoreholeDiagramSettingsScaleVBScalePropDef,
                   m_BoreholeDiagramSettingsScaleCPTPropDef,
                   m_BoreholeDiagramSettingsDrawingCptTypePropDef,
                   m_BoreholeDiagramSettingsDrawingIdSizePropDef,
                   m_BoreholeDiagramSettingsDrawingTestSizePropDef,
                   m_BoreholeDiagramSettingsDrawingMethodSizePropDef,
                   m_BoreholeDiagramSettingsDrawingScaleSizePropDef,
                   m_BoreholeDiagramSettingsDrawingSoilRockDrillingFilterPropDef,
                   m_BoreholeDiagramSettingsDrawingSoilRockDrillingTypePropDef,
                   m_BoreholeDiagramSettingsDrawingWeightSoundingTypePropDef,
                   m_BoreholeDiagramSettingsDrawingSoilTestPolePropDef
                 },
                null,
                false,
                m_CurrentVersion
                );
            // Returned to the constructor, which passes it straight to the base class constructor.
            return typeDefinition;
        }

        /// <summary>
        /// Gets or sets the input features selection
        /// </summary>
        /// <value>The input features selection.</value>
        public QuadriSelection InputFeaturesSelection
        {
            // Reads through GetSelection with the input features definition. That is the only
            // definition built with TaskPropertyType.NormalInputQuery, and it is protected rather
            // than private, so derived classes can reach it.
            get { return GetSelection(m_InputFeaturesPropDef); }
            // Unlike the numeric setters, the value goes to SetSelection as it is, with no
            // unwrapping, so a null selection reaches the base helper unchanged.
            set { SetSelection(m_InputFeaturesPropDef, value); }
        }

        /// <summary>
        /// Gets or sets the scale qt,qc max
        /// </summary>
        /// <value>The scale qt,qc max.</value>
        public int? ScaleqTqcMax
        {
            // Reads the qTqcMax setting through GetIntegerProperty. Using the same definition
            // object as the setter keeps reading and writing on the same setting.
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScaleqTqcMaxPropDef); }
            // The setter unwraps with value.Value, so assigning null throws
            // InvalidOperationException before SetIntegerProperty is called, and an existing value
            // cannot be cleared through this property. Example: ScaleqTqcMax = 40 passes the plain
            // int 40 with the qTqcMax definition.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScaleqTqcMaxPropDef, value.Value); }
        }

        /// <summary>
        /// Gets or sets the scale qt,qc step
        /// </summary>
        /// <value>The scale qt,qc step.</value>
        public int? ScaleqTqcStep
        {
            // Paired with ScaleqTqcMax: both are int? and both use integer definitions, so a step
            // needs no conversion when it is compared with its maximum.
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScaleqTqcStepPropDef); }
            // ScaleqTqcStep = 5 stores 5. A null assignment throws at value.Value, and nothing is
            // written.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScaleqTqcStepPropDef, value.Value); }
        }

        /// <summary>
        /// Gets or sets the scale f,tfc max
        /// </summary>
        /// <value>The scale f,tfc max.</value>
        public int? ScalefTfcMax
        {
            // Reads through the fTfcMax definition. A getter wired to the wrong definition would
            // silently return another setting, because every definition field has the same type.
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScalefTfcMaxPropDef); }
            // ScalefTfcMax = 300 passes 300 to SetIntegerProperty. Null cannot get past
            // value.Value.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScalefTfcMaxPropDef, value.Value); }
        }

        /// <summary>
        /// Gets or sets the scale f,tfc step
        /// </summary>
        /// <value>The scale f,tfc step.</value>
        public int? ScalefTfcStep
        {
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScalefTfcStepPropDef); }
            // The step value is written on its own, so a maximum and its step can be set in either
            // order or separately.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScalefTfcStepPropDef, value.Value); }
        }


        /// <summary>
        /// This accessor has no doc comment, but it follows the same pattern as its neighbours: an
        /// int? that reads and writes through the PorePressureMax integer definition.
        /// </summary>
        public int? ScalePorePressureMax
        {
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScalePorePressureMaxPropDef); }
            // ScalePorePressureMax = 200 stores 200. Assigning null throws
            // InvalidOperationException at value.Value.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScalePorePressureMaxPropDef, value.Value); }
        }

        /// <summary>
        /// Gets or sets the scale pore pressure step
        /// </summary>
        /// <value>The scale pore pressure step.</value>
        public int? ScalePorePressureStep
        {
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScalePorePressureStepPropDef); }
            // Writes through the PorePressureStep definition. Like every numeric setter here, it
            // requires a non-null value.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScalePorePressureStepPropDef, value.Value); }
        }

        /// <summary>
        /// Property definition for the input features selection.
        /// </summary>
        protected static readonly TaskPropertyDefinition m_InputFeaturesPropDef = new TaskPropertyDefinition(
                                  "INPUTFEATURES", Resources.BoreholeDiagramSettings_INPUTFEATURES_PROPERTY_CAPTION, Resources.BoreholeDiagramSettings_INPUTFEATURES_PROPERTY_DESCRIPTION, TaskPropertyType.NormalInputQuery);

        /// <summary>
        /// The first argument is the key string carried by the definition; the caption and
        /// description come from Resources. TaskPropertyType.Integer matches the int? accessor and
        /// its GetIntegerProperty and SetIntegerProperty calls.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleqTqcMaxPropDef = new TaskPropertyDefinition(
                                   "BoreholeDiagramSettingsScaleqTqcMax", Resources.BoreholeDiagramSettingsScaleqTqcMax_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleqTqcMax_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Integer step definition. Its key string follows the field name with the m_ prefix and
        /// the PropDef suffix removed.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleqTqcStepPropDef = new TaskPropertyDefinition(
                                   "BoreholeDiagramSettingsScaleqTqcStep", Resources.BoreholeDiagramSettingsScaleqTqcStep_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleqTqcStep_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Integer definition for the fTfc maximum. Its key string mirrors the field name, as most
        /// keys in this class do.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScalefTfcMaxPropDef = new TaskPropertyDefinition(
                                   "BoreholeDiagramSettingsScalefTfcMax", Resources.BoreholeDiagramSettingsScalefTfcMax_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScalefTfcMax_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Integer definition for the fTfc step, also listed in the SetupDefinition array.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScalefTfcStepPropDef = new TaskPropertyDefinition(
                                   "BoreholeDiagramSettingsScalefTfcStep", Resources.BoreholeDiagramSettingsScalefTfcStep_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScalefTfcStep_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Integer definition behind the undocumented ScalePorePressureMax property.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScalePorePressureMaxPropDef = new TaskPropertyDefinition(
                                   "BoreholeDiagramSettingsScalePorePressureMax", Resources.BoreholeDiagramSettingsScalePorePressureMax_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScalePorePressureMax_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Integer definition for the pore pressure step. The accessor and this type must stay in
        /// step: changing the type here would also mean switching the accessor to the matching
        /// Get/Set pair.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScalePorePressureStepPropDef = new TaskPropertyDefinition(
                                   "BoreholeDiagramSettingsScalePorePressureStep", Resources.BoreholeDiagramSettingsScalePorePressureStep_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScalePorePressureStep_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Gets or sets the scale vim
        /// </summary>
        /// <value>The scale vim.</value>
        public int? ScaleVim
        {
            // A single scale value with no step partner. Vim, Slb, Jb and HfA each have one
            // setting only.
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScaleVimPropDef); }
            // ScaleVim = 100 passes 100. Setting null throws before anything is stored.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScaleVimPropDef, value.Value); }
        }


        /// <summary>
        /// The key keeps "Scale" ("BoreholeDiagramSettingsScaleVim"), but the resource names are
        /// BoreholeDiagramSettingsVim_..., without it. A search by one naming pattern will miss the
        /// other.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleVimPropDef = new TaskPropertyDefinition(
                                                     "BoreholeDiagramSettingsScaleVim", Resources.BoreholeDiagramSettingsVim_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsVim_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Gets or sets the scale slb
        /// </summary>
        /// <value>The scale slb.</value>
        public int? ScaleSlb
        {
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScaleSlbPropDef); }
            // ScaleSlb = 10 stores 10 through SetIntegerProperty. Null is rejected by value.Value.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScaleSlbPropDef, value.Value); }
        }


        /// <summary>
        /// Integer definition for the Slb scale. Its key and resource names both follow the
        /// ScaleSlb pattern.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleSlbPropDef = new TaskPropertyDefinition(
                                      "BoreholeDiagramSettingsScaleSlb", Resources.BoreholeDiagramSettingsScaleSlb_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleSlb_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Gets or sets the scale jb
        /// </summary>
        /// <value>The scale jb.</value>
        public int? ScaleJb
        {
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScaleJbPropDef); }
            // Writes the Jb scale. As with the other single-value settings, there is no step
            // property to keep consistent.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScaleJbPropDef, value.Value); }
        }


        /// <summary>
        /// Integer definition for the Jb scale, using the ScaleJb key and resources.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleJbPropDef = new TaskPropertyDefinition(
                                    "BoreholeDiagramSettingsScaleJb", Resources.BoreholeDiagramSettingsScaleJb_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleJb_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Gets or sets the scale hfa
        /// </summary>
        /// <value>The scale hfa.</value>
        public int? ScaleHfA
        {
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScaleHfAPropDef); }
            // ScaleHfA = 50 passes 50 with the HfA definition. A null value throws at value.Value.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScaleHfAPropDef, value.Value); }
        }


        /// <summary>
        /// The key string is "BoreholeDiagramSettingsHfAScale", with "Scale" placed after HfA,
        /// unlike the field and resource names. Anything that matches settings by key must use this
        /// exact string.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleHfAPropDef = new TaskPropertyDefinition(
                                     "BoreholeDiagramSettingsHfAScale", Resources.BoreholeDiagramSettingsScaleHfA_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleHfA_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Gets or sets the scale tr,trs
        /// </summary>
        /// <value>The scale tr,trs.</value>
        public int? ScaleTrTrS
        {
            // Reads the TrTrS maximum. Its step partner is named ScaleStepTrTrS, with Step before
            // the name rather than after it.
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScaleTrTrSPropDef); }
            // ScaleTrTrS = 60 stores 60. Assigning null throws InvalidOperationException.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScaleTrTrSPropDef, value.Value); }
        }

        /// <summary>
        /// Integer definition for the TrTrS maximum, with the key
        /// "BoreholeDiagramSettingsScaleTrTrS".
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleTrTrSPropDef = new TaskPropertyDefinition(
                                "BoreholeDiagramSettingsScaleTrTrS", Resources.BoreholeDiagramSettingsScaleTrTrS_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleTrTrS_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Gets or sets the scale tr,trs step
        /// </summary>
        /// <value>The scale tr,trs step.</value>
        public int? ScaleStepTrTrS
        {
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScaleStepTrTrSPropDef); }
            // ScaleStepTrTrS = 10 stores 10 through the StepTrTrS definition.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScaleStepTrTrSPropDef, value.Value); }
        }

        /// <summary>
        /// The key keeps the Step-before-name order: "BoreholeDiagramSettingsScaleStepTrTrS".
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleStepTrTrSPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleStepTrTrS", Resources.BoreholeDiagramSettingsScaleStepTrTrS_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleStepTrTrS_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Gets or sets the scale tau
        /// </summary>
        /// <value>The scale tau.</value>
        public int? ScaleTauMax
        {
            // Reads the Tau maximum as int?.
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScaleTauMaxPropDef); }
            // ScaleTauMax = 80 passes 80 with the TauMax definition. Null throws before the call.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScaleTauMaxPropDef, value.Value); }
        }

        /// <summary>
        /// The key is "BoreholeDiagramSettingsTauMax", without the "Scale" that the field name and
        /// the resource names carry.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleTauMaxPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsTauMax", Resources.BoreholeDiagramSettingsScaleTauMax_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleTauMax_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Gets or sets the scale tau step
        /// </summary>
        /// <value>The scale tau step.</value>
        public int? ScaleTauStep
        {
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScaleTauStepPropDef); }
            // ScaleTauStep = 20 stores 20. The setter does not compare it with ScaleTauMax.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScaleTauStepPropDef, value.Value); }
        }

        /// <summary>
        /// Integer definition for the Tau step. Unlike its maximum, this key does include "Scale".
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleTauStepPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleTauStep", Resources.BoreholeDiagramSettingsScaleTauStep_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleTauStep_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Gets or sets the scale sens,st max
        /// </summary>
        /// <value>The scale sens,st max.</value>
        public int? ScaleSensStMax
        {
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScaleSensStMaxPropDef); }
            // ScaleSensStMax = 100 stores 100 through the SensStMax definition.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScaleSensStMaxPropDef, value.Value); }
        }

        /// <summary>
        /// Integer definition for the SensSt maximum.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleSensStMaxPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleSensStMax", Resources.BoreholeDiagramSettingsScaleSensStMax_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleSensStMax_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Gets or sets the scale sens,st step
        /// </summary>
        /// <value>The scale sens,st step.</value>
        public int? ScaleSensStStep
        {
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScaleSensStStepPropDef); }
            // ScaleSensStStep = 25 stores 25. A null assignment throws at value.Value.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScaleSensStStepPropDef, value.Value); }
        }

        /// <summary>
        /// Integer definition for the SensSt step, with a key matching its field name.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleSensStStepPropDef = new TaskPropertyDefinition(
                                         "BoreholeDiagramSettingsScaleSensStStep", Resources.BoreholeDiagramSettingsScaleSensStStep_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleSensStStep_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Gets or sets the scale water content max
        /// </summary>
        /// <value>The scale water content max.</value>
        public int? ScaleWaterContentMax
        {
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScaleWaterContentMaxPropDef); }
            // ScaleWaterContentMax = 120 passes 120 to SetIntegerProperty.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScaleWaterContentMaxPropDef, value.Value); }
        }

        /// <summary>
        /// Integer definition for the water content maximum.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleWaterContentMaxPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleWaterContentMax", Resources.BoreholeDiagramSettingsScaleWaterContentMax_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleWaterContentMax_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Gets or sets the scale water content step
        /// </summary>
        /// <value>The scale water content step.</value>
        public int? ScaleWaterContentStep
        {
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScaleWaterContentStepPropDef); }
            // ScaleWaterContentStep = 20 stores 20. Nothing checks that it is smaller than the
            // maximum.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScaleWaterContentStepPropDef, value.Value); }
        }


        /// <summary>
        /// Integer definition for the water content step.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleWaterContentStepPropDef = new TaskPropertyDefinition(
                                 "BoreholeDiagramSettingsScaleWaterContentStep", Resources.BoreholeDiagramSettingsScaleWaterContentStep_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleWaterContentStep_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Gets or sets the scale density max
        /// </summary>
        /// <value>The scale density max.</value>
        public double? ScaleDensityMax
        {
            // The first double-typed setting: the density pair reads through GetDoubleProperty
            // rather than the integer helper.
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleDensityMaxPropDef); }
            // ScaleDensityMax = 2.2 passes 2.2. An int literal also works through implicit
            // conversion, so ScaleDensityMax = 2 stores 2.0. Null throws at value.Value.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleDensityMaxPropDef, value.Value); }
        }

        /// <summary>
        /// TaskPropertyType.Double matches the double? accessor. Using Integer here while the
        /// accessor stays on GetDoubleProperty would make the definition type and the accessor
        /// disagree.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleDensityMaxPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleDensityMax", Resources.BoreholeDiagramSettingsScaleDensityMax_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleDensityMax_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale density step
        /// </summary>
        /// <value>The scale density step.</value>
        public double? ScaleDensityStep
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleDensityStepPropDef); }
            // ScaleDensityStep = 0.1 stores 0.1 through SetDoubleProperty.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleDensityStepPropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the density step.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleDensityStepPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleDensityStep", Resources.BoreholeDiagramSettingsScaleDensityStep_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleDensityStep_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale penetration time max
        /// </summary>
        /// <value>The scale penetration time max.</value>
        public int? ScalePenetrationTimeMax
        {
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScalePenetrationTimeMaxPropDef); }
            // Back to integers: ScalePenetrationTimeMax = 30 stores 30. A fractional value needs
            // an explicit cast, because double does not convert implicitly to int?.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScalePenetrationTimeMaxPropDef, value.Value); }
        }

        /// <summary>
        /// Integer definition for the penetration time maximum.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScalePenetrationTimeMaxPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScalePenetrationTimeMax", Resources.BoreholeDiagramSettingsScalePenetrationTimeMax_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScalePenetrationTimeMax_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Gets or sets the scale penetration time step
        /// </summary>
        /// <value>The scale penetration time step.</value>
        public int? ScalePenetrationTimeStep
        {
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScalePenetrationTimeStepPropDef); }
            // ScalePenetrationTimeStep = 5 stores 5 with the PenetrationTimeStep definition.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScalePenetrationTimeStepPropDef, value.Value); }
        }

        /// <summary>
        /// Integer definition for the penetration time step.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScalePenetrationTimeStepPropDef = new TaskPropertyDefinition(
                                 "BoreholeDiagramSettingsScalePenetrationTimeStep", Resources.BoreholeDiagramSettingsScalePenetrationTimeStep_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScalePenetrationTimeStep_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Gets or sets the scale rate of penetration max
        /// </summary>
        /// <value>The scale rate of penetration max.</value>
        public int? ScaleRateOfPenetrationMax
        {
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScaleRateOfPenetrationMaxPropDef); }
            // ScaleRateOfPenetrationMax = 100 stores 100. Null throws InvalidOperationException.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScaleRateOfPenetrationMaxPropDef, value.Value); }
        }

        /// <summary>
        /// Integer definition for the rate of penetration maximum.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleRateOfPenetrationMaxPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleRateOfPenetrationMax", Resources.BoreholeDiagramSettingsScaleRateOfPenetrationMax_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleRateOfPenetrationMax_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Gets or sets the scale rate of penetration step
        /// </summary>
        /// <value>The scale rate of penetration step.</value>
        public int? ScaleRateOfPenetrationStep
        {
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScaleRateOfPenetrationStepPropDef); }
            // ScaleRateOfPenetrationStep = 20 passes 20 to SetIntegerProperty.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScaleRateOfPenetrationStepPropDef, value.Value); }
        }


        /// <summary>
        /// Integer definition for the rate of penetration step.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleRateOfPenetrationStepPropDef = new TaskPropertyDefinition(
                                 "BoreholeDiagramSettingsScaleRateOfPenetrationStep", Resources.BoreholeDiagramSettingsScaleRateOfPenetrationStep_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleRateOfPenetrationStep_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Gets or sets the scale applied load max
        /// </summary>
        /// <value>The scale applied load max.</value>
        public double? ScaleAppliedLoadMax
        {
            // The applied load pair is double-typed, unlike the penetration settings just above
            // it.
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleAppliedLoadMaxPropDef); }
            // ScaleAppliedLoadMax = 2.5 stores 2.5. Null cannot be assigned without throwing.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleAppliedLoadMaxPropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the applied load maximum.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleAppliedLoadMaxPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleAppliedLoadMax", Resources.BoreholeDiagramSettingsScaleAppliedLoadMax_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleAppliedLoadMax_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale applied load step
        /// </summary>
        /// <value>The scale applied load step.</value>
        public double? ScaleAppliedLoadStep
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleAppliedLoadStepPropDef); }
            // ScaleAppliedLoadStep = 0.5 stores 0.5 through SetDoubleProperty.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleAppliedLoadStepPropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the applied load step.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleAppliedLoadStepPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleAppliedLoadStep", Resources.BoreholeDiagramSettingsScaleAppliedLoadStep_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleAppliedLoadStep_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale rate of turning max
        /// </summary>
        /// <value>The scale rate of turning max.</value>
        public int? ScaleRateOfTurningMax
        {
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScaleRateOfTurningMaxPropDef); }
            // ScaleRateOfTurningMax = 50 stores 50 as an integer.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScaleRateOfTurningMaxPropDef, value.Value); }
        }

        /// <summary>
        /// Integer definition for the rate of turning maximum.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleRateOfTurningMaxPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleRateOfTurningMax", Resources.BoreholeDiagramSettingsScaleRateOfTurningMax_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleRateOfTurningMax_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Gets or sets the scale rate of turning step
        /// </summary>
        /// <value>The scale rate of turning step.</value>
        public int? ScaleRateOfTurningStep
        {
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScaleRateOfTurningStepPropDef); }
            // ScaleRateOfTurningStep = 10 stores 10. A null value throws at value.Value.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScaleRateOfTurningStepPropDef, value.Value); }
        }

        /// <summary>
        /// Integer definition for the rate of turning step.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleRateOfTurningStepPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleRateOfTurningStep", Resources.BoreholeDiagramSettingsScaleRateOfTurningStep_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleRateOfTurningStep_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Gets or sets the scale flush pressure max
        /// </summary>
        /// <value>The scale flush pressure max.</value>
        public double? ScaleFlushPressureMax
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleFlushPressureMaxPropDef); }
            // ScaleFlushPressureMax = 4.0 passes 4.0 to SetDoubleProperty.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleFlushPressureMaxPropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the flush pressure maximum.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleFlushPressureMaxPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleFlushPressureMax", Resources.BoreholeDiagramSettingsScaleFlushPressureMax_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleFlushPressureMax_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale flush pressure step
        /// </summary>
        /// <value>The scale flush pressure step.</value>
        public double? ScaleFlushPressureStep
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleFlushPressureStepPropDef); }
            // ScaleFlushPressureStep = 1.0 stores 1.0.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleFlushPressureStepPropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the flush pressure step.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleFlushPressureStepPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleFlushPressureStep", Resources.BoreholeDiagramSettingsScaleFlushPressureStep_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleFlushPressureStep_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale flush flow max
        /// </summary>
        /// <value>The scale flush flow max.</value>
        public int? ScaleFlushFlowMax
        {
            // The flush flow maximum is int? and uses the integer helpers, while
            // ScaleFlushFlowStep below is double?, so the two members of this pair need different
            // value types.
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsScaleFlushFlowMaxPropDef); }
            // ScaleFlushFlowMax = 100 stores 100. A value such as 100.5 would need an explicit
            // cast, which truncates it to 100.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsScaleFlushFlowMaxPropDef, value.Value); }
        }

        /// <summary>
        /// TaskPropertyType.Integer, which matches the int? accessor above.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleFlushFlowMaxPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleFlushFlowMax", Resources.BoreholeDiagramSettingsScaleFlushFlowMax_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleFlushFlowMax_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// Gets or sets the scale flush flow step
        /// </summary>
        /// <value>The scale flush flow step.</value>
        public double? ScaleFlushFlowStep
        {
            // Reads the flush flow step as double?, through GetDoubleProperty.
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleFlushFlowStepPropDef); }
            // ScaleFlushFlowStep = 12.5 stores 12.5 through SetDoubleProperty.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleFlushFlowStepPropDef, value.Value); }
        }

        /// <summary>
        /// TaskPropertyType.Double, which matches the double? accessor, although its maximum is
        /// Integer.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleFlushFlowStepPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleFlushFlowStep", Resources.BoreholeDiagramSettingsScaleFlushFlowStep_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleFlushFlowStep_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale hammer pressure max
        /// </summary>
        /// <value>The scale hammer pressure max.</value>
        public double? ScaleHammerPressureMax
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleHammerPressureMaxPropDef); }
            // ScaleHammerPressureMax = 6.0 stores 6.0. Null throws before the call.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleHammerPressureMaxPropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the hammer pressure maximum.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleHammerPressureMaxPropDef = new TaskPropertyDefinition(
                                 "BoreholeDiagramSettingsScaleHammerPressureMax", Resources.BoreholeDiagramSettingsScaleHammerPressureMax_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleHammerPressureMax_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale hammer pressure step
        /// </summary>
        /// <value>The scale hammer pressure step.</value>
        public double? ScaleHammerPressureStep
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleHammerPressureStepPropDef); }
            // ScaleHammerPressureStep = 2.0 passes 2.0 with the HammerPressureStep definition.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleHammerPressureStepPropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the hammer pressure step.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleHammerPressureStepPropDef = new TaskPropertyDefinition(
                                "BoreholeDiagramSettingsScaleHammerPressureStep", Resources.BoreholeDiagramSettingsScaleHammerPressureStep_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleHammerPressureStep_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale rotation pressure max
        /// </summary>
        /// <value>The scale rotation pressure max.</value>
        public double? ScaleRotationPressureMax
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleRotationPressureMaxPropDef); }
            // ScaleRotationPressureMax = 8.0 stores 8.0.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleRotationPressureMaxPropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the rotation pressure maximum.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleRotationPressureMaxPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleRotationPressureMax", Resources.BoreholeDiagramSettingsScaleRotationPressureMax_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleRotationPressureMax_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale rotation pressure step
        /// </summary>
        /// <value>The scale rotation pressure step.</value>
        public double? ScaleRotationPressureStep
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleRotationPressureStepPropDef); }
            // ScaleRotationPressureStep = 2.0 stores 2.0. Null is rejected by value.Value.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleRotationPressureStepPropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the rotation pressure step.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleRotationPressureStepPropDef = new TaskPropertyDefinition(
                                 "BoreholeDiagramSettingsScaleRotationPressureStep", Resources.BoreholeDiagramSettingsScaleRotationPressureStep_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleRotationPressureStep_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale dtrykk max
        /// </summary>
        /// <value>The scale dtrykk max.</value>
        public double? ScaleDtrykkMax
        {
            // From here on, the pairs are named Max and Scale instead of Max and Step; Dtrykk is
            // the first of these.
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleDtrykkMaxPropDef); }
            // ScaleDtrykkMax = 30.0 passes 30.0 to SetDoubleProperty.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleDtrykkMaxPropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the Dtrykk maximum.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleDtrykkMaxPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleDtrykkMax", Resources.BoreholeDiagramSettingsScaleDtrykkMax_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleDtrykkMax_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale dtrykk scale
        /// </summary>
        /// <value>The scale dtrykk scale.</value>
        public double? ScaleDtrykkScale
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleDtrykkScalePropDef); }
            // ScaleDtrykkScale = 5.0 stores 5.0 with the DtrykkScale definition.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleDtrykkScalePropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the Dtrykk scale value.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleDtrykkScalePropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleDtrykkScale", Resources.BoreholeDiagramSettingsScaleDtrykkScale_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleDtrykkScale_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale dreie max
        /// </summary>
        /// <value>The scale dreie max.</value>
        public double? ScaleDreieMax
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleDreieMaxPropDef); }
            // ScaleDreieMax = 100.0 stores 100.0. Assigning null throws InvalidOperationException.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleDreieMaxPropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the Dreie maximum.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleDreieMaxPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleDreieMax", Resources.BoreholeDiagramSettingsScaleDreieMax_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleDreieMax_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale dreie scale
        /// </summary>
        /// <value>The scale dreie scale.</value>
        public double? ScaleDreieScale
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleDreieScalePropDef); }
            // ScaleDreieScale = 25.0 stores 25.0.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleDreieScalePropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the Dreie scale value.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleDreieScalePropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleDreieScale", Resources.BoreholeDiagramSettingsScaleDreieScale_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleDreieScale_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale fjell max
        /// </summary>
        /// <value>The scale fjell max.</value>
        public double? ScaleFjellMax
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleFjellMaxPropDef); }
            // ScaleFjellMax = 10.0 passes 10.0 with the FjellMax definition.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleFjellMaxPropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the Fjell maximum.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleFjellMaxPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleFjellMax", Resources.BoreholeDiagramSettingsScaleFjellMax_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleFjellMax_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale fjell scale
        /// </summary>
        /// <value>The scale fjell scale.</value>
        public double? ScaleFjellScale
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleFjellScalePropDef); }
            // ScaleFjellScale = 2.0 stores 2.0.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleFjellScalePropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the Fjell scale value.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleFjellScalePropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleFjellScale", Resources.BoreholeDiagramSettingsScaleFjellScale_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleFjellScale_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale p1 max
        /// </summary>
        /// <value>The scale p1 max.</value>
        public double? ScaleP1Max
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleP1MaxPropDef); }
            // ScaleP1Max = 500.0 stores 500.0 through SetDoubleProperty.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleP1MaxPropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the P1 maximum.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleP1MaxPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleP1Max", Resources.BoreholeDiagramSettingsScaleP1Max_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleP1Max_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale p1 scale
        /// </summary>
        /// <value>The scale p1 scale.</value>
        public double? ScaleP1Scale
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleP1ScalePropDef); }
            // ScaleP1Scale = 100.0 stores 100.0. A null value throws at value.Value.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleP1ScalePropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the P1 scale value.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleP1ScalePropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleP1Scale", Resources.BoreholeDiagramSettingsScaleP1Scale_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleP1Scale_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale p2 max
        /// </summary>
        /// <value>The scale p2 max.</value>
        public double? ScaleP2Max
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleP2MaxPropDef); }
            // ScaleP2Max = 500.0 stores 500.0 with the P2Max definition.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleP2MaxPropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the P2 maximum.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleP2MaxPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleP2Max", Resources.BoreholeDiagramSettingsScaleP2Max_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleP2Max_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale p2 scale
        /// </summary>
        /// <value>The scale p2 scale.</value>
        public double? ScaleP2Scale
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleP2ScalePropDef); }
            // ScaleP2Scale = 100.0 stores 100.0.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleP2ScalePropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the P2 scale value.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleP2ScalePropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleP2Scale", Resources.BoreholeDiagramSettingsScaleP2Scale_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleP2Scale_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale p max
        /// </summary>
        /// <value>The scale p max.</value>
        public double? ScalePoreMax
        {
            // Separate from ScalePorePressureMax: this one is double? and uses its own PoreMax
            // definition, so the two never share a value.
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScalePoreMaxPropDef); }
            // ScalePoreMax = 200.0 stores 200.0.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScalePoreMaxPropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the Pore maximum. Its key differs from the integer
        /// "BoreholeDiagramSettingsScalePorePressureMax".
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScalePoreMaxPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScalePoreMax", Resources.BoreholeDiagramSettingsScalePoreMax_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScalePoreMax_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale p scale
        /// </summary>
        /// <value>The scale p scale.</value>
        public double? ScalePoreScale
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScalePoreScalePropDef); }
            // ScalePoreScale = 50.0 stores 50.0 with the PoreScale definition.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScalePoreScalePropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the Pore scale value.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScalePoreScalePropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScalePoreScale", Resources.BoreholeDiagramSettingsScalePoreScale_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScalePoreScale_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale enkel max
        /// </summary>
        /// <value>The scale enkel max.</value>
        public double? ScaleEnkelMax
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleEnkelMaxPropDef); }
            // ScaleEnkelMax = 20.0 stores 20.0. Null throws before SetDoubleProperty.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleEnkelMaxPropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the Enkel maximum.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleEnkelMaxPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleEnkelMax", Resources.BoreholeDiagramSettingsScaleEnkelMax_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleEnkelMax_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale enkel scale
        /// </summary>
        /// <value>The scale enkel scale.</value>
        public double? ScaleEnkelScale
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleEnkelScalePropDef); }
            // ScaleEnkelScale = 5.0 stores 5.0.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleEnkelScalePropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the Enkel scale value.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleEnkelScalePropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleEnkelScale", Resources.BoreholeDiagramSettingsScaleEnkelScale_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleEnkelScale_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale vb max
        /// </summary>
        /// <value>The scale vb max.</value>
        public double? ScaleVBMax
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleVBMaxPropDef); }
            // ScaleVBMax = 40.0 passes 40.0 with the VBMax definition.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleVBMaxPropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the VB maximum.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleVBMaxPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleVBMax", Resources.BoreholeDiagramSettingsScaleVBMax_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleVBMax_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale vb scale
        /// </summary>
        /// <value>The scale vb scale.</value>
        public double? ScaleVBScale
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleVBScalePropDef); }
            // ScaleVBScale = 10.0 stores 10.0.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleVBScalePropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the VB scale value.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleVBScalePropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleVBScale", Resources.BoreholeDiagramSettingsScaleVBScale_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleVBScale_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the scale cpt
        /// </summary>
        /// <value>The scale cpt.</value>
        public double? ScaleCPT
        {
            // A single double scale with no Max/Scale or Max/Step partner.
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsScaleCPTPropDef); }
            // ScaleCPT = 1.0 stores 1.0. Assigning null throws InvalidOperationException.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsScaleCPTPropDef, value.Value); }
        }

        /// <summary>
        /// Double definition for the CPT scale. It is the last Scale entry before the Drawing
        /// settings in the SetupDefinition array.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsScaleCPTPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsScaleCPT", Resources.BoreholeDiagramSettingsScaleCPT_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleCPT_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);
        /// <summary>
        /// Gets or sets the CPT type
        /// </summary>
        public int? DrawingCptType
        {
            // The Drawing settings start here. The CPT type is kept as a plain int?, and nothing
            // in this class limits which integers are accepted.
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsDrawingCptTypePropDef); }
            // DrawingCptType = 1 stores 1. Any int passes, since there is no range check before
            // SetIntegerProperty.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsDrawingCptTypePropDef, value.Value); }
        }

        /// <summary>
        /// The key includes "Drawing", but the resource names are
        /// BoreholeDiagramSettingsCptType_..., without it.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsDrawingCptTypePropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsDrawingCptType", Resources.BoreholeDiagramSettingsCptType_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsCptType_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);


        /// <summary>
        /// Gets or sets the size of the drawing id.
        /// </summary>
        /// <value>The size of the drawing id.</value>
        public double? DrawingIdSize
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsDrawingIdSizePropDef); }
            // DrawingIdSize = 2.5 stores 2.5 through SetDoubleProperty.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsDrawingIdSizePropDef, value.Value); }
        }

        /// <summary>
        /// Double definition whose resources are named IdSize rather than DrawingIdSize.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsDrawingIdSizePropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsDrawingIdSize", Resources.BoreholeDiagramSettingsIdSize_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsIdSize_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the size of the drawing test.
        /// </summary>
        /// <value>The size of the drawing test.</value>
        public double? DrawingTestSize
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsDrawingTestSizePropDef); }
            // DrawingTestSize = 2.0 stores 2.0. Null throws at value.Value.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsDrawingTestSizePropDef, value.Value); }
        }

        /// <summary>
        /// Double definition with TestSize resource names.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsDrawingTestSizePropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsDrawingTestSize", Resources.BoreholeDiagramSettingsTestSize_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsTestSize_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the size of the drawing method.
        /// </summary>
        /// <value>The size of the drawing method.</value>
        public double? DrawingMethodSize
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsDrawingMethodSizePropDef); }
            // DrawingMethodSize = 1.8 stores 1.8.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsDrawingMethodSizePropDef, value.Value); }
        }

        /// <summary>
        /// Double definition with MethodSize resource names.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsDrawingMethodSizePropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsDrawingMethodSize", Resources.BoreholeDiagramSettingsMethodSize_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsMethodSize_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// Gets or sets the size of the drawing scale.
        /// </summary>
        /// <value>The size of the drawing scale.</value>
        public double? DrawingScaleSize
        {
            get { return GetDoubleProperty(m_BoreholeDiagramSettingsDrawingScaleSizePropDef); }
            // DrawingScaleSize = 1.5 stores 1.5 with the DrawingScaleSize definition.
            set { SetDoubleProperty(m_BoreholeDiagramSettingsDrawingScaleSizePropDef, value.Value); }
        }

        /// <summary>
        /// Double definition with ScaleSize resource names. It is unrelated to the Scale… maximum
        /// and step settings above.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsDrawingScaleSizePropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsDrawingScaleSize", Resources.BoreholeDiagramSettingsScaleSize_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsScaleSize_PROPERTY_DESCRIPTION, TaskPropertyType.Double, Browseable);

        /// <summary>
        /// An undocumented bool? setting that reads and writes through the boolean helpers with the
        /// SoilRockDrillingFilter definition.
        /// </summary>
        public bool? DrawingSoilRockDrillingFilter
        {
            // The value comes from GetBooleanProperty, the only helper besides the selection
            // helpers that is not numeric.
            get { return GetBooleanProperty(m_BoreholeDiagramSettingsDrawingSoilRockDrillingFilterPropDef); }
            // DrawingSoilRockDrillingFilter = true passes true. Null throws at value.Value, so the
            // flag cannot be reset to null through this setter.
            set { SetBooleanProperty(m_BoreholeDiagramSettingsDrawingSoilRockDrillingFilterPropDef, value.Value); }
        }

        /// <summary>
        /// The key is "BoreholeDiagramSettingsSoilRockDrillingFilter", without the "Drawing" in the
        /// field name. Its type is Boolean, to match GetBooleanProperty.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsDrawingSoilRockDrillingFilterPropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsSoilRockDrillingFilter", Resources.BoreholeDiagramSettingsSoilRockDrillingFilter_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsSoilRockDrillingFilter_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean, Browseable);

        /// <summary>
        /// An undocumented int? setting that stores a drilling type number through the integer
        /// helpers.
        /// </summary>
        public int? DrawingSoilRockDrillingType
        {
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsDrawingSoilRockDrillingTypePropDef); }
            // DrawingSoilRockDrillingType = 2 stores 2. No range check happens here.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsDrawingSoilRockDrillingTypePropDef, value.Value); }
        }

        /// <summary>
        /// The key omits "Drawing": "BoreholeDiagramSettingsSoilRockDrillingType".
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsDrawingSoilRockDrillingTypePropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsSoilRockDrillingType", Resources.BoreholeDiagramSettingsSoilRockDrillingType_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsSoilRockDrillingType_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// An undocumented int? setting for the weight sounding type, following the same integer
        /// pattern.
        /// </summary>
        public int? DrawingWeightSoundingType
        {
            get { return GetIntegerProperty(m_BoreholeDiagramSettingsDrawingWeightSoundingTypePropDef); }
            // DrawingWeightSoundingType = 0 stores 0. Zero passes just like any other int, and
            // only null is rejected.
            set { SetIntegerProperty(m_BoreholeDiagramSettingsDrawingWeightSoundingTypePropDef, value.Value); }
        }

        /// <summary>
        /// The key omits "Drawing": "BoreholeDiagramSettingsWeightSoundingType".
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsDrawingWeightSoundingTypePropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsWeightSoundingType", Resources.BoreholeDiagramSettingsWeightSoundingType_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsWeightSoundingType_PROPERTY_DESCRIPTION, TaskPropertyType.Integer, Browseable);

        /// <summary>
        /// An undocumented bool? setting, the second boolean in the class, and the last entry in
        /// the SetupDefinition array.
        /// </summary>
        public bool? DrawingSoilTestPole
        {
            get { return GetBooleanProperty(m_BoreholeDiagramSettingsDrawingSoilTestPolePropDef); }
            // DrawingSoilTestPole = false stores false. Only a null assignment throws.
            set { SetBooleanProperty(m_BoreholeDiagramSettingsDrawingSoilTestPolePropDef, value.Value); }
        }

        /// <summary>
        /// The key is "BoreholeDiagramSettingsTestPole", which drops both "Drawing" and "Soil" from
        /// the field name. Its resources keep the SoilTestPole name.
        /// </summary>
        private static readonly TaskPropertyDefinition m_BoreholeDiagramSettingsDrawingSoilTestPolePropDef = new TaskPropertyDefinition(
                               "BoreholeDiagramSettingsTestPole", Resources.BoreholeDiagramSettingsSoilTestPole_PROPERTY_CAPTION, Resources.BoreholeDiagramSettingsSoilTestPole_PROPERTY_DESCRIPTION, TaskPropertyType.Boolean, Browseable);

        /// <summary>
        /// The current version of the serialization code. This will NOT equal %VERSION% in Beldalio.
        /// </summary>
        private static readonly Version m_CurrentVersion = new Version(1, 0);
    }
}
