/*
 * Creates and edits a field code set task, whose main value is a standard, and can fill it from a
 * template. When a new set is started, Enter lets a template helper choose the default template,
 * with ShowWizard as the way to show its wizard. Confirm writes the standard through the task
 * serializer and, when a new set is based on a template task definition, copies that definition's
 * tree of field code tasks into the new set with CopyFieldCodeStructure. FillClassesProperties
 * opens a modeless form that shares the options object; Confirm and QueryCancel close it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Templates;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI.Wizards;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Tasks;
using Cyvovo.Novapoint.Tools.FillClasses;

namespace Cyvovo.Novapoint.Tools
{
  public class FieldCodeSetTool : TaskPerformerComprehensiveTool
  {
    /// <summary>
    /// Form opened by FillClassesProperties, kept so Confirm and QueryCancel can close it; each
    /// call replaces the previous reference.
    /// </summary>
    private FillClassesPropertiesForm fillClassesPropertiesForm;

    public FieldCodeSetTool()
      : base(new FieldCodeSetToolOptions(), true)
    {
     
    }

    public override TaskPerformerVerb Verb
    {
      get { return TaskPerformerVerb.AddOrModify; }
    }

    public FieldCodeSetToolOptions Options
    {
      get
      {
        return (FieldCodeSetToolOptions) base.Options;
      }
    }

    /// <inheritdoc />
    protected override void Enter()
    {
      base.Enter();

      // A new set takes its standard from the task template of its type: the default one (the
      // installed default, or the one the user chose last).
      if (((ITaskCreator) this).CreatorIsActive())
      {
        new TaskTemplateHelper(this, ShowWizard).SelectDefaultTemplate();
      }
    }

    /// <summary>
    /// Shows the wizard of a template (e.g. reading a field code file into the set); false when it
    /// is cancelled.
    /// </summary>
    private static bool ShowWizard(Template filledTemplate)
    {
      // The wizard and its pages come from the template, and the dialog works on the template's
      // data containers; the form is disposed once the modal dialog returns.
      var wizard = new Cyvovo.Core.UI.Wizards.Wizard(filledTemplate.WizardName);
      wizard.SetupPages(filledTemplate.WizardPageClassIDs);
      using (var wizardForm = new WizardForm { Wizard = wizard, DataContainers = filledTemplate.DataContainers })
      {
        return wizardForm.ShowDialog() == DialogResult.OK;
      }
    }

    /// <inheritdoc />
    protected override bool CanConfirm()
    {
      // A set cannot be confirmed without a standard holding something other than white space.
      return base.CanConfirm() &&       
             !string.IsNullOrWhiteSpace(Options.Standard);
    }

    /// <inheritdoc />
    protected override void Confirm()
    {
      // Model updates are grouped between BeginUpdate and EndUpdate; the finally block ends the
      // group and closes the fill form even when the copy throws.
      var currentModel = Helper.EnsureCurrentModel();
      currentModel.BeginUpdate();

      try
      {
        Helper.EnsureTaskExecution(true);

        var serializer = (FieldCodeSetTaskSerializer) Helper.TaskSerializer;
        serializer.Standard = Options.Standard;

        // The copy runs only for a new set built from a template definition, which
        // InitializeOptions supplies only in Normal mode.
        if (Options.TemplateTaskDefinition != null && !Options.IsEditMode)
        {
          int tasksWithInstanceQuery = 0;
          CopyFieldCodeStructure(
            Options.TemplateTaskDefinition,
            (QuadriCompositeTaskDefinition) Helper.CurrentTaskDefinition,
            ref tasksWithInstanceQuery);

          // One warning reports the count of copied field codes whose selection refers to chosen
          // task definitions or explicit feature queries, for example 2 when two of them do.
          if (tasksWithInstanceQuery > 0)
          {
            IUserLog userLog = ApplicationBase.GetUserLogger(GetType());
            userLog.WarnFormat(Resources.FieldCodeSetTool_Confirm_WarningInstanceQueries, tasksWithInstanceQuery);
          }
        }
      }
      finally
      {
        if (fillClassesPropertiesForm != null)
        {
          fillClassesPropertiesForm.Close();
        }

        currentModel.EndUpdate();
      }
    }

    /// <inheritdoc />
    protected override bool QueryCancel()
    {
      // Cancelling is never refused; the only cleanup is closing the fill form.
      if (fillClassesPropertiesForm != null)
      {
        fillClassesPropertiesForm.Close();
      }

      return true;
    }

    /// <summary>
    /// Recursively copies field code tasks from one folder into another, keeping the nesting, and
    /// adds to tasksWithInstanceQuery for each copy whose selection needs attention.
    /// </summary>
    private static void CopyFieldCodeStructure(
      ITaskFolder srcParent,
      ITaskFolder dstParent,
      ref int tasksWithInstanceQuery )
    {
      if (srcParent == null)
      {
        throw new ArgumentNullException("srcParent");
      }

      if (dstParent == null)
      {
        throw new ArgumentNullException("dstParent");
      }

      var serializer = new FieldCodeTaskSerializer();
      var subSerializer = new FieldCodeTaskSerializer();

      // Only composite definitions tagged FieldCode are copied; any other subtask, and everything
      // beneath it, is skipped.
      foreach (
        var subTask in srcParent.SubTaskTypes.OfType<QuadriCompositeTaskDefinition>()
                                .Where(t => t.TaskTypeTag == "FieldCode"))
      {
        // The two serializers are reused for every subtask, so each is initialized at the start of
        // an iteration and uninitialized before recursing.
        serializer.Initialize(subTask);

        QuadriCompositeTaskDefinition copy = dstParent.CreateCompositeTaskDefinition(subSerializer.Definition, subTask.Name);
        copy.Description = subTask.Description;
        // Each copy gets one new execution named with the current local time in the form
        // year-month-day hours:minutes:seconds.
        QuadriTaskExecution execution = copy.CreateNewExecution(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

        subSerializer.Initialize(execution);

        subSerializer.Code = serializer.Code;
        subSerializer.QuantityType = serializer.QuantityType;
        subSerializer.QuantityUnit = serializer.QuantityUnit;
        subSerializer.Scope = serializer.Scope;
        subSerializer.Materials = serializer.Materials;
        subSerializer.Execution = serializer.Execution;
        subSerializer.Testing = serializer.Testing;
        subSerializer.Tolerance = serializer.Tolerance;
        subSerializer.CodeDescription = serializer.CodeDescription;


        // An empty selection is neither copied nor counted.
        QuadriSelection selection = serializer.Selection;
        if (!selection.IsEmpty())
        {
          // A selection counts once if it names any chosen task definition or has any feature type
          // selected by explicit query.
          if (selection.ChoosenTaskDefinitionIds.Count > 0
              || selection.FeatureQuery.SelectedFeatureTypes.Any(
                   sft => sft.SelectionMode == FeatureTypeSelectionMode.ExplicitQuery))
          {
            ++tasksWithInstanceQuery;
          }

          subSerializer.Selection = selection;
        }

        serializer.Uninitialize();
        subSerializer.Uninitialize();

        // Children are copied under the new copy, and the counter is shared by reference through
        // the whole recursion.
        if (subTask.SubTaskTypeCount > 0)
        {
          CopyFieldCodeStructure(subTask, copy,  ref tasksWithInstanceQuery);
        }
      }
    }

    /// <inheritdoc />
    protected override TaskSerializerBase CreateTaskSerializer()
    {
      
      return new FieldCodeSetTaskSerializer();
    }

    /// <inheritdoc />
    protected override void InitializeOptions(TaskSerializerBase taskSerializer)
    {

      var fieldCodeSetSerializer = (FieldCodeSetTaskSerializer) taskSerializer;

      Options.BeginUpdate();

      try
      {
        Options.Standard = fieldCodeSetSerializer.Standard;

        // A template definition is offered only in Normal mode; in Edit mode it is cleared.
        Options.TemplateTaskDefinition = Mode == ToolMode.Normal
      ? Helper.TemplateTaskDefinition as QuadriCompositeTaskDefinition
      : null;
        Options.IsEditMode = Helper.InEditMode;
      }
      finally
      {
        Options.EndUpdate();
      }
    }

   /// <inheritdoc />
  protected override void SetupSubTools(IList<ToolBase> subTools)
    {
      
    }

    /// <summary>
    /// Builds a fixed classification tree: the root has two Space nodes, one with four Func. sys
    /// children, three of which lead through Const. sys nodes to Component nodes and one straight
    /// to a Component node, and the other with no children. Every node of one Name uses the same
    /// CodeAttributeTypeId, and the Component node ULK sits under both AE10 and AS.
    /// </summary>
    private GenericClassification CreateCAHRoadTaskTree()
    {
      var node6 = new GenericClassificationNode() {Name = "Component", Code = "ULL", Description = "Retaining wall plate", CodeAttributeTypeId = 181306};
      var node11 = new GenericClassificationNode() { Name = "Component", Code = "ULM", Description = "Wall plate", CodeAttributeTypeId = 181306 };
      var node16 = new GenericClassificationNode() { Name = "Component", Code = "ULK", Description = "Slab plate", CodeAttributeTypeId = 181306 };
      var node17 = new GenericClassificationNode() { Name = "Component", Code = "FQD", Description = "Protective rail", CodeAttributeTypeId = 181306 };

      var node5 = new GenericClassificationNode() { Name = "Const. sys",Code = "AD10",Description = "Wall construction with solid core", CodeAttributeTypeId = 181312 , Children = {node6}};
      var node10 = new GenericClassificationNode() { Name = "Const. sys", Code = "AD10", Description = "Wall construction with solid core", CodeAttributeTypeId = 181312 , Children = {node11}};
      var node15 = new GenericClassificationNode() { Name = "Const. sys", Code = "AE10", Description = "Roof construction with solid core", CodeAttributeTypeId = 181312, Children = { node16 } };


      var node23 = new GenericClassificationNode() { Name = "Const. sys", Code = "AS", Description = "Transition construction", CodeAttributeTypeId = 181312, Children = { node16 } };
      
      var node3 = new GenericClassificationNode() { Name = "Func. sys", Code = "B40", Description = "Terrain wall system", CodeAttributeTypeId = 181310, Children = { node5 } };
      var node9 = new GenericClassificationNode() { Name = "Func. sys", Code = "B60", Description = "Tunnel wall system", CodeAttributeTypeId = 181310, Children = { node10 } };
      var node14 = new GenericClassificationNode() { Name = "Func. sys", Code = "D30", Description = "Tunnel roof system", CodeAttributeTypeId = 181310, Children = { node15, node23 } };
      var node22 = new GenericClassificationNode() { Name = "Func. sys", Code = "S20", Description = "Equip. for protect. and access", CodeAttributeTypeId = 181310, Children = { node17 } };

      
      var node2 = new GenericClassificationNode() {Name = "Space", Code = "EBA", Description = "Service Tunnel", CodeAttributeTypeId = 181308,Children = {node3, node9, node14, node22}};
      var node4 = new GenericClassificationNode() {Name = "Space", Code = "FBC",Description = "Cycle and footpath",  CodeAttributeTypeId = 181308};
      var node1 = new GenericClassification() {Name = "CAH Entity Road", Children = {node2, node4}};
      return node1;
    }

    /// <summary>
    /// Builds the fixed tree, serializes it to JSON and creates task definitions from it under the
    /// current task definition.
    /// </summary>
    private void CreateCoClassTaskTree()
    {
      var node0 = CreateCAHRoadTaskTree();

      string jsonTree = GenericClassificationHelper.SerializeToJson(node0);

      QuadriTaskDefinition taskFolder = Helper.CurrentTaskDefinition;

      GenericClassificationHelper.CreateTasksDefinitions(node0, taskFolder);
    }

    /// <summary>
    ///   Can Fill within the fill window.
    /// </summary>
    /// <returns></returns>
    public bool CanFill()
    {
      // Filling needs an existing set, which the helper reports as edit mode.
      if (!Helper.InEditMode)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Will fill formal class properties.
    /// </summary>
    [ActionMethod("FillClassesProperties", AllowedToRunMethodName = "CanFill")]
    public void FillClassesProperties()
    {
      // The form reads the model and the current set definition from the shared options, so both
      // are stored before it is created.
      Options.currentModel = Helper.EnsureCurrentModel();
      Options.CurrentCompositeTaskDefinition = Helper.CurrentTaskDefinition as QuadriCompositeTaskDefinition;

      fillClassesPropertiesForm = new FillClassesPropertiesForm(Options);

      // Show is modeless, so this returns at once and the form stays open while the tool runs.
      fillClassesPropertiesForm.Show();
    }
  }
}
