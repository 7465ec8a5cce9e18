/*
 * Creates or edits a single field code task under a selected field code or field code set.
 * CanActivate and Enter work from the first task definition in the current selection; Enter makes
 * it the parent folder, sets a temporary task name and prepares the feature query sub tool.
 * InitializeOptions loads a stored task into the options and the query tool, and Confirm writes
 * them back through the serializer, naming the task from its code and description.
 */
using System;
using System.Collections.Generic;
using log4net;
using Cyvovo.Core.Math;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using System.Linq;

namespace Cyvovo.Novapoint.Tools
{
  public class FieldCodeTool : TaskPerformerComprehensiveTool
  {
    /// <summary>
    /// Sub tool for the task's feature selection; its query is loaded in InitializeOptions and
    /// written to the serializer in Confirm.
    /// </summary>
    private readonly FeatureQueryTool m_QueryTool = new FeatureQueryTool(
      "Selection",
      false,
      TaskPropertyType.Selection);
    private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    public FieldCodeTool()
      : base(new FieldCodeToolOptions(), true, true)
    {
    }

    public override TaskPerformerVerb Verb
    {
      get { return TaskPerformerVerb.AddOrModify; }
    }

    public FieldCodeToolOptions Options
    {
      get
      {
        return (FieldCodeToolOptions) base.Options;
      }
    }

    /// <inheritdoc />
    protected override bool CanConfirm()
    {
      return base.CanConfirm()
             && !string.IsNullOrWhiteSpace(Options.Code);
    }

    /// <inheritdoc />
    protected override void Confirm()
    {
      // The name replaces the temporary one set in Enter for a new task, or renames the existing
      // definition.
      string name = MakeTaskName(Options.Code, Options.CodeDescription);

      QuadriTaskDefinition currentTaskDefinition = Helper.CurrentTaskDefinition;

      if (currentTaskDefinition == null)
      {
        m_Log.DebugFormat("New task with parent -> '{0}'", Helper.ParentTaskFolder);
        ITaskCreator creator = this;
        creator.TaskName = name;
        m_Log.DebugFormat("Set taskname to -> '{0}'", creator.TaskName);
      }
      else
      {
        currentTaskDefinition.Name = name;
      }

      Helper.EnsureTaskExecution(true);
      
      var serializer = (FieldCodeTaskSerializer) Helper.TaskSerializer;
      //sätter headern för de olika taskarna som skapats.. denna har koden och namnet... 
      serializer.Code = Options.Code;

      if (Options.SpecificDetails != null)
      {
        // Positions 0 to 4 map to scope, materials, execution, testing and tolerance, the order
        // InitializeOptions fills; entries past index 4 are ignored, and a shorter list leaves the
        // remaining serializer fields untouched.
        for (int i = 0; i < Options.SpecificDetails.Count; ++i)
        {
          switch (i)
          {
              case 0: serializer.Scope = Options.SpecificDetails[i]; continue;
              case 1: serializer.Materials = Options.SpecificDetails[i]; continue;
              case 2: serializer.Execution = Options.SpecificDetails[i]; continue;
              case 3: serializer.Testing = Options.SpecificDetails[i]; continue;
              case 4: serializer.Tolerance = Options.SpecificDetails[i]; continue;
          }
        }
      }

      // A missing measure stores a null quantity type; InitializeOptions parses the stored type
      // name back into a measure.
      serializer.QuantityType = Options.Measure?.TypeName;
      serializer.QuantityUnit = Options.MeasureUnit;

      serializer.CodeDescription = Options.CodeDescription;
      serializer.Selection = m_QueryTool.Options.SelectionQuery;
    }

    private static QuadriTaskDefinition GetCurrentSelectedTask()
    {
      // Only the first task definition among the selected objects counts; other selected items are
      // ignored.
      IEnumerable<QuadriTaskDefinition> selectedObjects = SelectManager.Instance.CurrentSelection.AllObjectItems.OfType<QuadriTaskDefinition>();

      return selectedObjects.FirstOrDefault();
    }

