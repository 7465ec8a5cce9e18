/*
 * Defines the task type for one field code. It has ten properties: the code, its description,
 * quantity type and unit, scope, materials, execution, testing and tolerance texts, and a
 * selection query. Each is exposed as a typed property over the task's property store. The
 * definition comes from the static SetupDefinition through the base constructor, and
 * InitializeDefinition throws if reached. The child permission rule names this type's own tag, so
 * field codes may hold further field codes with full insert, delete, update, select and clone
 * rights. The property keys are public constants and can be used outside this class.
 */
using Cyvovo.Novapoint.Core.IO.Properties;


using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.UnitTransformation;


namespace Cyvovo.Novapoint.Core.IO
{
    public class FieldCodeTaskSerializer : TaskSerializerBase
    {
        /// <summary>
        /// Tag of this type; FieldCodeSetTaskSerializer also uses it in its child permission rule.
        /// </summary>
        public const string TAG = "FieldCode";

        /// <summary>
        /// Keys under which the definitions below store their values. Changing one changes where
        /// the value is stored, so data saved under the old key no longer reads back.
        /// </summary>
        public const string PROPERTY_NAME_CODE = "CODE";
        /// <summary>
        /// The quantity type and quantity unit keys use the longer names QUANTITYTYPE and
        /// QUANTITYUNIT.
        /// </summary>
        public const string PROPERTY_NAME_QTYPE = "QUANTITYTYPE";
        public const string PROPERTY_NAME_SCOPE = "SCOPE";
        public const string PROPERTY_NAME_MATERIALS = "MATERIALS";
        public const string PROPERTY_NAME_EXECUTION = "EXECUTION";
        public const string PROPERTY_NAME_TESTING = "TESTING";
        public const string PROPERTY_NAME_TOLERANCE = "TOLERANCE";
        public const string PROPERTY_NAME_QUNIT = "QUANTITYUNIT";
        public const string PROPERTY_NAME_CODE_DESCRIPTION = "CODEDESCRIPTION";
        public const string PROPERTY_NAME_CODE_SELECTION = "SELECTION";
        public const string PROPERTY_NAME_CODE_MEASURE = "MEASURE_TYPE";
        public const string PROPERTY_NAME_CODE_UNIT = "MEASURE_UNIT";

        /// <summary>
        /// Each definition pairs a key constant with a caption and description from resources;
        /// every one except Selection is a plain string.
        /// </summary>
        private static readonly TaskPropertyDefinition m_CodePropertyDefinition =
            new TaskPropertyDefinition(PROPERTY_NAME_CODE,
                                       Resources.FieldCode_PROPERTY_CAPTION,
                                       Resources.FieldCode_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.String);

        /// <summary>
        /// Quantity type and quantity unit are stored as two separate strings; nothing here checks
        /// that a unit fits its type.
        /// </summary>
        private static readonly TaskPropertyDefinition m_QuantityTypePropertyDefinition =
            new TaskPropertyDefinition(PROPERTY_NAME_QTYPE,
                                       Resources.FieldQuantityTypeDisposition_PROPERTY_CAPTION,
                                       Resources.FieldQuantityTypeDisposition_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.String);

        private static readonly TaskPropertyDefinition m_QuantityUnitPropertyDefinition =
            new TaskPropertyDefinition(PROPERTY_NAME_QUNIT,
                                       Resources.FieldQuantityUnitDisposition_PROPERTY_CAPTION,
                                       Resources.FieldQuantityUnitDisposition_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.String);

        private static readonly TaskPropertyDefinition m_ScopePropertyDefinition =
            new TaskPropertyDefinition(PROPERTY_NAME_SCOPE,
                                       Resources.FieldScopeDisposition_PROPERTY_CAPTION,
                                       Resources.FieldScopeDisposition_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.String);

        private static readonly TaskPropertyDefinition m_MaterialsPropertyDefinition =
            new TaskPropertyDefinition(PROPERTY_NAME_MATERIALS,
                                       Resources.FieldMaterialsDisposition_PROPERTY_CAPTION,
                                       Resources.FieldMaterialsDisposition_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.String);

        private static readonly TaskPropertyDefinition m_ExecutionPropertyDefinition =
            new TaskPropertyDefinition(PROPERTY_NAME_EXECUTION,
                                       Resources.FieldExecutionDisposition_PROPERTY_CAPTION,
                                       Resources.FieldExecutionDisposition_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.String);

        private static readonly TaskPropertyDefinition m_TestingPropertyDefinition =
            new TaskPropertyDefinition(PROPERTY_NAME_TESTING,
                                       Resources.FieldTestingDisposition_PROPERTY_CAPTION,
                                       Resources.FieldTestingDisposition_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.String);

        /// <summary>
        /// Tolerance is stored as text, not as a number, so any numeric use needs parsing by the
        /// caller.
        /// </summary>
        private static readonly TaskPropertyDefinition m_TolerancePropertyDefinition =
            new TaskPropertyDefinition(PROPERTY_NAME_TOLERANCE,
                                       Resources.FieldToleranceDisposition_PROPERTY_CAPTION,
                                       Resources.FieldToleranceDisposition_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.String);

        /// <summary>
        /// Keyed CODEDESCRIPTION; this is a per-task value, separate from the type description
        /// resource passed to the definition.
        /// </summary>
        private static readonly TaskPropertyDefinition m_CodeDescriptionPropertyDefinition =
            new TaskPropertyDefinition(PROPERTY_NAME_CODE_DESCRIPTION,
                                       Resources.FieldCodeDescription_PROPERTY_CAPTION,
                                       Resources.FieldCodeDescription_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.String);

