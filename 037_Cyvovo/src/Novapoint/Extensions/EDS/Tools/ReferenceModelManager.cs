/*
 * Tracks the reference models that are opened or created for tasks and keeps them registered with
 * the data manager until they are no longer needed. GetModel (used by EnsureModel) looks up or
 * creates a ModelItem, adds its model to the data manager and may bind a task to it. A bound
 * task's Deleted event, the data manager's ModelRemoved event, RemoveModel and Dispose all lead to
 * RemoveItem. RemoveItem unbinds the task, unregisters the model, drops the item and disposes the
 * model. The _updating flag makes ModelRemoved events that arrive while RemoveItem is running be
 * ignored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Threading.Tasks;

using log4net;

using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;

using Cyvovo.Novapoint.Core;

using Cyvovo.Novapoint.Core.Tools;

using ApplicationBase = Cyvovo.Core.Application.ApplicationBase;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
  class ReferenceModelManager : IDisposable
  {
    #region Construction
    public ReferenceModelManager(IDataManager dataManager)
    {
      if (dataManager == null)
        throw new ArgumentNullException("dataManager");
      _dataManager = dataManager;
      _dataManager.ModelRemoved += DataManagerOnModelRemoved;
    }
    #endregion

    #region Methods
    internal QuadriModel EnsureModel(ToolOptions toolOptions, QuadriTaskDefinition task)
    {
      // Only ReferenceModelToolOptions are accepted; any other options type is logged as an error
      // and yields null rather than an exception.
      ReferenceModelToolOptions referenceModelOptions = toolOptions as ReferenceModelToolOptions;
      if (referenceModelOptions == null)
      {
        m_Log.Error(string.Format("Invalid Options!"));
        return null;
      }

      referenceModelOptions.RefModel = GetModel(referenceModelOptions, task);

      // Because && binds tighter than ||, the file is read when the model file is missing, when
      // the model has no features and no net elements, or when it has no tasks. If RefModel is
      // null, each ?. comparison is false.
      if (!File.Exists(referenceModelOptions.ModelPath)
          || referenceModelOptions.RefModel?.Project.GetFeatureCount() == 0 && referenceModelOptions.RefModel?.Project.GetNetElementCount() == 0
          || referenceModelOptions.RefModel?.Project.GetTaskCount() == 0)
      {
        if (!ReferenceModelHelper.ReadFileIntoModel(referenceModelOptions, referenceModelOptions.IsTransformed))
        {
          return null;
        }
      }
      return referenceModelOptions.RefModel;
    }

    public QuadriModel GetModel(ReferenceModelToolOptions options, QuadriTaskDefinition task)
    {
      if (options == null)
        throw new ArgumentNullException("options");

      // Without a task a new model item is always created; with a task, the item already bound to
      // that task is reused if there is one.
      ModelItem item = task == null
        ? CreateReferenceModel(options)
        : FindItem(task) ?? CreateReferenceModel(options);

      // Binds the task once and subscribes to its Deleted event, so deleting the task removes the
      // item and disposes its model.
      if (task != null && item.Task == null)
      {
        item.Task = task;
        task.Deleted += TaskOnDeleted;
      }

      var refModel = item.Model as QuadriModel;

      if (refModel != null)
        m_Log.DebugFormat("ReferenceModel retrieved ModelId:'{0}'", refModel.ModelId);
      else
      {
        m_Log.DebugFormat("Reference Model retrieved [ModelId:'{1}']", item.Model.Name, item.Model.ModelId);
      }

      return refModel;
    }

    private ModelItem CreateReferenceModel(ReferenceModelToolOptions options)
    {
      string projectPath = options.ModelPath;
      // An existing file is opened only if no other handle has it open. Otherwise the user is
      // shown an error and an IOException is thrown.
      if (File.Exists(projectPath))
      {
        FileInfo fileInfo = new FileInfo(projectPath);
        if (IsFileLocked(fileInfo))
        {
          ApplicationBase.GetUserLogger(MethodInfo.GetCurrentMethod().DeclaringType).ErrorFormat(
            Properties.Resources.FileInUse, fileInfo);
          throw new IOException();
        }
        options.RefModel = QuadriModel.CreateFromExisting(projectPath);
      }
      else
      {
        // A missing file makes a new reference model whose CRS is copied from the current model.
        QuadriProjectCreateArgs qpc = GetProjectArgs(options);
        options.RefModel = QuadriModel.CreateNew(options.ModelPath, qpc, QuadriModelCategory.Reference);
      }

      // The model is registered with the data manager and also tracked here, so RemoveItem can
      // later undo both.
      _dataManager.Models.Add(options.RefModel);
      
      var item = new ModelItem(options.RefModel);
      _items.Add(item);

      m_Log.DebugFormat("Reference model created {0}]", options.RefModel.ModelId);

      return item;
    }

    protected virtual bool IsFileLocked(FileInfo file)
    {
      FileStream stream = null;
      try
      {
        // FileShare.None fails with IOException whenever any other handle is open on the file.
        // That failure is taken as "locked".
        stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.None);
      }
      catch (IOException)
      {
        return true;
      }
      finally
      {
        if (stream != null)
          stream.Close();
      }

      //file is not locked
      return false;
    }

    private QuadriProjectCreateArgs GetProjectArgs(ReferenceModelToolOptions options)
    {
      QuadriProjectCreateArgs qpc = new QuadriProjectCreateArgs();
      if (options.Adapter != null)
        qpc.TypeRegistryId = options.Adapter.TypeRegistryID;
      qpc.CRS = new CrsData();
      // options.CurrentModel must be set, since both CRS ids are read from its project.
      qpc.CRS.ProjectedCrsId = options.CurrentModel.Project.CRS.ProjectedCrsId;
      qpc.CRS.VerticalCrsId = options.CurrentModel.Project.CRS.VerticalCrsId;
      return qpc;
    }

    public void Dispose()
    {
      // prevent Remove events
      _dataManager.ModelRemoved -= DataManagerOnModelRemoved;
      

      // The list is copied first, because RemoveItem removes from _items while the loop runs.
      foreach (ModelItem item in _items.ToArray())
      {
        RemoveItem(item);
      }
    }

    private void DataManagerOnModelRemoved(object sender, ModelEventArgs modelEventArgs)
    {
      // RemoveItem sets _updating while it unregisters a model, so events raised during that step
      // are skipped here.
      if (_updating)
        return;

      m_Log.DebugFormat("DataManagerOnModelRemoved (Model:{0})", modelEventArgs.Model.ModelId);
      List<ModelItem> deathList = new List<ModelItem>();
      // Matches items whose task is already disposed or belongs to the removed model. Their tasks
      // are unbound at once, and the items are collected so that _items is not changed while this
      // query is still being enumerated.
      foreach (ModelItem item in _items.Where(itm => itm.Task != null && (itm.Task.IsDisposed() || itm.Task.Model == modelEventArgs.Model)))
      {
        RemoveTask(item);
        deathList.Add(item);
      }

      if (deathList.Count > 0)
      {
        // The removals themselves run through the main form's Invoke, which executes them on the
        // UI thread.
        ApplicationBase.Instance.MainForm.Invoke(new Action<List<ModelItem>>(ExecuteDeathList), deathList);
      }

      m_Log.DebugFormat("/DataManagerOnModelRemoved (Model:{0})", modelEventArgs.Model.ModelId);
    }

    private void TaskOnDeleted(object sender, EventArgs eventArgs)
    {
      var taskDefinition = sender as QuadriTaskDefinition;
      if (taskDefinition != null)
      {
        ModelItem item = FindItem(taskDefinition);
        if (item != null)
        {
          RemoveItem(item);
        }
      }
    }

    public void RemoveModel(QuadriModel model)
    {
      ModelItem item = FindItem(model);
      if (item != null)
      {
        RemoveItem(item);
      }
    }

    private void RemoveItem(ModelItem item)
    {
      if (item == null)
        throw new ArgumentNullException("item");

      // Set before the data manager removal, so DataManagerOnModelRemoved skips the events caused
      // by this removal.
      _updating = true;
      try
      {
        RemoveTask(item);
        _dataManager.Models.Remove(item.Model);
        _items.Remove(item);

        var refModel = item.Model as QuadriModel;

        m_Log.DebugFormat("Reference model removed {0} ", item.Model.ModelId);

        // The model is disposed last, after it has been unregistered and untracked.
        item.Model.Dispose();
      }
      finally
      {
        _updating = false;
      }

    }

    private ModelItem FindItem(QuadriModel model)
    {
      // Uses Equals, while the task lookup below uses reference identity.
      return _items.Find(itm => Equals(itm.Model, model));
    }

    private ModelItem FindItem(QuadriTaskDefinition task)
    {
      return _items.Find(itm => ReferenceEquals(itm.Task, task));
    }

    private void ExecuteDeathList(List<ModelItem> deathList)
    {
      m_Log.DebugFormat("Execute death list ({0} items)", deathList.Count);
      foreach (ModelItem item in deathList)
      {
        RemoveItem(item);
      }
      m_Log.DebugFormat("/Execute death list ({0} items)", deathList.Count);
    }

    private void RemoveTask(ModelItem item)
    {
      if (item == null)
        throw new ArgumentNullException("item");

      QuadriTaskDefinition task = item.Task;
      if (task != null)
      {
        m_Log.DebugFormat("Ref Task removed [Id:{0} Reference-model:{1}]", task.TaskTypeID, item.Model != null ? item.Model.Name : "null");
        // Unsubscribes before clearing the link, so a later deletion of the task no longer reaches
        // this manager.
        task.Deleted -= TaskOnDeleted;
        item.Task = null;
      }
    }

    #endregion

    #region Properties
    private bool IsAsyncConfirmInAction { get; set; }
    #endregion

    #region Fields
    private readonly IDataManager _dataManager;
    private static readonly ILog m_Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
    private bool _updating;
    private readonly List<ModelItem> _items = new List<ModelItem>();
    #endregion
  }
}
