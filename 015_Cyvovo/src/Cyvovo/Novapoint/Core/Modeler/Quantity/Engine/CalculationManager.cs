/*
 * Builds a quantity result model from a parameter set. It picks a template loader plugin, collects
 * every non-empty quantity definition found in the template's cells, and passes those, with the
 * report information, to BuildModel. The instance keeps validation failures, per-name function
 * counters and warning message handlers across calls, and the reporting methods read them. Dispose
 * releases the failure list if it is disposable and clears PluginUtil.
 */
using System.IO;
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.Modeler.Quantity.Model;
using Cyvovo.Beldalio.Core.Modeler.Quantity.Engine;
namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine{public partial class CalculationManager:IDisposable{List<ValidationResult>m_invalidResults;Dictionary<string,int>m_qfuncCounter;List<MessageHandler>m_messageHandlers;public CalculationManager(){m_invalidResults=new List<ValidationResult>();m_qfuncCounter=new Dictionary<string,int>();m_messageHandlers=new List<MessageHandler>();}
#region Public
/// <summary>
/// The template type defaults to "Manual". Only a path whose upper-cased extension is .XLSX or
/// .XLTX selects "Excel": for example, "plan.xltx" gives ".XLTX", which gives Excel. Only an Excel
/// loader is asked to load the file. An empty model comes back when paramset is null, no plugin
/// matches the type, the Excel load fails, or no definitions are found. SetCellFunctions must run
/// before QueryFunctionsInTemplate, because that call disposes the loader.
/// </summary>
public QuantityResultModel BuildQuantityResultModel(QuantityParamSet paramset,List<string> qfunctions){QuantityResultModel result;IQuantityTemplateLoader templateLoader=null;string templateType=null;List<Tuple<QuantityDefinitionInterpreter,QuantityTemplateInfo>> templateList=null;string ext=null;templateLoader=null;templateList=null;if(paramset==null){result=new QuantityResultModel();}else{templateType="Manual";if(paramset.QuantityTemplatePath!=null){ext=Path.GetExtension(paramset.QuantityTemplatePath).ToUpper();if(ext==".XLSX"||ext==".XLTX"){templateType="Excel";}}templateLoader=PluginUtil.Instance().GetTemplatePlugin(templateType)as IQuantityTemplateLoader;if(templateLoader==null){result=new QuantityResultModel();}else {if(templateType=="Excel"&&!templateLoader.LoadTemplate(paramset.QuantityTemplatePath)){result=new QuantityResultModel();}else{templateLoader.SetCellFunctions(qfunctions);templateList=QueryFunctionsInTemplate(templateLoader);if(templateList.Count==0){result=new QuantityResultModel();}else{result=BuildModel(paramset.ReportInfomations,templateList);}}}}return result;}
/// <summary>
/// Passes a null function list, which goes straight through to the loader's SetCellFunctions.
/// </summary>
public QuantityResultModel BuildQuantityResultModel(QuantityParamSet paramset){var result=BuildQuantityResultModel(paramset,(List<string>)null);return result;}
#endregion Public
#region Report

#region Class Private Destructor
/// <summary>
/// PluginUtil.Clear is a static call, so its effect reaches beyond this instance.
/// </summary>
void ReleaseResources(){if(m_invalidResults is IDisposable){((IDisposable)m_invalidResults).Dispose();}PluginUtil.Clear();}
#endregion Class Private Destructor

/// <summary>
/// Writes one error line per stored failure, such as "Error 7 : text : skipped in quantity report,
/// Name( 12 ),Type". Each result's Feature must be non-null. The local count holds the error code
/// first and is then reused for the feature id.
/// </summary>
public void ShowInvalidFeatures(){string message;QuadriFeatureItem feat=null;ValidationResult vres=null;message=null;foreach(ValidationResult item in m_invalidResults){vres=item;feat=vres.Feature;message="Error ";int count;count=vres.ErrorCode;message+=count.ToString();message+=" : "+vres.DetailedText;message+=" : skipped in quantity report";message+=", "+feat.Name;count=feat.FeatureId;message+="( "+count.ToString();message+=" ),"+feat.FeatureTypeName;QuantityUserLogger.ProcessInfo.Error(message);}}
public void ShowQFunctionCounter(){foreach(var item in m_qfuncCounter){QuantityUserLogger.Logger.DebugFormat("QFunc {0} : {1}",item.Key,item.Value);}}
/// <summary>
/// Returns the manager's own list, so a caller that changes it changes the stored handlers.
/// </summary>
public List<MessageHandler>GetWarningMessages(){List<MessageHandler>messages=m_messageHandlers;return messages;}
#endregion Report

#region Class Protected Method

/// <summary>
/// Walks each cell of each sheet through the loader's First/Next cursors. GetCellInfo overwrites
/// one shared templateInfo on every cell, so each kept definition is paired with a copy of it.
/// Interpreters with empty definitions are disposed and dropped. The loader is disposed at the end
/// and must not be used afterwards.
/// </summary>
protected List<Tuple<QuantityDefinitionInterpreter,QuantityTemplateInfo>>QueryFunctionsInTemplate(IQuantityTemplateLoader templateLoader){QuantityDefinitionInterpreter qtInterpreter=null;QuantityTemplateInfo templateInfo=null;List<Tuple<QuantityDefinitionInterpreter,QuantityTemplateInfo>>result=null;QuantityDefinitionInterpreter it=null;templateInfo=null;qtInterpreter=null;result=new List<Tuple<QuantityDefinitionInterpreter,QuantityTemplateInfo>>();Tuple<QuantityDefinitionInterpreter,QuantityTemplateInfo>ct=null;templateInfo=new QuantityTemplateInfo();for(bool isOk=templateLoader.FirstSheet();isOk;isOk=templateLoader.NextSheet()){for(bool found=templateLoader.FirstCell();found;found=templateLoader.NextCell()){qtInterpreter=new QuantityDefinitionInterpreter();templateLoader.GetCellInfo(templateInfo);qtInterpreter.Interpret(templateInfo.CellValue);if(qtInterpreter.IsEmptyDefinition()){it=qtInterpreter;if(it is IDisposable){((IDisposable)it).Dispose();}continue;}ct=new Tuple<QuantityDefinitionInterpreter,QuantityTemplateInfo>(qtInterpreter,new QuantityTemplateInfo(templateInfo));result.Add(ct);}}if(templateLoader is IDisposable){((IDisposable)templateLoader).Dispose();}return result;}
/// <summary>
/// Results are inspected only when ValidateFeature returns 1. Every nonzero error code is recorded
/// as invalid, but the feature is still kept as valid unless one of its codes is 400028. A feature
/// whose validation returns any other value is kept without inspection.
/// </summary>
protected void ValidateFeatures(List<QuadriFeatureItem>interestingFeatures,List<QuadriFeatureItem>validFeatures,List<ValidationResult>invalidResults){List<ValidationResult>qvResults=null;QuadriFeatureItem feat=null;ValidationResult item=null;int count=interestingFeatures.Count;bool skipVOI;qvResults=null;feat=null;item=null;for(int i=0;i<count;i++){skipVOI=false;feat=interestingFeatures[i];qvResults=new List<ValidationResult>();if(feat.ValidateFeature(qvResults,false,false)==1){for(int j=0;j<qvResults.Count;j++){item=qvResults[j];if(item.ErrorCode==400028){skipVOI=true;}if(item.ErrorCode!=0){invalidResults.Add(item);}}if(qvResults is IDisposable){((IDisposable)qvResults).Dispose();}}if(!skipVOI){validFeatures.Add(feat);}}}
/// <summary>
/// Same rules as the list overload, reading items through GetItem by index.
/// </summary>
protected void ValidateFeatures(QuadriFeatureSet interestingFeatures,List<QuadriFeatureItem>validFeatures,List<ValidationResult>invalidResults){List<ValidationResult>qvResults=null;QuadriFeatureItem feat=null;ValidationResult item=null;int count=interestingFeatures.Count;bool skipVOI;qvResults=null;feat=null;item=null;for(int i=0;i<count;i++){skipVOI=false;feat=interestingFeatures.GetItem(i);qvResults=new List<ValidationResult>();if(feat.ValidateFeature(qvResults,false,false)==1){for(int j=0;j<qvResults.Count;j++){item=qvResults[j];if(item.ErrorCode==400028){skipVOI=true;}if(item.ErrorCode!=0){invalidResults.Add(item);}}if(qvResults is IDisposable){((IDisposable)qvResults).Dispose();}}if(!skipVOI){validFeatures.Add(feat);}}}

/// <summary>
/// A positive SegmentationStep builds segments at a fixed step. Zero or a negative step uses the
/// explicit segmentation list, task GUID and start station instead. The DXF dump setting must be
/// applied before Build. Each call appends the builder's warning handler, so repeated calls
/// accumulate handlers.
/// </summary>
protected List<BoundaryDataPerSegment>BuildSegments(QuantityReportInfo report){var sBuilder=new SegmentsBuilder();List<BoundaryDataPerSegment>segmentDataList=null;sBuilder.DumpDXFBoundaryFile(report.DumpBoundaryDXFFile);segmentDataList=null;if(report.SegmentationStep>0){segmentDataList=sBuilder.Build(report.AlignmentFeature,report.InterestingFeatures,report.SegmentationStep);}else{segmentDataList=sBuilder.Build(report.TaskGUID,report.AlignmentFeature,report.InterestingFeatures,report.SegmentationList,report.StartStationOfAlign);}m_messageHandlers.Add(sBuilder.GetWarningMessage());List<BoundaryDataPerSegment>result=segmentDataList;return result;}
/// <summary>
/// Only the first SummaryQuantityMessageHandler in the list gets the project. If there is none,
/// nothing happens.
/// </summary>
protected void UpdateWarningMessage(QuadriModel model){SummaryQuantityMessageHandler handler=null;MessageHandler item=null;handler=null;foreach(MessageHandler msgh in m_messageHandlers){item=msgh;handler=item as SummaryQuantityMessageHandler;if(handler!=null){break;}}if(handler==null){return;}handler.UpdateFeatureName(model.Project);}
#endregion Class Protected Method

#region Dispose
/// <summary>
/// With disposing false, nothing is released.
/// </summary>
protected virtual void Dispose(bool disposing){if(disposing){ReleaseResources();}}
/// <summary>
/// Releases resources and then tells the runtime that no finalization is needed for this object.
/// </summary>
public void Dispose(){Dispose(true);GC.SuppressFinalize(this);}
#endregion Dispose
}}
