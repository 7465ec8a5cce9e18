/*
 * Defines the land use planning task type and gives typed access to its settings. Twelve static
 * property definitions are built once, at class load. The parameterless constructor bundles them,
 * with an icon and the raw SVG resource, into a TaskTypeDefinition for the base class. Each public
 * property then reads or writes its value through the base class's Get/Set helpers, keyed by the
 * matching static definition. The second constructor takes a caller-supplied type definition, but
 * the accessors still key on this class's static definitions.
 */
using System.Drawing;
using System.Collections.Generic;


using Cyvovo.Core.UI.Utils;
using Cyvovo.Core.Math;

using Cyvovo.Beldalio.Core.IO.Properties;
using Resources = Cyvovo.Novapoint.Core.IO.Properties.Resources;

using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Beldalio.Core.IO
{
    /// <summary>
    /// A task serializer for land use planning
    /// </summary>
    public class LandUsePlanningTaskSerializer : AttachedProjectAndConversionFileTaskSerializerBase
    {
        /// <summary>
        /// The tag for the task type.
        /// </summary>
        public const string TAG = "LandUsePlanning";

        /// <summary>
        /// The first argument is the key string the value is stored under. The last argument is
        /// true here and on every single-string definition, and false only on the string-list
        /// definition for possible plan types.
        /// </summary>
        private static readonly TaskPropertyDefinition m_PlanTypePropDef = new TaskPropertyDefinition(
            "PlanType",
            Resources.LandUsePlanning_PlanType_PROPERTY_CAPTION,
            Resources.LandUsePlanning_PlanType_PROPERTY_DESCRIPTION,
            TaskPropertyType.String,
            true);

        /// <summary>
        /// Backs the Standard property. It is built the same way as the plan type definition: a
        /// string value whose caption and description come from the resources.
        /// </summary>
        private static readonly TaskPropertyDefinition m_StandardPropDef = new TaskPropertyDefinition(
            "Standard",
            Resources.LandUsePlanning_Standard_PROPERTY_CAPTION,
            Resources.LandUsePlanning_Standard_PROPERTY_DESCRIPTION,
            TaskPropertyType.String,
            true);

        /// <summary>
        /// This is the only definition of type StringList, so its accessor goes through the list
        /// helpers and exchanges List&lt;string&gt; rather than string.
        /// </summary>
        private static readonly TaskPropertyDefinition m_PossiblePlanTypesPropDef = new TaskPropertyDefinition(
            "PossiblePlanTypes",
            Resources.LandUsePlanning_PossiblePlanType_PROPERTY_CAPTION,
            Resources.LandUsePlanning_PossiblePlanTypes_PROPERTY_DESCRIPTION,
            TaskPropertyType.StringList,
            false);

        /// <summary>
        /// Begins the group of nine all-instances definitions, which runs through municipality.
        /// Each one is a single string value whose key matches its property name, except for the
        /// date of digitisation.
        /// </summary>
        private static readonly TaskPropertyDefinition m_AllInstancesMeasuringMethod = new TaskPropertyDefinition(
            "AllInstancesMeasuringMethod",
            Resources.LandUsePlanning_ALI_MeasuringMethod_PROPERTY_CAPTION,
            Resources.LandUsePlanning_ALI_MeasuringMethod_PROPERTY_DESCRIPTION,
            TaskPropertyType.String,
            true);

        /// <summary>
        /// Backs AllInstancesAccuracy. It is declared as a string like the rest of the group, so
        /// any numeric accuracy travels as text.
        /// </summary>
        private static readonly TaskPropertyDefinition m_AllInstancesAccuracy = new TaskPropertyDefinition(
            "AllInstancesAccuracy",
            Resources.LandUsePlanning_ALI_Accuracy_PROPERTY_CAPTION,
            Resources.LandUsePlanning_ALI_Accuracy_PROPERTY_DESCRIPTION,
            TaskPropertyType.String,
            true);

        /// <summary>
        /// Backs AllInstancesVerticalLevel. It takes the same string type and true flag as the
        /// other all-instances entries.
        /// </summary>
        private static readonly TaskPropertyDefinition m_AllInstancesVerticalLevel = new TaskPropertyDefinition(
            "AllInstancesVerticalLevel",
            Resources.LandUsePlanning_ALI_VerticalLevel_PROPERTY_CAPTION,
            Resources.LandUsePlanning_ALI_VerticalLevel_PROPERTY_DESCRIPTION,
            TaskPropertyType.String,
            true);

        /// <summary>
        /// The date is stored as a String property, not as a date type. Callers therefore format
        /// and parse it themselves.
        /// </summary>
        private static readonly TaskPropertyDefinition m_AllInstancesDateOfUpdate = new TaskPropertyDefinition(
            "AllInstancesDateOfUpdate",
            Resources.LandUsePlanning_ALI_DateOfUpdate_PROPERTY_CAPTION,
            Resources.LandUsePlanning_ALI_DateOfUpdate_PROPERTY_DESCRIPTION,
            TaskPropertyType.String,
            true);

        /// <summary>
        /// The key here is "DateOfDigitisation", without the "AllInstances" prefix the other keys
        /// in this group carry. Anything that looks the value up by key must use this exact text.
        /// </summary>
        private static readonly TaskPropertyDefinition m_AllInstancesDateOfDigitisation = new TaskPropertyDefinition(
            "DateOfDigitisation",
            Resources.LandUsePlanning_ALI_DateOfDigitisation_PROPERTY_CAPTION,
            Resources.LandUsePlanning_ALI_DateOfDigitisation_PROPERTY_DESCRIPTION,
            TaskPropertyType.String,
            true);

        /// <summary>
        /// Backs AllInstancesPlanId. This is a separate string setting from the PlanType and
        /// Standard definitions above.
        /// </summary>
        private static readonly TaskPropertyDefinition m_AllInstancesPlanId = new TaskPropertyDefinition(
            "AllInstancesPlanId",
            Resources.LandUsePlanning_ALI_PlanId_PROPERTY_CAPTION,
            Resources.LandUsePlanning_ALI_PlanId_PROPERTY_DESCRIPTION,
            TaskPropertyType.String,
            true);

        /// <summary>
        /// Backs AllInstancesCountry. It is one of three place definitions, with county and
        /// municipality, that are declared side by side.
        /// </summary>
        private static readonly TaskPropertyDefinition m_AllInstancesCountry = new TaskPropertyDefinition(
            "AllInstancesCountry",
            Resources.LandUsePlanning_ALI_Country_PROPERTY_CAPTION,
            Resources.LandUsePlanning_ALI_Country_PROPERTY_DESCRIPTION,
            TaskPropertyType.String,
            true);

        /// <summary>
        /// Backs AllInstancesCounty. Its key and caption resource are specific to the county.
        /// </summary>
        private static readonly TaskPropertyDefinition m_AllInstancesCounty = new TaskPropertyDefinition(
            "AllInstancesCounty",
            Resources.LandUsePlanning_ALI_County_PROPERTY_CAPTION,
            Resources.LandUsePlanning_ALI_Country_PROPERTY_DESCRIPTION,
            TaskPropertyType.String,
            true);

        /// <summary>
        /// Backs AllInstancesMunicipality. This is the last definition, and it is also the last
        /// entry in the array the constructor passes to the base class.
        /// </summary>
        private static readonly TaskPropertyDefinition m_AllInstancesMunicipality = new TaskPropertyDefinition(
            "AllInstancesMunicipality",
            Resources.LandUsePlanning_ALI_Municipality_PROPERTY_CAPTION,
            Resources.LandUsePlanning_ALI_Municipality_PROPERTY_DESCRIPTION,
            TaskPropertyType.String,
            true);


        /// <summary>
        /// Constructs an instance of the task serializer.
        /// </summary>
        public LandUsePlanningTaskSerializer()
            : base(
                new TaskTypeDefinition(
                    "LandUsePlanning",
                    Resources.LandUsePlanningTaskSerializer_NAME,
                    Resources.LandUsePlanningTaskSerializer_DESCRIPTION,
                    SvgAsBitmap(),
                    ConfigurationResources.BeldalioLandUsePlanning_svg,
                    new TaskPropertyDefinition[]
                    {
                        m_PlanTypePropDef,
                        m_StandardPropDef,
                        m_PossiblePlanTypesPropDef,
                        m_AllInstancesMeasuringMethod,
                        m_AllInstancesAccuracy,
                        m_AllInstancesVerticalLevel,
                        m_AllInstancesDateOfUpdate,
                        m_AllInstancesDateOfDigitisation,
                        m_AllInstancesPlanId,
                        m_AllInstancesCountry,
                        m_AllInstancesCounty,
                        m_AllInstancesMunicipality
                    }),
                false)
        { }



        /// <summary>
        /// Retrieves the task type SVG icon as a 16x16 bitmap image
        /// </summary>
        private static Image SvgAsBitmap()
        {
            // Runs inside the constructor's base-call arguments, before any instance exists, which
            // is why it must be static. The resource name and the SVG data it converts are the
            // same resource the constructor passes unconverted, fixed at 16 by 16 pixels.
            return BaseSvgImageHelper.Create().
                ConvertSvgToBitmap_FromResource("BeldalioLandUsePlanning_svg", ConfigurationResources.BeldalioLandUsePlanning_svg, 16, 16);
        }

        /// <summary>
        /// Generic constructor
        /// </summary>
        public LandUsePlanningTaskSerializer(TaskTypeDefinition taskTypeDefinition)
            : base(taskTypeDefinition, false)
        {
        }

        /// <summary>
        /// The plan type.
        /// </summary>
        public string PlanType
        {
            // Reads by definition rather than by a stored field. The value lives in the base
            // class's property storage, so it follows whatever that storage holds after loading.
            get { return this.GetStringProperty(m_PlanTypePropDef); }
            // Writes through the same definition the getter reads. A value set here is therefore
            // read back by PlanType.
            set { this.SetStringProperty(m_PlanTypePropDef, value); }
        }

        /// <summary>
        /// The standard.
        /// </summary>
        public string Standard
        {
            // Uses the same get-by-definition pattern as PlanType, keyed on the standard
            // definition.
            get { return this.GetStringProperty(m_StandardPropDef); }
            set { this.SetStringProperty(m_StandardPropDef, value); }
        }

        /// <summary>
        /// The possible plan types.
        /// </summary>
        public List<string> PossiblePlanTypes 
        {
            // Uses the list helper to match the StringList type of this definition. Reading it
            // through the string helper would not match the declared type.
            get { return this.GetStringListProperty(m_PossiblePlanTypesPropDef); }
            // Hands the list to the base class's list setter. Whether the list is copied is
            // decided there.
            set { this.SetStringListProperty(m_PossiblePlanTypesPropDef, value); }
        }



        /// <summary>
        /// The measuring method.
        /// </summary>
        public string AllInstancesMeasuringMethod
        {
            // This and every all-instances accessor below pair one getter and one setter with a
            // single static definition. Adding a setting means adding a definition, listing it in
            // the constructor array, and adding an accessor like this.
            get { return this.GetStringProperty(m_AllInstancesMeasuringMethod); }
            set { this.SetStringProperty(m_AllInstancesMeasuringMethod, value); }
        }

        /// <summary>
        /// The accuracy.
        /// </summary>
        public string AllInstancesAccuracy
        {
            // Returns the accuracy as stored text. No conversion happens here.
            get { return this.GetStringProperty(m_AllInstancesAccuracy); }
            set { this.SetStringProperty(m_AllInstancesAccuracy, value); }
        }

        /// <summary>
        /// The vertical level.
        /// </summary>
        public string AllInstancesVerticalLevel
        {
            // Keyed on the vertical level definition; the value is a plain string.
            get { return this.GetStringProperty(m_AllInstancesVerticalLevel); }
            set { this.SetStringProperty(m_AllInstancesVerticalLevel, value); }
        }

        /// <summary>
        /// The date of update.
        /// </summary>
        public string AllInstancesDateOfUpdate
        {
            // Passes the date text through unchanged in both directions.
            get { return this.GetStringProperty(m_AllInstancesDateOfUpdate); }
            set { this.SetStringProperty(m_AllInstancesDateOfUpdate, value); }
        }

        /// <summary>
        /// The date of digitisation.
        /// </summary>
        public string AllInstancesDateOfDigitisation
        {
            // Uses the definition whose key is "DateOfDigitisation", so the property name and the
            // stored key differ for this setting only.
            get { return this.GetStringProperty(m_AllInstancesDateOfDigitisation); }
            set { this.SetStringProperty(m_AllInstancesDateOfDigitisation, value); }
        }

        /// <summary>
        /// The plan ID.
        /// </summary>
        public string AllInstancesPlanId
        {
            // Keyed on the all-instances plan ID definition.
            get { return this.GetStringProperty(m_AllInstancesPlanId); }
            set { this.SetStringProperty(m_AllInstancesPlanId, value); }
        }

        /// <summary>
        /// The country.
        /// </summary>
        public string AllInstancesCountry
        {
            // Keyed on the country definition, which is separate from the county definition below.
            get { return this.GetStringProperty(m_AllInstancesCountry); }
            set { this.SetStringProperty(m_AllInstancesCountry, value); }
        }

        /// <summary>
        /// The county.
        /// </summary>
        public string AllInstancesCounty
        {
            // Reads and writes through m_AllInstancesCounty, not the country definition.
            get { return this.GetStringProperty(m_AllInstancesCounty); }
            set { this.SetStringProperty(m_AllInstancesCounty, value); }
        }

        /// <summary>
        /// The municipality.
        /// </summary>
        public string AllInstancesMunicipality
        {
            // The last accessor, keyed on the municipality definition. Every setting in the
            // constructor's array now has exactly one property.
            get { return this.GetStringProperty(m_AllInstancesMunicipality); }
            set { this.SetStringProperty(m_AllInstancesMunicipality, value); }
        }
    }
}
