using log4net;
using Cyvovo.Novapoint.Wizard;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Cyvovo.Core.Templates;
using Cyvovo.Core.Tools;

namespace Cyvovo.Novapoint.Core.NetworkTools
{
    /// <summary>
    /// Tool options for ObjectEditTool
    /// </summary>
    /// <seealso cref="Cyvovo.Core.Tools.ToolOptions" />
    public class ObjectEditToolOptions : ToolOptions
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly TemplateManager m_TemplateManager = new TemplateManager();
        private readonly TemplateManager m_AFPTemplateManager = new TemplateManager();
        private string[] m_TemplateFiles;
        private string[] m_AFPTemplateFiles;
        private readonly HashSet<QuadriFeatureItem> m_ResultingFeatures = new HashSet<QuadriFeatureItem>();
        private bool m_EnableButtons;
        private QuadriProject m_CurrentProject;
        private NetworkSettingOptions m_NetworkSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectEditToolOptions"/> class.
        /// </summary>
        /// <exception cref="ArgumentNullException">networkSettings</exception>
        public ObjectEditToolOptions(NetworkSettingOptions networkSettings)
        {
            // The null check runs before the setter because the setter dereferences the value to
            // set its parent back-reference.
            if (networkSettings == null)
                throw new ArgumentNullException("networkSettings");
            NetworkSettings = networkSettings;
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        public override void Reset()
        {
            BeginUpdate();
            TemplateFiles = new string[0];
            AFPTemplateFiles = new string[0];
            m_ResultingFeatures.Clear();
            EnableButtons = false;
            EndUpdate();
        }

        /// <summary>
        /// Notifies the update.
        /// </summary>
        public void NotifyUpdate()
        {
            NotifyChange();
        }

        /// <summary>
        /// Gets or sets the template files.
        /// </summary>
        /// <value>The template files.</value>
        public string[] TemplateFiles
        {
            get { return m_TemplateFiles; }
            set
            {
                // Assigning the same array instance is a no-op, so no reload and no change
                // notification happen; a different array with equal contents still reloads every
                // template.
                if (value == m_TemplateFiles)
                    return;
                m_TemplateFiles = value;
                // The category list is rebuilt from scratch on every new array, so a null or empty
                // array leaves the manager with no templates.
                m_TemplateManager.TemplateCategories.Clear();
                if (m_TemplateFiles != null)
                {
                    // Only read .qm.xml templates with feature typeids that can be created in this model
                    var approvedPaths = new HashSet<string>(m_TemplateFiles.Where(f => f.EndsWith(".qm.xml", StringComparison.InvariantCultureIgnoreCase) && ValidateQMXmlTemplate(f)).Select(Path.GetDirectoryName));

                    // Files with other extensions are ignored here, and the match on
                    // ".Template.xml" ignores case.
                    TemplateCategory category = TemplateManager.CreateCategoryFromFiles(m_TemplateFiles.Where(f => f.EndsWith(".Template.xml", StringComparison.InvariantCultureIgnoreCase) && approvedPaths.Contains(Path.GetDirectoryName(f))).Select(f => new FileInfo(f)), null);
                    m_TemplateManager.TemplateCategories.Add(category);
                }
                NotifyChange();
            }
        }

        /// <summary>
        /// Gets or sets the AFP template files.
        /// </summary>
        /// <value>The template files.</value>
        public string[] AFPTemplateFiles
        {
            get { return m_AFPTemplateFiles; }
            set
            {
                if (value == m_AFPTemplateFiles)
                    return;
                m_AFPTemplateFiles = value;
                // Unlike TemplateFiles, AFP templates are not filtered against the model's
                // writable feature types.
                m_AFPTemplateManager.TemplateCategories.Clear();
                if (m_AFPTemplateFiles != null)
                {
                    TemplateCategory category = TemplateManager.CreateCategoryFromFiles(m_AFPTemplateFiles.Where(f => f.EndsWith(".Template.xml", StringComparison.InvariantCultureIgnoreCase)).Select(f => new FileInfo(f)), null);
                    m_AFPTemplateManager.TemplateCategories.Add(category);
                }
                NotifyChange();
            }
        }

        /// <summary>
        /// Gets the templates.
        /// </summary>
        /// <value>The templates.</value>
        public IEnumerable<Template> Templates
        {
            get { return m_TemplateManager.TemplateCategories.SelectMany(category => category.Templates); }
        }

        /// <summary>
        /// Gets the AFP templates.
        /// </summary>
        /// <value>The AFP templates.</value>
        public IEnumerable<Template> AFPTemplates
        {
            get { return m_AFPTemplateManager.TemplateCategories.SelectMany(category => category.Templates); }
        }

        /// <summary>
        /// Gets or sets the network settings.
        /// </summary>
        /// <value>The network settings.</value>
        public NetworkSettingOptions NetworkSettings
        {
            get { return m_NetworkSettings; }
            set
            {
                m_NetworkSettings = value;
                // The options object registers itself as parent of the settings; assigning null
                // throws here, which the constructor guards against.
                m_NetworkSettings.ParentOptions = this;
            }
        }

        /// <summary>
        /// Gets the available feature types.
        /// </summary>
        /// <value>The available feature types.</value>
        public QuadriFeatureTypeItem[] AvailableFeatureTypes
        {
            get
            {
                // Returns null rather than an empty array when no model is selected, so callers
                // must check for null.
                if (CurrentModel == null) return null;
                return CurrentModel.Project.WritableFeatureTypes.Values.ToArray();
            }
        }

        /// <summary>
        /// Gets the current model.
        /// </summary>
        /// <value>The current model.</value>
        public QuadriModel CurrentModel
        {
            // The model comes from the network settings, so it follows whatever model those
            // settings currently hold.
            get { return NetworkSettings.CurrentModel; }
        }

        /// <summary>
        /// Gets or sets the current project.
        /// </summary>
        /// <value>The current project.</value>
        public QuadriProject CurrentProject
        {
            get { return m_CurrentProject; }
            set { m_CurrentProject = value; }
        }

        /// <summary>
        /// Gets or sets the enable buttons.
        /// </summary>
        /// <value>The enable buttons.</value>
        public bool EnableButtons
        {
            get { return m_EnableButtons; }
            set
            {
                // Skipping equal values avoids a change notification when nothing changed.
                if (m_EnableButtons == value) return;
                m_EnableButtons = value;
                NotifyChange();
            }
        }

        public HashSet<QuadriFeatureItem> ResultingFeatures
        {
            get { return m_ResultingFeatures; }
        }

        /// <summary>
        /// Gets the template manager.
        /// </summary>
        /// <value>The template manager.</value>
        public TemplateManager TemplateManager
        {
            get { return m_TemplateManager; }
        }

        /// <summary>
        /// Reads the template again from its source file, so the result reflects the file on disk
        /// rather than the cached template; returns empty data when the first container holds no
        /// AFPTemplateData.
        /// </summary>
        public AFPTemplateData ApplyNewAFPTemplate(Template template)
        {
            if (template == null)
                throw new ArgumentNullException("template");

            QuadriModel model = CurrentModel;
            if (model == null)
                throw new InvalidOperationException("No Current Model in ObjectEditToolOptions");

            m_Log.DebugFormat("Applying template {0}", template.Name);

            Template realTemplate = m_AFPTemplateManager.ReadTemplate(template.SourceFile);

            if (realTemplate.DataContainers.Count > 0 && realTemplate.DataContainers[0].Data is AFPTemplateData)
            {
                AFPTemplateData tmpAFPTemplateData = realTemplate.DataContainers[0].Data as AFPTemplateData;
                // Copies the template's own settings into the data before it is returned.
                tmpAFPTemplateData.Assign(realTemplate);
                return tmpAFPTemplateData;
            }
            else
            {
                return new AFPTemplateData();
            }
        }

        /// <summary>
        /// Validates whether the Quadri XML template can be used
        /// </summary>
        /// <param name="qxmlFile"></param>
        /// <returns></returns>
        private bool ValidateQMXmlTemplate(string qxmlFile)
        {
            if (qxmlFile == null) throw new ArgumentNullException("qxmlFile");

            var doc = new XmlDocument();
            // Only XML parse errors are caught; a missing or unreadable file still throws out of
            // the setter.
            try
            {
                doc.Load(qxmlFile);
            }
            catch (XmlException ex)
            {
                m_Log.Error(string.Format("Unable to load QM XML template '{0}'", qxmlFile), ex);
                return false;
            }
            if (doc.DocumentElement == null)
            {
                m_Log.ErrorFormat("Invalid Quadri XML Template '{0}'. No root element.", qxmlFile);
                return false;
            }
            XmlNodeList featureTypeIds = doc.DocumentElement.SelectNodes("/Project/Feature/@typeId");
            if (featureTypeIds == null)
            {
                m_Log.ErrorFormat("Unable to select feature type id attributes from Quadri XML Template '{0}'", qxmlFile);
                return false;
            }

            bool hasValidFeature = false;
            foreach (XmlAttribute attribute in featureTypeIds.OfType<XmlAttribute>())
            {
                int nId;
                if (int.TryParse(attribute.Value, out nId))
                {
                    // Requires CurrentModel to be set; validation fails with a null reference when
                    // no model is selected.
                    if (!CurrentModel.Project.WritableFeatureTypes.ContainsKey(nId))
                    {
                        m_Log.DebugFormat("Quadri XML Template '{0}' ignored because feature type {1} can not be created in this model.", Path.GetFileName(qxmlFile), nId);
                        return false; // The feature type id of the template doesn't exist in the model, so the template will not be accepted
                    }
                    hasValidFeature = true;
                }
                else
                {
                    m_Log.ErrorFormat("Quadri XML template '{0}' contains invalid feature type id ({1})", qxmlFile, attribute.Value);
                    return false; // a non valid feature type id is found, so it cannot exist in the QuadriModel, leave the function
                }
            }
            // The template is supposed to have at least one Feature element
            if (!hasValidFeature)
                m_Log.WarnFormat("QM XML Template '{0}' ignored due to missing Feature Element", Path.GetFileName(qxmlFile));
            // A template with no Feature typeId attributes returns false, after the warning above.
            return hasValidFeature;
        }

    }
}
