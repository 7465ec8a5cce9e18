/*
 * Holds the options for the network edit tool: the settings object it is built on, a flag for the
 * ribbon buttons, and a set of reference-link templates. Assigning template file paths rebuilds
 * the template manager's single category. InitRefLinkTypeToolsFromTemplates then reads each
 * template file and collects the link tools it carries into the list that RefLinkTypeTools
 * exposes. Only that call fills the list, and each call empties it first, so it must run after the
 * files are set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyvovo.Core.Model;
using Cyvovo.Core.Templates;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.Network;
using Cyvovo.Novapoint.Core.Network.Tools;


namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// Options for the network edit tool
    /// </summary>
    public class NetworkEditToolOptions : ToolOptions
    {
        /// <summary>
        /// Last assigned path array; the setter compares it by reference, so assigning the same
        /// array again does nothing.
        /// </summary>
        private string[] m_RefLinkTemplateFiles;
        private bool m_EnableButtons;
        private readonly TemplateManager m_RefLinkTemplateManager = new TemplateManager();
        private readonly List<NewLinkTool> m_reflinkTools = new List<NewLinkTool>();
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Creates a new instance
        /// </summary>
        public NetworkEditToolOptions(NetworkSettingOptions networkSettings)
        {
            // Null is rejected here because CurrentModel reads straight through NetworkSettings.
            if (networkSettings == null)
                throw new ArgumentNullException(nameof(networkSettings));
            this.NetworkSettings = networkSettings;
        }

        public override void Reset()
        {
            BeginUpdate();
            EnableButtons = false;
            // A new empty array is always a different reference, so the setter runs and leaves the
            // manager with one category built from no files.
            RefLinkTemplateFiles = new string[0];
            EndUpdate();
        }

        public NetworkSettingOptions NetworkSettings { get; }
        
        public QuadriModel CurrentModel { get { return NetworkSettings.CurrentModel; } }

        public bool EnableButtons
        {
            get { return m_EnableButtons; }
            set
            {
                if (value != m_EnableButtons)
                {
                    m_EnableButtons = value;
                    NotifyChange();
                }
            }
        }

        public string[] RefLinkTemplateFiles
        {
            get { return m_RefLinkTemplateFiles; }
            set
            {
                if (value == m_RefLinkTemplateFiles)
                    return;

                m_RefLinkTemplateFiles = value;
                m_RefLinkTemplateManager.TemplateCategories.Clear();
                if (m_RefLinkTemplateFiles != null)
                {
                    // Only paths ending in .Template.xml, ignoring case, become templates; for
                    // example a.Template.XML is kept and a.xml is dropped.
                    var category = TemplateManager.CreateCategoryFromFiles(m_RefLinkTemplateFiles.Where(f => f.EndsWith(".Template.xml",
                        StringComparison.InvariantCultureIgnoreCase))
                        .Select(f => new FileInfo(f)), null);
                    m_RefLinkTemplateManager.TemplateCategories.Add(category);
                }
                NotifyChange();
            }
        }

        public IEnumerable<Template> RefLinkTemplates
        {
            get { return m_RefLinkTemplateManager.TemplateCategories.SelectMany(category => category.Templates); }
        }

        public TemplateManager RefLinkTemplateManager
        {
            get { return m_RefLinkTemplateManager; }
        }

        public List<NewLinkTool> InitRefLinkTypeToolsFromTemplates()
        {
            m_reflinkTools.Clear();
            foreach (var template in RefLinkTemplates)
            {
                // Each template file is read again and only its first data container is used; data
                // that is not RefLinkTypeInfo is skipped.
                var templateData =
                    RefLinkTemplateManager.ReadTemplate(template.SourceFile).DataContainers[0].Data as RefLinkTypeInfo;
                if (templateData != null)
                {
                    var tool = templateData.Tool;
                    // Copies the tool's mode text onto its interaction controller before the tool
                    // is listed.
                    tool.InteractionController.ModusText = tool.ModusText;
                    m_reflinkTools.Add(tool);
                }
            }

            // Returns the same list instance that RefLinkTypeTools exposes, not a copy.
            return m_reflinkTools;
        }

        public List<NewLinkTool> RefLinkTypeTools { get { return m_reflinkTools; } }
    }
}
