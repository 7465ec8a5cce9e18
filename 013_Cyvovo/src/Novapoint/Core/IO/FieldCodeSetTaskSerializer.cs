/*
 * Defines the task type for a set of field codes. It has a single Standard string property and a
 * child rule that gives FieldCode tasks beneath it insert, delete, update, select and clone
 * rights. The definition is built by the static SetupDefinition and handed to the base
 * constructor, so the InitializeDefinition override is not meant to run and throws if reached.
 */
using Cyvovo.Novapoint.Core.IO.Properties;


using Cyvovo.Core.CoordinateOperations;


namespace Cyvovo.Novapoint.Core.IO
{
    public class FieldCodeSetTaskSerializer : TaskSerializerBase
    {
        public const string TAG = "FieldCodeSet";

        /// <summary>
        /// String definition keyed STANDARD; it is the only property of this type and backs
        /// Standard.
        /// </summary>
        private static readonly TaskPropertyDefinition m_StandardPropDef = new TaskPropertyDefinition("STANDARD",
                                                                                                    Resources.FieldCodeStandard_PROPERTY_CAPTION,
                                                                                                    Resources.FieldCodeStandard_PROPERTY_DESCRIPTION,
                                                                                                    TaskPropertyType.String);

        /// <summary>
        /// SetupDefinition runs on every construction, so each instance builds its own definition
        /// and icon bitmap.
        /// </summary>
        public FieldCodeSetTaskSerializer() : base(SetupDefinition())
        {
        }
		
        public string Standard
        {
            get => this.GetStringProperty(m_StandardPropDef);
            set => this.SetStringProperty(m_StandardPropDef, value);
        }

        protected override TaskTypeDefinition InitializeDefinition()
        {
            // Throws InvalidOperationException because the definition already arrives through the
            // constructor.
            throw new System.InvalidOperationException("InitializeDefinition should not be called on FieldCodeSetTaskSerializer");
        }

        private static TaskTypeDefinition SetupDefinition()
        {
            // The null-conditional call leaves image null, instead of throwing, if the helper
            // factory returns null.
            System.Drawing.Image image = Cyvovo.Core.UI.Utils.BaseSvgImageHelper.Create()?.ConvertSvgToBitmap_FromResource("HomeClassification_svg", Cyvovo.Novapoint.Core.ConfigurationResources.HomeClassification_svg, 16, 16);

            var definitions = new[]
                               {
                                   m_StandardPropDef,
                               };

            // Child tasks tagged FieldCode get all five permissions, combined as flags into one
            // rule.
            var permissionRules = new ChildPermissionRule[]
                                   {
                                       new ChildPermissionRule(FieldCodeTaskSerializer.TAG,
                                                               ChildPermission.Insert |
                                                               ChildPermission.Delete |
                                                               ChildPermission.Update |
                                                               ChildPermission.Select |
                                                               ChildPermission.Clone)
                                   };

            // Builds the definition from the tag, the resource name and description, the 16 by 16
            // icon, the raw SVG, the single property and the child rule, followed by true and
            // version 1.0.
            return new TaskTypeDefinition(TAG,
                                          Resources.FieldCodeSetTaskSerializer_NAME,
                                          Resources.FieldCodeSetTaskSerializer_DESCRIPTION,
                                          image,
                                          Cyvovo.Novapoint.Core.ConfigurationResources.HomeClassification_svg,
                                          definitions,
                                          permissionRules,
                                          true,
                                          new System.Version(1, 0));
        }
    }
}
