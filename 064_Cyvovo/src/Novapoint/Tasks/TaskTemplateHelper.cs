using System;
using System.Linq;
using System.Reflection;
using Cyvovo.Core.Log;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.Templates;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using System.Collections.Generic;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using System.IO;

namespace Cyvovo.Novapoint.Tasks {

  /// <summary>
  /// Helper for selecting templates and initializing the template manager
  /// </summary>
  public class TaskTemplateHelper {
    private static readonly ILog m_Log =
      LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Default shown to the user: the installed default unless a last-used template from settings
    /// matching a listed source file overrides it. Set once in the constructor.
    /// </summary>
    private readonly Template m_DefaultTemplate;
    /// <summary>
    /// First installed template whose path names "default" and that may act as default; null when
    /// none qualifies.
    /// </summary>
    private readonly Template m_InstalledDefaultTemplate;

    private readonly ShowWizardDelegate m_ShowWizardDelegate;

    /// <summary>
    /// The selected template is updated when chosen
    /// </summary>
    /// <param name="filledTemplate"></param>
    public delegate bool ShowWizardDelegate(Template filledTemplate);

    /// <summary>
    /// Both arguments and the creator's task type definition are required; the type tag keys every
    /// template lookup and the last-used setting.
    /// </summary>
    public TaskTemplateHelper(ITaskCreator taskCreator,
      ShowWizardDelegate showWizardDelegate) {
      if (taskCreator == null)
        throw new ArgumentNullException(nameof(taskCreator));
      if (showWizardDelegate == null)
        throw new ArgumentNullException(nameof(showWizardDelegate));

      if (taskCreator.TaskTypeDefinition == null)
        throw new ArgumentException("Task Creator has no Task Type Definition", nameof(taskCreator));

      m_ShowWizardDelegate = showWizardDelegate;

      TaskCreator = taskCreator;

      var modelInfos = taskCreator.Model.Project.FeatureCatalogue.AllStandards;
      TemplateManager = InitializeTemplateManager(taskCreator.TaskTypeDefinition.Tag,
        modelInfos, out m_DefaultTemplate, out m_InstalledDefaultTemplate);

      // A missing default is logged, not thrown; SelectDefaultTemplate then returns false.
      if (m_DefaultTemplate == null)
        m_Log.Warn("No default templates found for TaskTag " +
                   taskCreator.TaskTypeDefinition.Tag +
                   " and ModelInfo " +
                   String.Join("|", modelInfos));
      else
        m_Log.Info("Default template " + m_DefaultTemplate.Name +
                   " (" + m_DefaultTemplate.SourceFile + ") found for TaskTag " +
                   taskCreator.TaskTypeDefinition.Tag +
                   " and ModelInfo " +
                   String.Join("|", modelInfos));
    }

    /// <summary>
    /// The TaskCreator having the template helper
    /// </summary>
    public ITaskCreator TaskCreator {
      get;
    }

    /// <summary>
    /// The Task Templates configuration for the Task Creator
    /// </summary>
    public TemplateManager TemplateManager {
      get;
    }

    /// <summary>
    /// Gets the selected template.
    /// </summary>
    /// <value>The selected template.</value>
    public Template SelectedTemplate {
      get;
      private set;
    }

    /// <summary>
    /// Gets the installed default template - i.e. Novapoint_Default
    /// </summary>
    /// <value>The installed default template.</value>
    public Template InstalledDefaultTemplate {
      get {
        return m_InstalledDefaultTemplate;
      }
    }

    /// <summary>
    /// Gets the default template - i.e. Novapoint_Default or a user default template.
    /// </summary>
    /// <value>The default template.</value>
    public Template DefaultTemplate {
      get {
        return m_DefaultTemplate;
      }
    }

