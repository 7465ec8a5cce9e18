using System;
using nvdb;
using log4net;
using Cyvovo.Core.Math;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core
{
  /// <summary>
  /// Wrapper of the execution of a task. Holder of task execution specific properties (non constants).
  /// All the task properties in the property dictionary of the native TaskSet is only accessible from the TaskProperties property.
  /// </summary>
  public partial class QuadriTaskExecution : QuadriPooledObject, IObjectItem
  {
    #region Properties

    public QuadriTaskDefinition Definition
    {
      get
      {
        return m_Definition;
      }
    }

    public int ID
    {
      get
      {
        return m_TaskID;
      }
    }

    public unsafe TaskPropertyHelper Properties
    {
      get
      {
        // A new helper is created on every access, which is why the getters and setters fetch it
        // once into a local.
        return TaskPropertyHelper.Create(m_NativeTask);
      }
    }

    /// <summary>
    /// Gets or sets the query of the last executed result.
    /// </summary>
    public QuadriFeatureQuery ResultQuery
    {
      get
      {
        const string propertyName = PropertyNameResult;
        TaskPropertyHelper properties = this.Properties;
        if (properties.ContainsSelectionProperty(propertyName))
        {
          QuadriFeatureQuery query = properties.get_SelectionProperties(propertyName);
          // The returned query is stamped with this execution's current model id. Without a model,
          // the id stays as stored.
          if (null != Model)
          {
            query.ModelId = Model.ModelId;
          }
          return query;
        }
        return null;
      }
      set
      {
        const string propertyName = PropertyNameResult;
        TaskPropertyHelper properties = this.Properties;
        if (null == value)
        {
          // Assigning null deletes the stored RESULT property, so HasSpecificResult becomes false.
          properties.RemoveProperty(propertyName);
        }
        else
        {
          properties.set_SelectionProperties(propertyName, value);
        }
      }
    }

    public bool HasResult
    {
      get
      {
        // This uses the helper's own result check, which is not limited to the RESULT property
        // tested by HasSpecificResult.
        return Properties.ContainsSelectionPropertyForResult();
      }
    }
    public bool HasSpecificResult
    {
      get
      {
        return Properties.ContainsSelectionProperty(PropertyNameResult);
      }
    }

    /// <summary>
    /// Gets or sets the query of the last executed net element result.
    /// </summary>
    public QuadriNetElementQuery NetElementResultQuery
    {
      get
      {
        const string propertyName = PropertyNameNetElementResult;
        TaskPropertyHelper properties = this.Properties;
        if (properties.ContainsSelectionProperty(propertyName))
        {
          QuadriNetElementQuery query = properties.get_NetElementSelectionProperties(propertyName);
          if (null != Model)
          {
            query.ModelId = Model.ModelId;
          }
          return query;
        }
        return null;
      }
      set
      {
        const string propertyName = PropertyNameNetElementResult;
        TaskPropertyHelper properties = this.Properties;
        if (null == value)
        {
          // Assigning null deletes the NETELEMENT_RESULT property.
          properties.RemoveProperty(propertyName);
        }
        else
        {
          properties.set_NetElementSelectionProperties(propertyName, value);
        }
      }
    }

    public bool HasNetElementResult
    {
      get
      {
        return Properties.ContainsSelectionPropertyForNetElementResult();
      }
    }

    public bool HasSpecificNetElementResult
    {
      get
      {
        return Properties.ContainsSelectionProperty(PropertyNameNetElementResult);
      }
    }

    /// <summary>
    /// Pointer to the native TaskSet.
    /// </summary>
    public unsafe IntPtr TaskSetPtr
    {
      get
      {
        IntPtr ret = new IntPtr(EnsureNativeTaskSet());
        return ret;
      }
    }

    /// <summary>
    /// If a task execution is temporary it means that it's not a result from a task, but just copies for preview purpose
    /// </summary>
    public bool IsTemporary
    {
      get { return m_IsTemporary; }
      set { m_IsTemporary = value; }
    }
    #endregion

    #region Notifications

    public event EventHandler Changed;

    #endregion

    #region IObjectItem

    IModel IModelBasedObject.Model
    {
      get
      {
        EnsureNotDisposed();
        return Model;
      }
    }

    public virtual BoundingBox3D BoundingBox
    {
      get
      {
        return null;
      }
    }

    public virtual bool IsAlive
    {
      get
      {
        return !(IsDisposed());
      }
    }

    public override int GetHashCode()
    {
      EnsureNotDisposed();
      // Model must be set, or this throws. Equal executions (same model, same task id) hash alike;
      // for example, task id 7 gives 7 ^ the model hash.
      int hashFromModel = Model.GetHashCode();
      int localHash = GetLocalHashCode();
      return localHash ^ hashFromModel;
    }


    public virtual int CompareTo(IObjectBase other)
    {
      EnsureNotDisposed();

      if ((null == other) && (null == this))
      {
        return 0;
      }

      // A null other, or one that is not an IObjectItem, always sorts below this, returning 1.
      IObjectItem obj = other as IObjectItem;
      int ret;

      if (null != obj)
      {
        if (Model != obj.Model)
        {
          // Executions from different models are ordered by the text of their model ids.
          string prefixThis = Model.ModelId.ToString();
          string prefixOther = obj.Model.ModelId.ToString();
          ret = prefixThis.CompareTo(prefixOther);
        }
        else if (GetType() != obj.GetType())
        {
          // Different runtime types are ordered by their Type hash codes. This gives an order but
          // one that is not guaranteed across process runs.
          ret = ( GetType().GetHashCode() ).CompareTo(obj.GetType().GetHashCode());
        }
        else
        {
          // Model and exact type already match here, so the cast inside LocalCompareTo cannot
          // fail.
          ret = LocalCompareTo(obj);
        }
      }
      else
      {
        ret = 1;
      }
      return ret;
    }

    public virtual bool Equals(IObjectBase other)
    {
      EnsureNotDisposed();

      IObjectItem obj;
      bool res = false;

      obj = other as IObjectItem;

      // Equality needs the same model, the exact same runtime type and the same task id, which
      // matches what GetHashCode combines.
      if ((null != obj) && (Model == obj.Model) && (this.GetType() == obj.GetType()))
      {
        res = LocalEquals(obj);
      }

      return res;
    }

    public virtual bool IsInsideQuery(IQuery query)
    {
      return false;
    }

    public virtual ulong RuntimeId
    {
      get
      {
        return ObjectItemUtils.MakeRuntimeId(this, m_TaskID);
      }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Verify only types and instances (not cirkel, rect or similar) in query. Find feature type set (or network query).
    /// </summary>
    public unsafe bool ValidateResultQueryTypesAndInstances(out bool typeMismatch)
    {
      return ValidateResultQueryTypesAndInstances(null, null, out typeMismatch);
    }

    public void Refresh()
    {
      OnChanged(EventArgs.Empty);
    }

    #endregion Methods

    #region Internal Methods

    internal void SetModel(QuadriModel quadriModel) 
    {
      Model = quadriModel;
    }

    #endregion

    #region Private Methods

    protected void OnChanged(System.EventArgs e)
    {
      // Disposed executions raise nothing. Changed is held back while the model has a batch update
      // pending, but the model itself is always told.
      if (!IsDisposed())
      {
        if ((null == Model) || !Model.IsBatchUpdatePending)
        {
          if (null != Changed)
          {
            Changed(this, e);
          }
        }

        if (null != Model)
        {
          // m_Definition must be set; the model is notified by task type id, not by execution id.
          Model.NotifyTaskModelChanged(new int[] { m_Definition.TaskTypeID });
        }
      }
    }

 
    #endregion

    #region Private Members

    bool m_IsTemporary = false;

    private QuadriTaskDefinition m_Definition;

    /// <summary>
    /// Task id when executed.
    /// </summary>
    private int m_TaskID;

    private unsafe TaskSet* m_NativeTask;
    /// <summary>
    /// These names are keys in the native TaskSet property dictionary, so renaming them hides
    /// previously stored results.
    /// </summary>
    private const string PropertyNameResult = "RESULT";
    private const string PropertyNameNetElementResult = "NETELEMENT_RESULT";


    /// <summary>
    /// Used for asking a model about tasks and possibly results.
    /// </summary>
    private IWritableTaskIndex m_TaskIndex;

    private log4net.ILog m_Log;

    private int GetLocalHashCode()
    {
      return m_TaskID.GetHashCode();
    }


    /// <returns>-1, +1, or zero. Another object of same type and within same model. Has previously null checked and checked identical-not.</returns>
    private int LocalCompareTo(IObjectBase other)
    {
      QuadriTaskExecution t = (QuadriTaskExecution)other;
      return m_TaskID.CompareTo(t.ID);
    }

    /// <summary>
    /// Equality helper method. Knows that other is of the same type weit hin the same model and not null.
    /// </summary>
    private bool LocalEquals(IObjectBase other)
    {
      QuadriTaskExecution t = (QuadriTaskExecution)other;
      return (m_TaskID == t.ID);
    }
    #endregion Private Members

    protected override void DisposeManaged()
    {
      // The execution is removed from the task index by id before base disposal, so m_TaskIndex
      // must be set when disposing.
      m_TaskIndex.RemoveTaskExecutionById(m_TaskID);
      base.DisposeManaged();
    }
  }
}
