/*
 * Defines the task type for a tunnel shift log. Its only own property is a list of strong
 * relations to registration tasks, stored as task ids. CreateTaskTypeDefinition builds the
 * definition with that single property and passes it to the base constructor together with false.
 * ConnectedRegistrationTaskIds reads and writes the list through the base relation accessors.
 */
using System.Collections.ObjectModel;
using static Cyvovo.Novapoint.Core.IO.Properties.Resources;
using Cyvovo.Core.UI.Utils;
using ConfigurationResources = Cyvovo.Novapoint.Core.ConfigurationResources;

namespace Cyvovo.Novapoint.Core.IO
{
    public class TunnelShiftLogTaskSerializer : AttachedProjectAndConversionFileTaskSerializerBase
    {
        public const string TAG = "TunnelShiftLog";

        private static readonly TaskPropertyDefinition m_RegistrationTasksPropDef =
            new TaskPropertyDefinition("RegistrationTaskIDs",
                RegistrationTaskIDs_PROPERTY_CAPTION,
                RegistrationTaskIDs_PROPERTY_DESCRIPTION,
                TaskPropertyType.TaskRelationStrong,
                false);

        public TunnelShiftLogTaskSerializer() : base(CreateTaskTypeDefinition(), false)
        {
        }

        private static TaskTypeDefinition CreateTaskTypeDefinition()
        {
            var icon = BaseSvgImageHelper.Create().ConvertSvgToBitmap_FromResource(
                nameof(ConfigurationResources.PriveLiaShiftLog_svg),
                ConfigurationResources.PriveLiaShiftLog_svg,
                16,
                16
            );

            return new TaskTypeDefinition(
                TAG,
                TunnelShiftLogTaskSerializer_NAME,
                TunnelShiftLogTaskSerializer_DESCRIPTION,
                icon,
                ConfigurationResources.PriveLiaShiftLog_svg,
                new[] {m_RegistrationTasksPropDef}
            );
        }

        /// <summary>
        /// Ids are exchanged as a ReadOnlyCollection&lt;int&gt;, so callers replace the whole list
        /// through the setter rather than editing it in place.
        /// </summary>
        public ReadOnlyCollection<int> ConnectedRegistrationTaskIds
        {
            get => GetTaskRelationsProperty(m_RegistrationTasksPropDef);

            set => SetTaskRelationsProperty(m_RegistrationTasksPropDef, value);
        }
    }
}