    /// <summary>
    /// Applies the given template to the TaskCreator
    /// </summary>
    /// <param name="template"></param>
    /// <returns>True if the template will be applied (OK pressed), otherwise false.</returns>
    public bool SelectTemplate(Template template) {
      if (template == null)
        throw new ArgumentNullException(nameof(template));

      m_Log.Debug("Selecting template " + template.Name);
      // The template is reread from its source file, so the applied copy may be a different object
      // from the listed one; the listed one is still stored as SelectedTemplate.
      var filledTemplate = TemplateManager.ReadTemplate(template.SourceFile);
      if (filledTemplate == null)
        throw new ArgumentException("Not able to load the specified template (" + template.SourceFile + ")", nameof(template));
      m_Log.Debug("filledTemplate is " + ((filledTemplate == template) ? "same" : " not same"));

      // A wizard can cancel; returning false here leaves the task creator untouched.
      if (filledTemplate.HasWizard) {
        if (!m_ShowWizardDelegate(filledTemplate))
          return false;
      }

      m_Log.Debug("Applying template " + template.Name);
      // Cleared before applying so nothing from an earlier template's task definition carries
      // over.
      TaskCreator.TemplateTaskDefinition = null;
      try {
        filledTemplate.Apply(TaskCreator);
        TaskCreator.TemplateName = filledTemplate.Name;

        // The check reads the listed template but the suggested name comes from the reread one.
        if (!String.IsNullOrWhiteSpace(template.DefaultName))
          TaskCreator.SuggestTaskName(filledTemplate.DefaultName);

        TaskCreator.ApplyTemplate(Path.GetDirectoryName(template.SourceFile));

        // Only templates without a wizard that may act as default are remembered, so a wizard
        // never opens unasked when the last-used template becomes the default.
        if (!filledTemplate.HasWizard && filledTemplate.CanBeDefaultTemplate) {
          m_Log.Debug("Add " + filledTemplate.SourceFile + " to LastUsedTaskTemplates");
          Settings.Default.LastUsedTaskTemplates.SetTemplate(TaskCreator.TaskTypeDefinition.Tag, filledTemplate.SourceFile);
        }
      } catch (Exception ex) {
        var userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
        userLog.Fatal(string.Format(Resources.TaskTemplateFailedMessage, filledTemplate.Name), ex);
        m_Log.Fatal(ex);
        return false;
      }

      // "/" is the root folder; only then is a folder taken from the current selection, so a
      // folder already set is kept.
      if (TaskCreator.ParentTaskFolder == "/")
        SuggestParentFolderBySelection();

      // The event fires only when the selection really changes; reapplying the same template
      // raises nothing.
      if (template != SelectedTemplate) {
        SelectedTemplate = template;
        OnSelectedTemplateChanged(EventArgs.Empty);
      }
      GC.KeepAlive(filledTemplate);
      m_Log.Debug("Template " + template.Name + " applied");
      return true;
    }

    /// <summary>
    /// Suggest parent folder by selection.
    /// </summary>
    public void SuggestParentFolderBySelection() {
      var selectionSet = SelectManager.Instance.CurrentSelection;
      // Only a single selected task folder in the same model that allows creating this task type
      // is used; otherwise nothing is suggested.
      if (selectionSet.Count != 1)
        return;

      var parentFolder = selectionSet.FirstObjectItem as ITaskFolder;
      if (parentFolder == null)
        return;
      if (TaskCreator.Model != parentFolder.Model)
        return;
      if (!parentFolder.IsChildAllowTo(TaskCreator.TaskTypeDefinition.Tag, ChildPermission.Create)) return;

      TaskCreator.SuggestParentTaskFolder(parentFolder.Path);
    }

    /// <summary>
    /// Selects the default template - i.e. Novapoint_Default or a user default template.
    /// </summary>
    /// <returns>True if the template will be applied (OK pressed), otherwise false.</returns>
    public bool SelectDefaultTemplate() {
      // False when no default template exists, without calling SelectTemplate.
      return m_DefaultTemplate != null && SelectTemplate(m_DefaultTemplate);
    }

    /// <summary>
    /// Selects the installed default template - i.e. Novapoint_Default.
    /// </summary>
    /// <returns>True if the template will be applied (OK pressed), otherwise false.</returns>
    public bool SelectInstalledDefaultTemplate() {
      return m_InstalledDefaultTemplate != null && SelectTemplate(m_InstalledDefaultTemplate);
    }

    /// <summary>
    /// Occurs when selected template changed.
    /// </summary>
    public event EventHandler SelectedTemplateChanged;