    /// <inheritdoc />
    public override bool CanActivate(ToolActivationArgs args)
    {
      QuadriTaskDefinition selectedTask = GetCurrentSelectedTask();

      if (selectedTask == null)
      {
        return false;
      }

      if (!selectedTask.IsAlive)
      {
        return false;
      }

      string selectedTypeTag = selectedTask.TaskTypeTag;
      bool isFieldCode = selectedTypeTag == "FieldCode";
      bool isFieldCodeSet = selectedTypeTag == "FieldCodeSet";

      // Only field code and field code set tasks can hold a new field code, and a current model
      // must exist.
      if (isFieldCode || isFieldCodeSet)
      {
        QuadriModel currentModel = Helper.GetCurrentModel();

        if (currentModel == null)
        {
          return false;
        }

        return true;
      }

      return false;
    }

    protected override TaskSerializerBase CreateTaskSerializer()
    {
      return new FieldCodeTaskSerializer();
    }

    protected override void InitializeOptions(TaskSerializerBase taskSerializer)
    {
      var fieldCodeSerializer = (FieldCodeTaskSerializer) taskSerializer;

      Options.BeginUpdate();

      try
      {
        Options.Code = fieldCodeSerializer.Code;

        // The list is refilled only when one exists; after Reset it stays null here.
        if (Options.SpecificDetails != null)
        {
          Options.SpecificDetails.Clear();
          Options.SpecificDetails.Add(fieldCodeSerializer.Scope);
          Options.SpecificDetails.Add(fieldCodeSerializer.Materials);
          Options.SpecificDetails.Add(fieldCodeSerializer.Execution);
          Options.SpecificDetails.Add(fieldCodeSerializer.Testing);
          Options.SpecificDetails.Add(fieldCodeSerializer.Tolerance);
        }

        Options.CodeDescription = fieldCodeSerializer.CodeDescription;
        Options.Measure = MeasureUnitConfig.Instance.ParseQuadriMeasure(fieldCodeSerializer.QuantityType);
        Options.MeasureUnit = fieldCodeSerializer.QuantityUnit;

        SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(
          fieldCodeSerializer.Selection,
          m_QueryTool.Options,
          Helper.EnsureCurrentModel(),
          Helper.CurrentTaskDefinition);

      }
      finally
      {
        Options.EndUpdate();
      }
    }

    /// <inheritdoc />
    protected override void Enter()
    {
      base.Enter();

      QuadriTaskDefinition selectedTask = GetCurrentSelectedTask();

      bool isNormalMode = Mode == ToolMode.Normal;

      if (selectedTask != null)
      {
        if(isNormalMode)
        { 
          ITaskCreator creator = this;

          creator.ParentTaskFolder = selectedTask.Path;

          // Temporary name built from the short current time; Confirm replaces it.
          creator.TaskName = "test_" + DateTime.Now.ToShortTimeString();

          m_Log.DebugFormat("Set parent folder -> {0}", selectedTask.Path);

          // Under a field code parent, the parent's type id is added to the query's chosen task
          // definitions.
          if (selectedTask.TaskTypeTag == "FieldCode")
          {
            m_QueryTool.Options.SelectionQuery.ChoosenTaskDefinitionIds.Add(selectedTask.TaskTypeID);
          }
        }
      }
      
      m_QueryTool.Options.CurrentModel = Helper.EnsureCurrentModel();
    }

    /// <inheritdoc />
    protected override void SetupSubTools(IList<ToolBase> subTools)
    {
      subTools.Add(m_QueryTool);
    }

    /// <summary>
    /// Concat code and description
    /// </summary>
    /// <param name="code"></param>
    /// <param name="description"></param>
    /// <returns></returns>
    public static string MakeTaskName(string code, string description)
    {
      // Joins code and description with a space, turns slashes into spaces, trims and folds runs
      // of spaces. For example, AD10 and "Wall / core" give "AD10 Wall   core" with three spaces,
      // folded to "AD10 Wall core". A null description leaves just the code, since C#
      // concatenation treats null as empty and Trim drops the trailing space.
      string taskName = code + " " + description;

      taskName = taskName.Replace('/', ' ').Replace('\\', ' ').Trim().Replace("    ", " ").Replace("   ", " ").Replace("  ", " ");

      return taskName;
    }
  }
}
