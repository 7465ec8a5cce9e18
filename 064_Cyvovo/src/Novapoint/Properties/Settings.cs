using System.Configuration;
using Cyvovo.Core.Settings;
using Cyvovo.Novapoint.Toolkits;

namespace Cyvovo.Novapoint.Properties
{
    /// <summary>
    /// The user's settings of the program, kept in the user settings file of its configuration.
    /// </summary>
    [SettingsProvider(typeof(XmlSettingsProvider))]
    public sealed partial class Settings
    {
        private LastUsedTaskTemplateDictionary m_LastUsedTaskTemplates;

        /// <summary>
        /// The task template used last for each task type, kept in the LastUsedTaskTemplatesData
        /// setting: each change is written back to it.
        /// </summary>
        public LastUsedTaskTemplateDictionary LastUsedTaskTemplates
        {
            get
            {
                if (m_LastUsedTaskTemplates == null)
                {
                    m_LastUsedTaskTemplates = new LastUsedTaskTemplateDictionary(LastUsedTaskTemplatesData);
                    m_LastUsedTaskTemplates.Changed += (sender, e) => LastUsedTaskTemplatesData = m_LastUsedTaskTemplates.GetSerializedData();
                }

                return m_LastUsedTaskTemplates;
            }
        }
    }
}
