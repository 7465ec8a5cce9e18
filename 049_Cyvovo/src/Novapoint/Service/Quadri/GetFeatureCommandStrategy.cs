/*
 * Part of a feature command strategy with two helpers that fill a GetFeatureCommandResult.
 * GetAllFeatureWithRenderingInfor asks FeatureExtractor for all features of a task, passing the
 * string SELECTION, and copies attributes, render infos, geometry and object id into the result.
 * GetFeatureIds resolves the active model, looks up a presentation task by GUID, runs the task's
 * source selection in memory and passes the objects to BuildResultIds. On request it also runs the
 * model query of a linked Ortophoto task found through the serializer's EDSTask.
 */
using System;
using Cyvovo.Novapoint.Service.Server;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using static Cyvovo.Novapoint.Novapoint;
using Novapoint.Core.QuadriModel;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core;
using System.IO;
using System.Collections;
using Cyvovo.Core.Model;
using Cyvovo.Core.Sql;
using System.Collections.Generic;
using GetFeatureCommandResult = Cyvovo.Novapoint.Service.Commands.GetFeatureCommandResult;
using log4net;
using Cyvovo.Beldalio.Service.Quadri;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public partial class GetFeatureCommandStrategy : ServerCommandInvokerStrategy
    {
        protected ILog m_log;

        public GetFeatureCommandStrategy()
            : base()
        {
            m_log = LogManager.GetLogger(typeof(GetFeatureCommandStrategy));
        }

        /// <summary>
        /// The extractor's return value is stored as the error code unchanged. The result list is
        /// always cleared; only a non-null extractor list sets the list's capacity, is copied entry
        /// by entry, and leads to FileResult being set.
        /// </summary>
        protected void GetAllFeatureWithRenderingInfor(GetFeatureCommand command, GetFeatureCommandResult result)
        {
            GetFeatureCommandResult.FeatureInfo featureInfo;
            List<FeatureExtractor.FeatureInfo> featureInfoList = null;
            Guid taskGUID = command.TaskGUID;
            result.ErrorCode = FeatureExtractor.GetAllFeatureWithRenderInfo(taskGUID, "SELECTION", command.ExtractGeometry, command.IgnoreGeometryWithouZValue, command.ConvertSurfaceToTin, ref featureInfoList);
            result.FeatureInfoList.Clear();
            if (featureInfoList != null)
            {
                result.FeatureInfoList.Capacity = featureInfoList.Count;
                foreach (FeatureExtractor.FeatureInfo feature in featureInfoList)
                {
                    featureInfo = new GetFeatureCommandResult.FeatureInfo();
                    featureInfo.Attributes = feature.Attributes;
                    featureInfo.RenderInfos = feature.RenderAttributes;
                    featureInfo.Geom = feature.Geom;
                    featureInfo.ObjectId = feature.ObjectID;
                    result.FeatureInfoList.Add(featureInfo);
                }
                // Path.GetTempFileName creates an empty temporary file on disk and returns its
                // path.
                result.FileResult = Path.GetTempFileName();
            }
        }

        /// <summary>
        /// Error codes: -2 when there is no Novapoint instance, -3 when there is no binder, -4 when
        /// there is no active model. Past these checks the code is left as it was, even when the
        /// GUID is empty or the task is unknown, never executed, or carries an unsupported tag.
        /// FeatureIds is cleared first when it is not null.
        /// </summary>
        protected void GetFeatureIds(GetFeatureCommand command, GetFeatureCommandResult result, bool includeEDSTask)
        {
            Cyvovo.Novapoint.Novapoint novapoint = Cyvovo.Novapoint.Novapoint.Instance;
            if (null == novapoint)
            {
                result.ErrorCode = -2;
                return;
            }
            Binder binder = Cyvovo.Novapoint.Novapoint.CurrentBinder;
            if (null == binder)
            {
                result.ErrorCode = -3;
                return;
            }
            QuadriModel model = binder.ActiveModel;
            if (null == model)
            {
                result.ErrorCode = -4;
                return;
            }
            List<KeyValuePair<string, List<int>>> featureIds = result.FeatureIds;
            if (featureIds != null)
            {
                featureIds.Clear();
            }

            if (command.TaskGUID != System.Guid.Empty)
            {
                QuadriTaskDefinition td = HelperMethods.GetTaskDefinitionById(command.TaskGUID, model);
                if (null != td && null != td.LastExecution)
                {
                    PresentationTaskSerializerBase tsb = null;
                    // The serializer is chosen from the task type tag; any other tag leaves tsb
                    // null, and nothing is added to the result.
                    if (td.TaskTypeTag == "PLAN_PRESENTATION")
                    {
                        tsb = new PlanPresentationTaskSerializer();
                    }
                    else if (td.TaskTypeTag == "3D_PRESENTATION")
                    {
                        tsb = new VRPresentationTaskSerializer();
                    }
                    else if (td.TaskTypeTag == "LONG_SECTION_PRESENTATION")
                    {
                        tsb = new LongSectionTaskSerializer();
                    }
                    else if (td.TaskTypeTag == "CROSS_SECTION_PRESENTATION")
                    {
                        tsb = new CrossSectionTaskSerializer();
                    }

                    if (null != tsb)
                    {
                        // Initialized from the task's last execution before SourceSelection and
                        // EDSTask are read from it.
                        tsb.Initialize(td.LastExecution);
                        // The same table is passed to both BuildResultIds calls, so whatever it
                        // holds carries over from the presentation selection to the Ortophoto
                        // selection.
                        Hashtable tableIdxPos = new Hashtable();
                        IObjectSet objset = model.RunQueryInMemory(tsb.SourceSelection) as IObjectSet;
                        BuildResultIds(tableIdxPos, objset, result);
                        // dispose objset - huge possible memory leak
                        IDisposable id = objset as IDisposable;
                        if (id != null)
                        {
                            id.Dispose();
                        }

                        // can have an extra select added basically an include
                        if (includeEDSTask)
                        {
                            // EDSTask is looked up in the model's task index, and only a linked
                            // task that has been executed and is tagged Ortophoto adds further
                            // ids.
                            QuadriTaskDefinition qtd = (model.TaskRoot as ITaskType).TaskIndex.FindTaskDefinition(tsb.EDSTask);
                            if (null != qtd && null != qtd.LastExecution)
                            {
                                string tag = qtd.TaskTypeTag;
                                if (tag == "Ortophoto")
                                {
                                    TaskSerializerBase tsbQd = new GenericTaskSerializer(tag);
                                    tsbQd.Initialize(qtd.LastExecution);
                                    // Only the first property named ORTOPHOTOMODELQUERY is used;
                                    // the break ends the scan once its objects have been added.
                                    foreach (TaskPropertyDefinition tpd in tsbQd.Definition.Properties)
                                    {
                                        if ("ORTOPHOTOMODELQUERY" == tpd.Name)
                                        {
                                            QuadriSelection sel = tsbQd.GetSelection(tpd) as QuadriSelection;
                                            IObjectSet objsetQd = model.RunQueryInMemory(sel) as IObjectSet;
                                            BuildResultIds(tableIdxPos, objsetQd, result);

                                            // dispose objset - huge possible memory leak
                                            IDisposable idQd = objsetQd as IDisposable;
                                            if (idQd != null)
                                            {
                                                idQd.Dispose();
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