        /// <summary>
        /// Selection is typed NormalInputQuery and goes through GetSelection and SetSelection
        /// rather than the string accessors.
        /// </summary>
        private static readonly TaskPropertyDefinition m_SelectionPropertyDefinition =
            new TaskPropertyDefinition(PROPERTY_NAME_CODE_SELECTION,
                                       Resources.SELECTION_PROPERTY_CAPTION,
                                       Resources.SELECTION_PROPERTY_DESCRIPTION,
                                       TaskPropertyType.NormalInputQuery);
		

        /// <summary>
        /// Passes the definition built by SetupDefinition straight to the base, so
        /// InitializeDefinition is never needed.
        /// </summary>
        public FieldCodeTaskSerializer() : base(SetupDefinition())
        {
        }

        /// <summary>
        /// The accessors below pass straight through: each getter and setter calls the base with
        /// its matching static definition, and nothing is validated or converted on the way.
        /// </summary>
        public string Code
        {
            get => this.GetStringProperty(m_CodePropertyDefinition);
            set => this.SetStringProperty(m_CodePropertyDefinition, value);
        }

        /// <summary>
        /// Read and written under QUANTITYTYPE through the base string accessors.
        /// </summary>
        public string QuantityType
        {
            get => this.GetStringProperty(m_QuantityTypePropertyDefinition);
            set => this.SetStringProperty(m_QuantityTypePropertyDefinition, value);
        }

        /// <summary>
        /// Read and written under QUANTITYUNIT; it is stored independently of QuantityType.
        /// </summary>
        public string QuantityUnit
        {
            get => this.GetStringProperty(m_QuantityUnitPropertyDefinition);
            set => this.SetStringProperty(m_QuantityUnitPropertyDefinition, value);
        }

        /// <summary>
        /// Scope, Materials, Execution and Testing are free text, each under its own key.
        /// </summary>
        public string Scope
        {
            get => this.GetStringProperty(m_ScopePropertyDefinition);
            set => this.SetStringProperty(m_ScopePropertyDefinition, value);
        }

        public string Materials
        {
            get => this.GetStringProperty(m_MaterialsPropertyDefinition);
            set => this.SetStringProperty(m_MaterialsPropertyDefinition, value);
        }

        public string Execution
        {
            get => this.GetStringProperty(m_ExecutionPropertyDefinition);
            set => this.SetStringProperty(m_ExecutionPropertyDefinition, value);
        }

        public string Testing
        {
            get => this.GetStringProperty(m_TestingPropertyDefinition);
            set => this.SetStringProperty(m_TestingPropertyDefinition, value);
        }

        /// <summary>
        /// Returns the stored string as is; no parsing or range check happens here.
        /// </summary>
        public string Tolerance
        {
            get => this.GetStringProperty(m_TolerancePropertyDefinition);
            set => this.SetStringProperty(m_TolerancePropertyDefinition, value);
        }

        /// <summary>
        /// Backs the CODEDESCRIPTION key, distinct from the Code value itself.
        /// </summary>
        public string CodeDescription
        {
            get => this.GetStringProperty(m_CodeDescriptionPropertyDefinition);
            set => this.SetStringProperty(m_CodeDescriptionPropertyDefinition, value);
        }

        /// <summary>
        /// Returns the QuadriSelection built by the base from the SELECTION property, and writes it
        /// back the same way.
        /// </summary>
        public QuadriSelection Selection
        {
            get => this.GetSelection(m_SelectionPropertyDefinition);
            set => this.SetSelection(m_SelectionPropertyDefinition, value);
        }

        protected override TaskTypeDefinition InitializeDefinition()
        {
            // Throws InvalidOperationException because the constructor already supplies the
            // definition.
            throw new System.InvalidOperationException("InitializeDefinition should not be called on FieldCodeTaskSerializer");
        }
		
        private static TaskTypeDefinition SetupDefinition()
        {
            // Renders the HomeClass SVG resource to a 16 by 16 bitmap for the icon.
            System.Drawing.Image image = Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource("HomeClass_svg", Cyvovo.Novapoint.Core.ConfigurationResources.HomeClass_svg, 16, 16);

            // The properties are passed to the definition in this order, from the code first to
            // the selection last.
            var definitions =new[]
                              {
                                  m_CodePropertyDefinition,
                                  m_QuantityTypePropertyDefinition,
                                  m_QuantityUnitPropertyDefinition,
                                  m_ScopePropertyDefinition,
                                  m_MaterialsPropertyDefinition,
                                  m_ExecutionPropertyDefinition,
                                  m_TestingPropertyDefinition,
                                  m_TolerancePropertyDefinition,
                                  m_CodeDescriptionPropertyDefinition,
                                  m_SelectionPropertyDefinition
                              };

            // The rule names this type's own tag, so FieldCode tasks may be nested under a
            // FieldCode with all five permissions.
            var permissionRules = new ChildPermissionRule[]
                                   {
                                       new ChildPermissionRule(TAG,
                                                               ChildPermission.Insert |
                                                               ChildPermission.Delete |
                                                               ChildPermission.Update |
                                                               ChildPermission.Select |
                                                               ChildPermission.Clone)
                                   };

            // Passes false and version 1.20 where the set type passes true and 1.0.
            return new TaskTypeDefinition(TAG,
                                          Resources.FieldCodeTaskSerializer_NAME,
                                          Resources.FieldCodeTaskSerializer_DESCRIPTION,
                                          image,
                                          Cyvovo.Novapoint.Core.ConfigurationResources.HomeClass_svg,
                                          definitions,
                                          permissionRules,
                                          false,
                                          new System.Version(1, 20));
        }
    }
}
