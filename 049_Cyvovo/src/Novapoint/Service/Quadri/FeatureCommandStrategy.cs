/*
 * Provides shared helpers for feature commands on a Quadri model. These delete every feature a
 * task's last execution produced, read a task's stored id pair list, save curve boundaries by
 * geometry type, and resolve parent folders, plugins and tasks by name. The pair list lives in a
 * task string-list property named RealWorlObjIdObjIdPairList, with two ids joined by ';' in each
 * entry. DeteleAllFeatures clears that list, GetIDPair reads it, and FeatureRealObjectMapping
 * parses such a list into a lookup. A static dictionary keyed by task GUID holds one
 * FeatureSetTransaction per task for all strategy instances.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Geometry;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Server.Plugins;
using Cyvovo.Beldalio.Service.Quadri;

namespace Cyvovo.Novapoint.Service.Quadri
{
  /// <summary>
  /// Implements a create feature command.
  /// </summary>
  public partial class FeatureCommandStrategy : ServerCommandInvokerStrategy
  {
    protected ILog m_log;

    /// <summary>
    /// Being static, a transaction created for a task GUID is visible to every instance of this
    /// class.
    /// </summary>
    private static Dictionary<Guid, FeatureSetTransaction> m_tranMgr = new Dictionary<Guid, FeatureSetTransaction>();

    public FeatureCommandStrategy()
    {
      m_log = LogManager.GetLogger(typeof(FeatureCommandStrategy));
    }

    /// <summary>
    /// Only the features of the last execution's result query are deleted. With no executions or no
    /// result query the method does nothing and leaves the error code untouched, and a null task
    /// sets ErrorParameter.
    /// </summary>
    protected void DeteleAllFeatures(QuadriModel model, FeatureCommand cmd, FeatureCommandResult result)
    {
      QuadriTaskDefinition task = HelperMethods.GetTaskDefinitionById(cmd.TaskGuid, model);
      if (null == task)
      {
        result.ErrorCode = ((int)CreateFeatureCommandError.ErrorParameter);
      }
      else
      {
        QuadriFeatureSet existingFeatureSet = null;
        if (0 < task.Executions.Count)
        {
          QuadriFeatureQuery query = task.LastExecution.ResultQuery;
          if (null != query)
          {
            existingFeatureSet = model.Project.GetFeatures(query, true);
          }
        }

        if (null != existingFeatureSet)
        {
          model.BeginUpdate();

          try
          {
            // Features that form alignments first have their own task definition and reference
            // link deleted, so those are removed together with the feature.
            for (int j = 0; j < existingFeatureSet.Count; j++)
            {
              QuadriAlignment alignment = QuadriAlignment.Create(existingFeatureSet.GetItem(j));
              if (null != alignment)
              {
                if (null != alignment.TaskDefinition)
                {
                  alignment.TaskDefinition.Delete();
                }
                if (null != alignment.RefLink)
                {
                  alignment.RefLink.Delete();
                }
              }
            }
            // The whole set is deleted in one call and then disposed, so it must not be used after
            // this point.
            existingFeatureSet.DeleteFeatures();
            existingFeatureSet.Dispose();

            //Remove lastest Real world - Real object id list maintain
            var serializer = new GenericTaskSerializer(task.TaskTypeTag);
            serializer.Initialize(task);
            foreach (var propDef in serializer.Definition.Properties)
            {
              if ("RealWorlObjIdObjIdPairList" == propDef.Name)
              {
                serializer.SetStringListProperty(propDef, null);
                break;
              }
            }
          }
          finally
          {
            model.EndUpdate();
          }
        }
      }
    }

    /// <summary>
    /// Each stored entry is split at its first ';'; for example, "12;A7" becomes the pair ("12",
    /// "A7"). If the property is absent or its list is null, FeatureIDRealWorldIdPairList stays
    /// null.
    /// </summary>
    protected void GetIDPair(QuadriModel model, FeatureCommand cmd, FeatureCommandResult result)
    {
      result.FeatureIDRealWorldIdPairList = null;

      QuadriTaskDefinition task = HelperMethods.GetTaskDefinitionById(cmd.TaskGuid, model);
      var serializer = new GenericTaskSerializer(task.TaskTypeTag);
      serializer.Initialize(task);
      foreach (var propDef in serializer.Definition.Properties)
      {
        if ("RealWorlObjIdObjIdPairList" == propDef.Name)
        {
          var strIdPairList = serializer.GetStringListProperty(propDef);
          if (null == strIdPairList)
          {
            break;
          }

          int index;
          var keyValList = new List<KeyValuePair<string, string>>(strIdPairList.Count);
          foreach (string rwrIdObjectId in strIdPairList)
          {
            index = rwrIdObjectId.IndexOf(';');
            var dicpair = new KeyValuePair<string, string>(rwrIdObjectId.Substring(0, index), rwrIdObjectId.Substring(index + 1));
            keyValList.Add(dicpair);
          }

          result.FeatureIDRealWorldIdPairList = keyValList;
          break;
        }
      }
    }

    /// <summary>
    /// Dispatches on the geometry type code to the overload for the matching NDAPI curve class. A
    /// composite curve recurses over each member, so nested composites are flattened, and any other
    /// type code is skipped without effect.
    /// </summary>
    unsafe protected void SaveCurveBoundary(
      nvdb.CurveSet* curve,
      nvdb.CurveTypeSet* curveType,
      NDAPI_Curve geo)
    {
      switch (geo.Type)
      {

        case 4:
          SaveCurveBoundary(curve, curveType, geo as NDAPI_Circle);

          break;

        case 5:
          SaveCurveBoundary(curve, curveType, geo as NDAPI_LineString);
          break;

        case 6:

          var compositCurves = geo as NDAPI_CompositeCurve;
          foreach (var rawCurve in compositCurves)
          {
            SaveCurveBoundary(curve, curveType, rawCurve);
          }

          break;

        case 2:
          SaveCurveBoundary(curve, curveType, geo as NDAPI_Polyline);
          break;

        default:
          break;
      }
    }

    /// <summary>
    /// The text is tried first as a GUID and then as an integer folder id; for example, "42" looks
    /// up folder 42 in the task index. Text matching neither, or naming no folder, falls back to
    /// the task root.
    /// </summary>
    protected ITaskFolder GetParentFolder(string taskDefinitionParent, QuadriModel model)
    {
      ITaskFolder result = null;
      int iParentId;
      Guid guidParentId;
      if (Guid.TryParse(taskDefinitionParent, out guidParentId))
      {
        result = HelperMethods.GetTaskFolderByGuid(model.TaskRoot, guidParentId);
      }
      else if (Int32.TryParse(taskDefinitionParent, out iParentId))
      {
        result = model.TaskRoot.TaskIndex.FindTaskFolder(iParentId);
      }

      if (null == result)
      {
        result = model.TaskRoot;
      }

      return result;
    }

    /// <summary>
    /// The name is resolved with Type.GetType and must denote a type implementing
    /// ISetFeaturePlugin, which is created through its parameterless constructor. A blank name
    /// yields null silently; an unusable type or any exception yields null and is logged.
    /// </summary>
    protected ISetFeaturePlugin CreatePlugin(FeatureCommand cmd)
    {
      ISetFeaturePlugin result = null;
      if (!string.IsNullOrWhiteSpace(cmd.Plugin))
      {
        try
        {
          Type pluginType = Type.GetType(cmd.Plugin);
          if (null != pluginType && typeof(ISetFeaturePlugin).IsAssignableFrom(pluginType))
          {
            result = pluginType.InvokeMember(null, System.Reflection.BindingFlags.CreateInstance, null, null, null) as ISetFeaturePlugin;
          }
          else
          {
            m_log.ErrorFormat("Plugin type {0} was not found or is not a feature plugin", cmd.Plugin);
          }
        }
        catch (Exception ex)
        {
          m_log.Error(ex);
        }
      }

      return result;
    }

    /// <summary>
    /// Returns Guid.Empty when the folder is null or has no subtask of that name that is a
    /// QuadriTaskDefinition.
    /// </summary>
    protected Guid FindTaskGuidByName(ITaskFolder taskFolder, string findSubTaskName)
    {
      Guid result = Guid.Empty;
      if (null!=taskFolder)
      {
        var existTask = taskFolder.FindSubTaskType(findSubTaskName) as QuadriTaskDefinition;
        if (null!=existTask)
        {
          result = existTask.GUID;
        }
      }

      return result;
    }

    /// <summary>
    /// Returns null when the GUID has no transaction and createIfNotFound is false; otherwise
    /// returns the stored or newly registered transaction.
    /// </summary>
    private static FeatureSetTransaction GetTransaction(Guid taskGuid, bool createIfNotFound)
    {
      FeatureSetTransaction transaction = null;
      bool notFound = !m_tranMgr.TryGetValue(taskGuid, out transaction);
      if (notFound && createIfNotFound)
      {
        transaction = new FeatureSetTransaction();
        m_tranMgr.Add(taskGuid, transaction);
      }

      return transaction;
    }

  }

  public partial class CreateLocationAttributeFeatureCommandPlugin:ISetFeaturePlugin
  {
    /// <summary>
    /// CreatePlugin's reflection call needs a public parameterless constructor like this one to
    /// create the plugin.
    /// </summary>
    public CreateLocationAttributeFeatureCommandPlugin()
    {
    }
  }

  internal class FeatureSetTransaction
  {
    public Dictionary<int, string> LegacyId2RealWorld;

    public FeatureSetTransaction()
    {
      LegacyId2RealWorld = new Dictionary<int, string>();
    }
  }

  internal class FeatureRealObjectMapping
  {
    /// <summary>
    /// New 'RealWorld;RealObjId' pair list.
    /// </summary>
    public List<string> RealWorldRealObjPairList;
    /// <summary>
    /// Starts empty; the constructor never adds to it.
    /// </summary>
    public List<string> NewRealWorldRealObjPairList;

    /// <summary>
    /// Key:RealWorld , Value: FeatureId or FeatureGuid 
    /// </summary>
    public Dictionary<string, object> RealWorld2Feature;
    /// <summary>
    /// The constructor leaves this pointer unset.
    /// </summary>
    unsafe public nvdb.FeatureSet * ExistingFeatures;
    /// <summary>
    /// Must be assigned before GetFeatureId receives a string argument.
    /// </summary>
    public Dictionary<string, int> ExistGuid2Index;

    /// <summary>
    /// Each entry is split at its first ';' and keyed by the part after it. The part before is kept
    /// as a string when longer than 30 characters, otherwise parsed as an int; for example, "17;R1"
    /// maps "R1" to 17. A null or empty list leaves RealWorld2Feature null, and a repeated key
    /// makes Dictionary.Add throw.
    /// </summary>
    public FeatureRealObjectMapping(List<string> realWorldRealObjPairList)
    {
      NewRealWorldRealObjPairList = new List<string>();
      RealWorldRealObjPairList = realWorldRealObjPairList;
      if (null != realWorldRealObjPairList && 0 < realWorldRealObjPairList.Count)
      {
        RealWorld2Feature = new Dictionary<string, object>();
        foreach (string value in realWorldRealObjPairList)
        {
          var index = value.IndexOf(';');
          if (30 < index)
          {
            RealWorld2Feature.Add(value.Substring(index + 1), value.Substring(0, index));
          }
          else
          {
            int featoreId = int.Parse(value.Substring(0, index));
            RealWorld2Feature.Add(value.Substring(index + 1), featoreId);
          }
        }
      }
    }

    /// <summary>
    /// True only when the constructor received a non-empty list.
    /// </summary>
    public bool HasRealWorl2Feature
    {
      get
      {
        return null != RealWorld2Feature;
      }
    }

    /// <summary>
    /// A string argument is looked up in ExistGuid2Index and yields 0 when absent; any other
    /// argument is unboxed as an int.
    /// </summary>
    public int GetFeatureId(object featoreIdOrGuid)
    {
      string guid = featoreIdOrGuid as string;
      if (null != guid)
      {
        int index;
        int result = (ExistGuid2Index.TryGetValue(guid, out index) ? index : 0);
        return result;
      }
      return (int)featoreIdOrGuid;
    }
  }
}
