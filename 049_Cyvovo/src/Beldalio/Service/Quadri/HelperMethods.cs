/*
 * Static helpers that connect the Quadri task model to the native nvdb data layer. Property
 * lookups start from a task definition. They use its last execution, or else the first of its
 * executions that holds the property, and return that execution's property helper. Attachment
 * paths and property values are read through a task serializer chosen by task-type tag, with
 * GenericTaskSerializer used for tags that have no dedicated serializer. The unsafe methods
 * resolve nvdb handles through NativeStore, edit the feature, net-element and shape-attribute data
 * behind them, and mark changed objects dirty. The remaining helpers find folders, templates,
 * projects and design-curve start stations.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Beldalio.Core.IO;
using IO = Cyvovo.Novapoint.Core.IO;
using BeldalioConfiguration = Cyvovo.Novapoint.Core.NovapointConfiguration;
using TaskType = nvdb.TaskTypeStates;

namespace Cyvovo.Beldalio.Service.Quadri
{
  partial class HelperMethods
  {
    public const string TASKPROPERTY_CALCBASIS = "CALCBASIS";
    public const string TASKPROPERTY_SELECTION = "SELECTION";
    public const string TASKPROPERTY_RESULT = "RESULT";
    public const string TASKPROPERTY_DESIGNCURVES = "DESIGNCURVES";
    public const string TASKPROPERTY_REFERENCEALIGNMENT = "REFERENCEALIGNMENT";
    public const string TASKPROPERTY_SURFACEDOMAIN = "SURFACEDOMAIN";
    
    /// <summary>
    /// Returns the named selection from the execution that FindTaskProperty finds holding it, or
    /// null when no execution holds it.
    /// </summary>
    public static QuadriSelection GetSelectionFromTask(string selectionPropertyName, QuadriTaskDefinition activeTaskDefinition)
    {
        TaskPropertyHelper propertyHelper = HelperMethods.FindTaskProperty(selectionPropertyName, TaskPropertyType.TaskPropertySelection, activeTaskDefinition);
        if (null == propertyHelper)
            return null;

        return propertyHelper.GetSelection(selectionPropertyName);
    }

    /// <summary>
    /// Same lookup as GetSelectionFromTask, but returns the selection's feature query rather than
    /// the selection itself; null when no execution holds the named selection.
    /// </summary>
    public static QuadriFeatureQuery GetSelectionPropertyFromTask(string selectionPropertyName, QuadriTaskDefinition activeTaskDefinition)
    {
        TaskPropertyHelper propertyHelper = HelperMethods.FindTaskProperty(selectionPropertyName, TaskPropertyType.TaskPropertySelection, activeTaskDefinition);
        if (null == propertyHelper)
            return null;

        return propertyHelper.get_SelectionProperties(selectionPropertyName);
    }

    /// <summary>
    /// Returns the execution's own property helper when it holds a property of the given name and
    /// kind, else null. Only the selection and integer kinds are checked, so any other
    /// TaskPropertyType always gives null.
    /// </summary>
    public static TaskPropertyHelper FindTaskProperty(string selectionPropertyName, TaskPropertyType taskPropertyType, QuadriTaskExecution taskExecution)
    {
        TaskPropertyHelper activeProperties = taskExecution.Properties;
        if (null == activeProperties)
            return null;
          
        if (taskPropertyType == TaskPropertyType.TaskPropertySelection)
        {
          if (activeProperties.ContainsSelectionProperty(selectionPropertyName))
            return activeProperties;
        }
        else if (taskPropertyType == TaskPropertyType.TaskPropertyInteger)
        {
          if (activeProperties.ContainsIntegerProperty(selectionPropertyName))
            return activeProperties;
        }

        return null;
    }

    /// <summary>
    /// With a last execution present, only that execution is searched, and older executions are not
    /// tried if it lacks the property. Without one, every entry in Executions is tried in order and
    /// the first match wins; an empty list gives null.
    /// </summary>
    public static TaskPropertyHelper FindTaskProperty(string selectionPropertyName, TaskPropertyType taskPropertyType, QuadriTaskDefinition activeTaskDefinition)
    {
        QuadriTaskExecution execution = activeTaskDefinition.LastExecution;
        if (null == execution)
        {
            foreach (QuadriTaskExecution e in activeTaskDefinition.Executions)
            {
                TaskPropertyHelper foundHelper = HelperMethods.FindTaskProperty(selectionPropertyName, taskPropertyType, e);  
                if (null != foundHelper)
                    return foundHelper;
            }
            return null;
        }

        return HelperMethods.FindTaskProperty(selectionPropertyName, taskPropertyType, execution);
    }

    /// <summary>
    /// Maps a task-type tag to a new serializer of the matching type, which the caller still has to
    /// Initialize. Comparison is exact and case-sensitive, so "roaddesign" matches nothing. Any
    /// unknown tag returns null, and the attachment helpers below then fall back to a
    /// GenericTaskSerializer.
    /// </summary>
    public static TaskSerializerBase GetTaskSerializer(string tag)
    {
      TaskSerializerBase ts = null;
      if (tag == "RoadDesign")
        ts = new IO.RoadTaskSerializer();
      else if (tag == "RailwayDesign")
        ts = new IO.RailwayTaskSerializer();
      else if (tag == "BridgeDesign")
        ts = new IO.BridgeTaskSerializer();      
      else if (tag == "WaterSewerDesign")
        ts = new WaterSewerTaskSerializer();      
      else if (tag == "TrenchDesign")
        ts = new TrenchTaskSerializer();  
      else if (tag == "LandUsePlanning")
        ts = new LandUsePlanningTaskSerializer();
      else if (tag == "SurfaceTool")
        ts = new IO.GroundSurfaceTaskSerializer();
      else if (tag == "TunnelShiftLog")
        ts = new IO.TunnelShiftLogTaskSerializer();
      else if (tag == "TunnelDesign")
        ts = new IO.TunnelTaskSerializer();
      else if (tag == "AlignmentDesign")
        ts = new IO.AlignmentTaskSerializer();
      else if (tag == "SlopeSurfaceDesign")
        ts = new IO.SlopeSurfaceTaskSerializer();
      else if (tag == "TerrainDefinitionDesign")
        ts = new IO.TerrainDefinitionTaskSerializer();
      else if (tag == "RoadMarking")
        ts = new IO.RoadMarkingTaskSerializer();
      else if (tag == "TunnelGeologyAndRockSupport")
        ts = new TunnelGeologyAndRockSupportTaskSerializer();
      else if (tag == "TunnelScannerData")
        ts = new IO.TunnelScannerDataTaskSerializer();
      else if (tag == "DistrictHeatingDesign")
        ts = new IO.DistrictHeatingTaskSerializer();
      else if (tag == "GeoSuiteFeatureContainer")
        ts = new IO.FeatureContainerTaskSerializer();
      else if (tag == "GeoSuiteInterpretedPoint")
        ts = new IO.InterpretedPointTaskSerializer();
      else if (tag == "Noise")
        ts = new IO.NoiseTaskSerializer();
      else if (tag == "GeoSuiteMaterialParameterData")
        ts = new IO.MaterialParameterTaskSerializer();
      else if (tag == "GeoSuiteLimeCement")
        ts = new IO.LimeCementTaskSerializer();
      else if (tag == "GeoSuiteLimeCementGrid")
        ts = new IO.LimeCementGridTaskSerializer();
      else if (tag == "WaterwayDesign")
        ts = new IO.WaterwayTaskSerializer();
      else if (tag == "IntersectionDesign")
        ts = new IntersectionTaskSerializer();
      else if (tag == "GeoSuiteSoilDataInterpretation")
        ts = new IO.SoilDataInterpretationTaskSerializer();
      else if (tag == "GeneralDesign")
        ts = new IO.GeneralDesignTaskSerializer();

      return ts;
    }

    /// <summary>
    /// Resolves the attachment property propertyName of the task's last execution to a full path.
    /// Gives an empty string when the task has never run or no property matches; a dedicated
    /// serializer's property value is returned as it is, so it may be null.
    /// </summary>
    public static string GetAttachmentPathFromTaskDefinition(QuadriTaskDefinition taskDefinition, string propertyName)
    {
      string attachmentPath = "";
      QuadriTaskExecution taskExecution = taskDefinition.LastExecution;
      if (null == taskExecution)
        return attachmentPath;

      TaskSerializerBase taskSerializer = HelperMethods.GetTaskSerializer(taskDefinition.TaskTypeTag);

      //If the Task type not not yet converted to TaskSerializer then use GenericTaskSerializer
      if (null == taskSerializer) 
      {
        // The generic serializer is initialized from the definition rather than the execution, and
        // the first property definition whose name matches is resolved to a full path.
        taskSerializer = new GenericTaskSerializer(taskDefinition.TaskTypeTag); 
        taskSerializer.Initialize(taskDefinition);
        foreach (TaskPropertyDefinition taskPropertyDefinition in taskSerializer.Definition.Properties)           
          if (propertyName == taskPropertyDefinition.Name)
          {
            attachmentPath = taskSerializer.GetFullPathOfAttachment(taskPropertyDefinition);
            break;
          }
        return attachmentPath;
      }

      taskSerializer.Initialize(taskExecution);
      // Dedicated serializers expose attachments as public properties, so propertyName is looked
      // up by reflection on the concrete type; for example "GenFile" reads its GenFile property. A
      // name with no such property leaves the empty string.
      System.Reflection.PropertyInfo propInfo = taskSerializer.GetType().GetProperty(propertyName);
      if (null != propInfo)
        attachmentPath = (string)propInfo.GetValue(taskSerializer, null);  

      return attachmentPath;
    }

    /// <summary>
    /// Same resolution as the overload above, for the task's main file. The generic path looks only
    /// for a "GenFile" property definition, while dedicated serializers are asked for GenFile first
    /// and for MainProjectFile only when they have no GenFile property.
    /// </summary>
    public static string GetAttachmentPathFromTaskDefinition(QuadriTaskDefinition taskDefinition)
    {
      string attachmentPath = "";

      QuadriTaskExecution taskExecution = taskDefinition.LastExecution;
      if (null == taskExecution)
        return attachmentPath;

      TaskSerializerBase taskSerializer = HelperMethods.GetTaskSerializer(taskDefinition.TaskTypeTag);

      //If the Task type not not yet converted to TaskSerializer then use GenericTaskSerializer
      if (null == taskSerializer) 
      {
        taskSerializer = new GenericTaskSerializer(taskDefinition.TaskTypeTag); 
        taskSerializer.Initialize(taskDefinition);
        foreach (TaskPropertyDefinition taskPropertyDefinition in taskSerializer.Definition.Properties)                    
          if ("GenFile" == taskPropertyDefinition.Name)
          {
            attachmentPath = taskSerializer.GetFullPathOfAttachment(taskPropertyDefinition);
            break;
          }
        return attachmentPath;
      }

      taskSerializer.Initialize(taskExecution);
      System.Type t = taskSerializer.GetType();    
      System.Reflection.PropertyInfo propInfo = t.GetProperty("GenFile");
      // A serializer that has both properties always yields GenFile, even when that value is null
      // or empty.
      if (null == propInfo)
        propInfo = t.GetProperty("MainProjectFile");
      if (null != propInfo)
        attachmentPath = (string)propInfo.GetValue(taskSerializer, null);

      return attachmentPath;
    }

    public static QuadriTaskDefinition GetTaskDefinitionById(System.Guid taskGUID, QuadriModel model)
    {
      QuadriTaskDefinition taskdef = model.TaskTree.TaskIndex.FindTaskDefinition(taskGUID);
      return taskdef;
    }

    /// <summary>
    /// Reads a property by name through a GenericTaskSerializer built for the execution's tag, even
    /// when the tag has a dedicated serializer. Returns null for a null execution or an unknown
    /// name; with duplicate names the first one wins.
    /// </summary>
    public static object GetTaskPropertiesValue(string propertyName, QuadriTaskExecution taskExecution)
    {
        object value = null;
        if (null != taskExecution)
        {
            Cyvovo.Beldalio.Core.GenericTaskSerializer taskSerializer = 
                new Cyvovo.Beldalio.Core.GenericTaskSerializer(taskExecution.Definition.TaskTypeTag);
            taskSerializer.Initialize(taskExecution);
            foreach (TaskPropertyDefinition taskPropertyDefinition in taskSerializer.Definition.Properties)
            {
                if (taskPropertyDefinition.Name == propertyName)
                {
                    value = taskSerializer.GetPropertyValue(taskPropertyDefinition);
                    break;
                }
            }
        }
        return value;
    }

    /// <summary>
    /// Writes a property by name the same way GetTaskPropertiesValue reads it; a null execution or
    /// an unknown name makes this a silent no-op.
    /// </summary>
    public static void SetTaskPropertiesValue(string propertyName, object value, QuadriTaskExecution taskExecution)
    {
        if (null != taskExecution)
        {
            Cyvovo.Beldalio.Core.GenericTaskSerializer taskSerializer =
                new Cyvovo.Beldalio.Core.GenericTaskSerializer(taskExecution.Definition.TaskTypeTag);
            taskSerializer.Initialize(taskExecution);
            foreach (TaskPropertyDefinition taskPropertyDefinition in taskSerializer.Definition.Properties)
            {
                if (taskPropertyDefinition.Name == propertyName)
                {
                    taskSerializer.SetPropertyValue(taskPropertyDefinition, value);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Finds a folder from either a real task-type GUID or a caption GUID that encodes an integer
    /// folder id. Guid.Empty means the root itself, and a null root throws.
    /// </summary>
    public static ITaskFolder GetTaskFolderByGuid(ITaskFolder rootFolder, Guid folderGuid)
    {
      if (null == rootFolder)
        throw new ArgumentNullException("rootFolder");

      if (folderGuid == Guid.Empty) //Root folder?
        return rootFolder;

      // Format "N" gives 32 hex digits with no dashes, so the suffix and prefix tests below work
      // on plain digits.
      string folderGuidAsString = folderGuid.ToString("N");

      //Is this a search for caption GUID or actual task type ID?
      ITaskFolder taskFolder = null;
      // When the last 12 hex digits are zero, the GUID is a caption GUID and its first 8 digits
      // are parsed base 16 as the folder id; for example "0000002a" followed by 24 zeros gives
      // folder 42. Prefixes from "80000000" upward wrap to negative ids under Convert.ToInt32.
      if (folderGuidAsString.EndsWith("000000000000")) // Caption GUID
      {
        int folderId = Convert.ToInt32(folderGuidAsString.Substring(0, 8), 16);
        taskFolder = rootFolder.TaskIndex.FindTaskFolder(folderId);
      }
      else // Task type GUID
      {
        // Any other GUID is looked up as a task definition, and one that is not also an
        // ITaskFolder yields null.
        taskFolder = rootFolder.TaskIndex.FindTaskDefinition(folderGuid) as ITaskFolder;
      }
      return taskFolder;
    }

    /// <summary>
    /// Passes Guid.Empty so the attributes come from the model's own project.
    /// </summary>
    public static unsafe bool GetAttributes(QuadriModel model, Guid taskGUID, int in_featureID, nvdb.ObjectPool* pool, List<KeyValuePair<string, string>> out_attribs)
    {
      return HelperMethods.GetAttributes(model, taskGUID, in_featureID, pool, out_attribs, Guid.Empty);
    }

    /// <summary>
    /// Returns false when the model has no task with this GUID; otherwise defers to the definition
    /// overload.
    /// </summary>
    public static unsafe bool AddFeatureToActiveTask(QuadriModel model, Guid taskGUID, nvdb.FeatureSet* features)
    {
      QuadriTaskDefinition taskdef = model.TaskTree.TaskIndex.FindTaskDefinition(taskGUID);
      if (null == taskdef)
        return false;

      return HelperMethods.AddFeatureToActiveTask(model, taskdef, features);
    }

    /// <summary>
    /// Applies the "MEDIUM" and "PROCESSHISTORY" entries, matched case-insensitively through
    /// ToUpper, and ignores other keys. The list is walked from the end, so with duplicate keys the
    /// earliest entry is applied last and wins; for example MEDIUM=a followed by MEDIUM=b leaves a.
    /// Returns true when at least one such key was applied.
    /// </summary>
    public static unsafe bool SetShapeValueFromAttributes(nvdb.ShapeAttributeSet* shapeAttributes, List<System.Collections.Generic.KeyValuePair<string, string>> attribs)
    {
      if (null == attribs)
        return false;

      bool retVal = false;
      for (int i = attribs.Count - 1; i >= 0; i--)
      {
        if (attribs[i].Key.ToUpper() == "MEDIUM")
          retVal = HelperMethods.SetShapeAttributeMedium(shapeAttributes, attribs[i].Value);
        else if (attribs[i].Key.ToUpper() == "PROCESSHISTORY")
          retVal = HelperMethods.SetShapeAttributeProcessHistory(shapeAttributes, attribs[i].Value);
      }

      return retVal;
    }

    /// <summary>
    /// Returns the start measure of the first horizontal segment of the feature's design curve.
    /// Returns 0 when there is no feature, no spatial attributes, no design curve or no segments.
    /// </summary>
    public static double GetStartStationForDesignCurve(QuadriFeatureItem featureItem)
    {
        double startStation = 0;
        int designCurve2DIndex = 0;
        if (null == featureItem)
            return 0;
        QuadriSpatialAttributeSet spatialSet = featureItem.SpatialAttributes;
        if (null == spatialSet)
            return 0;

        bool foundDesignCurve3D = false;
        bool foundDesignCurve2D = false;
        QuadriBaseSpatialAttribute baseSpatial = null;
        // A 3D design curve wins at once and stops the scan, while each 2D curve only records its
        // index, so the last 2D curve is kept. For example, [2D, 2D] uses index 1 and [2D, 3D]
        // uses the 3D curve. If neither kind occurs, baseSpatial is left on the last attribute,
        // which matches neither branch below, giving 0.
        for (int i = 0; i < spatialSet.Count; i++)
        {
            baseSpatial = spatialSet.GetAttributeAt(i);
            Type t = baseSpatial.GetType();
            if (t == typeof(QuadriDesignCurve3DAttribute))
            {
                foundDesignCurve3D = true;
                break;
            }
            else if (t == typeof(QuadriDesignCurve2DAttribute))
            {
                foundDesignCurve2D = true;
                designCurve2DIndex = i;
            }
        }
        // Reloads the remembered 2D attribute, since the scan may have moved past it.
        if (foundDesignCurve2D && !foundDesignCurve3D)
            baseSpatial = spatialSet.GetAttributeAt(designCurve2DIndex);

        if (null == baseSpatial)
            return 0;

        Type type = baseSpatial.GetType();

        //It is better to check for QuadriDesignCurve2DAttribute than QuadriCurve2DAttribute because the later covers alignment, 3DLines (including points) and depth points both in 2D and 3D
        if (type == typeof(QuadriDesignCurve2DAttribute))    
        {
            QuadriDesignCurveSegmentSet curveSegments = (baseSpatial as QuadriDesignCurve2DAttribute).DesignCurve.HorizontalSegments;
            if (null != curveSegments && 0 != curveSegments.Count)
                startStation = curveSegments.GetStartMeasureAt(0);
            else
                return 0;
        }
        else if (type == typeof(QuadriDesignCurve3DAttribute))
        {
            QuadriDesignCurveSegmentSet curveSegments = (baseSpatial as QuadriDesignCurve3DAttribute).DesignCurve.HorizontalSegments;
            if (null != curveSegments && 0 != curveSegments.Count)
                startStation = curveSegments.GetStartMeasureAt(0);
            else
                return 0;
        }
        return startStation;
    }

    /// <summary>
    /// Builds a task definition from the task type's default template. The companion tasks file is
    /// the template path with ".Template.xml" replaced by ".GDTasks.xml", and the template's folder
    /// is passed along with it. The applier writes into the creator, so the result is read back
    /// from creator.TemplateTaskDefinition; null when there is no default template.
    /// </summary>
    public static QuadriTaskDefinition LoadDefaultTaskTemplate(ITaskCreator creator)
    {
        System.IO.FileInfo templateDefinitionFile = FindDefaultTaskTemplateFile(creator.TaskTypeDefinition.Tag);
        if (null == templateDefinitionFile)
            return null;       
        TaskTemplateInfo templateInfo = new TaskTemplateInfo(new System.IO.FileInfo(templateDefinitionFile.FullName.Replace(".Template.xml", ".GDTasks.xml")), System.IO.Path.GetDirectoryName(templateDefinitionFile.FullName));
        TaskInfoApplier ua = new TaskInfoApplier();
        ua.Apply(templateInfo ,creator);
        return creator.TemplateTaskDefinition;         
    }

    /// <summary>
    /// Passes an empty lane string to the full overload.
    /// </summary>
    public static unsafe bool setLocation(nvdb.FeatureSet* features, nvdb.NetElementSet* netElements, double start, double end)
    {
        return HelperMethods.setLocation(features, netElements, start, end, "");
    }

    /// <summary>
    /// Stamps the net elements with the alignment's type code, which is 2 whenever AlignmentType
    /// finds no value.
    /// </summary>
    public static unsafe void SetFieldCodeNumeric(QuadriFeatureItem alignment, nvdb.NetElementSet* netElements)
    {
        HelperMethods.SetFieldCodeNumeric(HelperMethods.AlignmentType(alignment), netElements);
    }

    /// <summary>
    /// Returns the enum value of attribute 1900050 as an int, or 2 when the alignment is null, has
    /// no attributes or lacks that attribute.
    /// </summary>
    public static int AlignmentType(QuadriFeatureItem alignment)
    {
        int alignmentType = 2;
        if (null == alignment)
            return 2;

        QuadriAttributeSet attributes = alignment.Attributes;
        if (null != attributes)
        {
            QuadriBaseAttribute attribute = null;
            if (attributes.TryGetAttribute(1900050, out attribute))
                alignmentType = (int)((QuadriEnumAttribute)attribute).ActualValue;
        }
        return alignmentType;
    }

    public static QuadriProjectBase FindProjectFromModel(QuadriModel model, string projectGuid)
    {
        return model.Project.GetSubModel(projectGuid);
    }

    /// <summary>
    /// Maps each version state to the native state of the same name; any value outside the five
    /// listed falls through to None.
    /// </summary>
    public static TaskType.TaskVersionState ConvertTaskVersionStateToNDAPI(TaskVersionState state)
    {
        switch (state)
        {
            case TaskVersionState.None:
                return TaskType.TaskVersionState.None;
            case TaskVersionState.Draft:
                return TaskType.TaskVersionState.Draft;
            case TaskVersionState.Submitted:
                return TaskType.TaskVersionState.Submitted;
            case TaskVersionState.Approved:
                return TaskType.TaskVersionState.Approved;
            case TaskVersionState.Archived:
                return TaskType.TaskVersionState.Archived;
        }
        return TaskType.TaskVersionState.None;
    }

    /// <summary>
    /// The attributes of feature <paramref name="in_featureID"/> of the task's results as name and value, in the
    /// order of their types; the project is the sub model <paramref name="projectGuid"/>, or the model's own for
    /// an empty GUID. False when the task, the project or the feature is not there.
    /// </summary>
    public static unsafe bool GetAttributes(QuadriModel model, Guid taskGUID, int in_featureID, nvdb.ObjectPool* pool, List<KeyValuePair<string, string>> out_attribs, Guid projectGuid)
    {
      // The short-circuit order matters: the feature is looked up only once a project exists, and
      // TaskIds is read only after the feature was found.
      QuadriTaskDefinition taskdef = model.TaskTree.TaskIndex.FindTaskDefinition(taskGUID);
      // projectGuid.ToString() uses the default dashed format for the sub-model lookup.
      QuadriProjectBase project = projectGuid == Guid.Empty ? model.Project : FindProjectFromModel(model, projectGuid.ToString());
      nvdb.FeatureData feature;
      if (null == taskdef || null == project || !project.NativeData.Features.TryGetValue(in_featureID, out feature) || !feature.TaskIds.Contains(taskdef.TaskTypeID))
        return false;

      nvdb.FeatureTypeData featureType;
      // A missing feature type is tolerated: featureType stays null and every attribute falls back
      // to its numeric key as its name.
      project.NativeData.TypeRegistry.FeatureTypes.TryGetValue(feature.FeatureTypeId, out featureType);
      foreach (KeyValuePair<int, object> attribute in feature.Attributes)
      {
        nvdb.AttributeTypeData attributeType = null;
        if (null != featureType)
          featureType.AttributeTypes.TryGetValue(attribute.Key, out attributeType);
        // An int value is replaced by its legal-value text when the attribute type lists one. For
        // example, key 12 with value 3 and legal value 3 → "B" gives (Name, "B"), and with no type
        // it gives ("12", "3"). Other values use the invariant culture; entries are appended to
        // whatever out_attribs already holds.
        string legalValue = null;
        if (null != attributeType && attribute.Value is int)
          attributeType.LegalValues.TryGetValue((int)attribute.Value, out legalValue);
        out_attribs.Add(new KeyValuePair<string, string>(null != attributeType ? attributeType.Name : attribute.Key.ToString(),
          legalValue ?? Convert.ToString(attribute.Value, System.Globalization.CultureInfo.InvariantCulture)));
      }
      return true;
    }

    /// <summary>
    /// Makes the features of the set results of the task. False for a set of another model's project.
    /// </summary>
    public static unsafe bool AddFeatureToActiveTask(QuadriModel model, QuadriTaskDefinition taskdef, nvdb.FeatureSet* features)
    {
      // Accepts only sets whose project data is, by reference, the model's own project's data.
      nvdb.FeatureSetData featureSet = nvdb.NativeStore.Get<nvdb.FeatureSetData>(features);
      if (featureSet.Project != model.Project.NativeData)
        return false;

      foreach (nvdb.FeatureData feature in featureSet)
      {
        // Add returns true only for an ID not yet present, so features already tied to the task
        // are not marked dirty again.
        if (feature.TaskIds.Add(taskdef.TaskTypeID))
          feature.IsDirty = true;
      }
      return true;
    }

    /// <summary>Sets how the geometry was measured (its medium).</summary>
    public static unsafe bool SetShapeAttributeMedium(nvdb.ShapeAttributeSet* shapeAttributes, string medium)
    {
      ShapeAttributesOf(shapeAttributes).Medium = medium;
      return true;
    }

    /// <summary>Sets the process history of the geometry.</summary>
    public static unsafe bool SetShapeAttributeProcessHistory(nvdb.ShapeAttributeSet* shapeAttributes, string processHistory)
    {
      ShapeAttributesOf(shapeAttributes).ProcessHistory = processHistory;
      return true;
    }

    /// <summary>
    /// Returns the managed data behind a shape-attribute handle, creating a new object when the
    /// handle is still 0. Keep receives the handle by reference together with the data in both
    /// cases, before the caller edits the returned object.
    /// </summary>
    private static unsafe nvdb.ShapeAttributeSetData ShapeAttributesOf(nvdb.ShapeAttributeSet* shapeAttributes)
    {
      nvdb.ShapeAttributeSetData data = 0 == shapeAttributes->Handle ? new nvdb.ShapeAttributeSetData() : nvdb.NativeStore.Get<nvdb.ShapeAttributeSetData>(shapeAttributes);
      nvdb.NativeStore.Keep(ref shapeAttributes->Handle, data);
      return data;
    }

    /// <summary>
    /// Locates each feature of the set on each net element of the set, from measure <paramref name="start"/> to
    /// <paramref name="end"/> in lane <paramref name="lane"/> (none when empty). False when a set is empty.
    /// </summary>
    public static unsafe bool setLocation(nvdb.FeatureSet* features, nvdb.NetElementSet* netElements, double start, double end, string lane)
    {
      // Each feature gets one locational attribute per net element; for example, 2 features and 3
      // net elements add 6. Existing locations are kept, not replaced.
      nvdb.FeatureSetData featureSet = nvdb.NativeStore.Get<nvdb.FeatureSetData>(features);
      nvdb.NetElementSetData netElementSet = nvdb.NativeStore.Get<nvdb.NetElementSetData>(netElements);
      if (0 == featureSet.Count || 0 == netElementSet.Count)
        return false;

      foreach (nvdb.FeatureData feature in featureSet)
      {
        foreach (nvdb.NetElementData netElement in netElementSet)
        {
          // Equal start and end make a point extent; any other pair makes a line extent.
          feature.LocationalAttributes.Add(new nvdb.LocationalAttributeData { ExtentType = start == end ? nvdb.ExtentType.Point : nvdb.ExtentType.Line, NetElementId = netElement.Id, Start = start, End = end, Lane = lane });
        }
        feature.IsDirty = true;
      }
      return true;
    }

    /// <summary>Gives the net elements the field code of the alignment type they were made from.</summary>
    public static unsafe void SetFieldCodeNumeric(int alignmentType, nvdb.NetElementSet* netElements)
    {
      // Every net element is set and marked dirty, even when it already had that code.
      foreach (nvdb.NetElementData netElement in nvdb.NativeStore.Get<nvdb.NetElementSetData>(netElements))
      {
        netElement.FieldCodeNumeric = alignmentType;
        netElement.IsDirty = true;
      }
    }

    //------------------------------ Private methods
    private static log4net.ILog m_Log = log4net.LogManager.GetLogger(typeof(HelperMethods));

    /// <summary>
    /// Returns the last template whose file name contains "DEFAULT" in any letter case, or null
    /// when none does.
    /// </summary>
    private static System.IO.FileInfo FindDefaultTaskTemplateFile(string taskTypeTag)
    {
        System.IO.FileInfo result = null;
        foreach (Cyvovo.Core.Templates.TemplateManager.TemplateItemInfoBase itemInfo in BeldalioConfiguration.GetTaskTemplateInfos(taskTypeTag))
        {
            if (itemInfo.File.Name.ToUpper().Contains("DEFAULT"))
                result = itemInfo.File;
        }
        return result;
    }
  }
}