    /// <summary>
    /// Called when selected template changed.
    /// </summary>
    /// <param name="e">The e.</param>
    private void OnSelectedTemplateChanged(EventArgs e) {
      SelectedTemplateChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Determines whether the given file is a default template
    /// </summary>
    /// <param name="fullFileName">Name the of file to check.</param>
    public static bool IsDefaultTemplate(string fullFileName) {
      if (fullFileName == null)
        throw new ArgumentNullException(nameof(fullFileName));
      // Only the file name and its parent directory are checked, case-insensitively. Example:
      // "...\Novapoint_Default\Road.xml" matches through the directory name.
      var parts = fullFileName.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
      var lastParts = parts.AsEnumerable().Reverse().Take(2);
      return lastParts.Any(str => str.IndexOf("default", StringComparison.OrdinalIgnoreCase) != -1);
    }

    /// <summary>
    /// Categories are added in order installed, user, project rule; empty or null categories are
    /// skipped. The loop at the end returns the first match across them in that order.
    /// </summary>
    public static TemplateManager InitializeTemplateManager(string taskTypeTag, IEnumerable<ModelInfo> modelInfos,
      out Template defaultTemplate, out Template installedDefaultTemplate) {
      defaultTemplate = null;
      installedDefaultTemplate = null;

      // installed templates search
      var templateManager = new TemplateManager();
      var templateCategory = TemplateManager.CreateCategoryFromInfo(
        NovapointConfiguration.GetTaskTemplateInfos(taskTypeTag),
        modelInfos);
      if (templateCategory != null && templateCategory.TemplateItems.Count > 0) {
        templateCategory.Name = Resources.Installed_Templates;
        templateManager.TemplateCategories.Add(templateCategory);
        foreach (Template templ in templateCategory.Templates) {
          if (IsDefaultTemplate(templ.SourceFile)) {
            if (templ.CanBeDefaultTemplate) {
              defaultTemplate = templ;
              installedDefaultTemplate = templ;
              break;
            }
          }
        }
      }

      // user templates search
      templateCategory = TemplateManager.CreateCategoryFromInfo(
        NovapointConfiguration.GetUserTaskTemplateInfos(taskTypeTag),
        modelInfos);
      if (templateCategory != null && templateCategory.TemplateItems.Count > 0) {
        templateCategory.Name = Resources.User_Templates;
        templateManager.TemplateCategories.Add(templateCategory);
      }

      // project rule templates search
      var projRuleFolders = ProjectRuleTaskHelper.GetProjectRuleFolders(Core.IO.ProjectRuleType.TaskTemplate);
      // Project rule templates are not filtered by model info.
      templateCategory = TemplateManager.CreateCategoryFromInfo(
        NovapointConfiguration.GetProjectTaskTemplateInfos(taskTypeTag, projRuleFolders),
        null);
      if (templateCategory != null && templateCategory.TemplateItems.Count > 0) {
        templateCategory.Name = Resources.ProjectRule_Templates;
        templateManager.TemplateCategories.Add(templateCategory);
      }

      // last used templates saved in config file search
      var lastUsedTemplatePath = Settings.Default.LastUsedTaskTemplates.GetTemplate(taskTypeTag);
      if (lastUsedTemplatePath != null) {
        foreach (Template templ in templateManager.TemplateCategories.SelectMany(cat => cat.Templates)) {
          // Source paths are compared ignoring case with the current culture. A stored path that
          // no longer matches any listed template leaves the installed default in place.
          if (string.Equals(lastUsedTemplatePath, templ.SourceFile, StringComparison.CurrentCultureIgnoreCase) && templ.CanBeDefaultTemplate) {
            defaultTemplate = templ;
            break;
          }
        }
      }
      m_Log.Debug("defaultTemplate is " + ((defaultTemplate == installedDefaultTemplate) ? "same" : " not same"));
      if (defaultTemplate != null)
        m_Log.Debug("defaultTemplate.SourceFile is " + defaultTemplate.SourceFile);
      if (installedDefaultTemplate != null)
        m_Log.Debug("installedDefaultTemplate.SourceFile is " + installedDefaultTemplate.SourceFile);
      return templateManager;
    }
  }
}
