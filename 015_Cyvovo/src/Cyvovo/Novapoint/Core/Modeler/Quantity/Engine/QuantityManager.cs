/*
 * Builds quantity result models and exports them as report files. GenerateModel and BuildModel run
 * a CalculationManager that builds a QuantityResultModel and collects warning messages, and the
 * warnings are kept on this instance. GenerateModel also stores its model, which both Export
 * overloads hand to a PresenterManager chosen by the report type's name. Export checks that the
 * returned file exists and can open it. GenerateModel must therefore run before Export.
 * QueryTaskProperties separately fills each report's task properties and chainage range.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
   public class QuantityManager : IDisposable
   {
      /// <summary>
      /// Set only by GenerateModel and read by both Export overloads; BuildModel returns its model
      /// without storing it here.
      /// </summary>
      private Model.QuantityResultModel _model;
      /// <summary>
      /// Replaced by both GenerateModel and BuildModel; only the four-argument Export forwards it
      /// to the presenter.
      /// </summary>
      private List<MessageHandler> _messageHandlers;

      public QuantityManager()
      {
         _model = null;
      }

      #region IDisposable Members

      protected virtual void Dispose(bool disposing)
      {
         if (disposing)
         {
            // Release the managed resources you added in  
            // this derived class here.  
            Discard();
         }
      }

      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }

      /// <summary>
      /// The empty using block disposes the model when it implements IDisposable; a null resource
      /// is simply skipped.
      /// </summary>
      public void Discard()
      {
         if (_model != null)
            using (_model as IDisposable) { }
      }

      public void QueryTaskProperties(QuantityParamSet paramSet)
      {
         List<BuildQuanitySegmentData> segmentationList;
         Engine.QuantityReportInfo cur = null;
         CultureSetting cultureSetting = null;
         QuadriModel model = null;
         segmentationList = null;
         // English culture is active for the whole loop, so the N3 chainage strings and property
         // lookups use it; RestoreCulture afterwards puts the previous culture back.
         cultureSetting = new CultureSetting();
         cultureSetting.SetEnglishCulture();
         foreach (Engine.QuantityReportInfo item in paramSet.ReportInfomations)
         {
            // Reports without features or without a model are skipped and keep their existing
            // TaskProperties.
            if (item.InterestingFeatures == null)
               continue;

            model = item.InterestingFeatures.Model;
            if (model == null)
               continue;

            item.TaskProperties = Engine.TaskService.GetProperties(item.TaskGUID, model);
            segmentationList = item.SegmentationList;
            if (segmentationList != null)
            {
               if (segmentationList.Count > 0)
               {
                  // The range runs from the first segment's start to the last segment's end; for
                  // example, segments from 0 to 1250.5 give "0.000" and "1,250.500" through N3.
                  int lastIndex = segmentationList.Count - 1;
                  // Only the first segment's StationFormat decides whether both ends use the
                  // formatted text or the numbers.
                  if (segmentationList[0].StationFormat.Length > 0)
                  {
                     item.TaskProperties["StartChainage"] = segmentationList[0].FromFormat;
                     item.TaskProperties["EndChainage"] = segmentationList[lastIndex].ToFormat;
                  }
                  else
                  {
                     item.TaskProperties["StartChainage"] = segmentationList[0].From.ToString("N3");
                     item.TaskProperties["EndChainage"] = segmentationList[lastIndex].To.ToString("N3");
                  }
               }
            }
         }
         cultureSetting.RestoreCulture();
         using (cultureSetting as IDisposable) { }
      }

      public void GenerateModel(QuantityParamSet paramSet)
      {
         CalculationManager calculationManager = null;
         calculationManager = new CalculationManager();
         try
         {
            // The calculation manager is disposed in the finally block even if building or
            // reporting throws.
            _model = calculationManager.BuildQuantityResultModel(paramSet);
            calculationManager.ShowInvalidFeatures();
            calculationManager.ShowQFunctionCounter();

            _messageHandlers = calculationManager.GetWarningMessages();
         }
         finally
         {
            using (calculationManager as IDisposable) { }
         }
      }

      public string Export(QuantityReportType type, string templateFileName, string taskName, bool isPresentReport)
      {
         string fileName = null;
         PresenterManager manager = null;
         fileName = null;
         try
         {
            manager = new PresenterManager();
            manager.SetWarningMessages(_messageHandlers);
            fileName = manager.Run(type.ToString(), _model, templateFileName, taskName);
            // A missing file is logged, but its name is still returned, so callers get the path
            // either way.
            if (!File.Exists(fileName))
            {
               QuantityUserLogger.Logger.Error("Can't find " + fileName);
               return fileName;
            }
            if (isPresentReport)
               OpenFile(fileName);

            return fileName;
         }
         finally
         {
            using (manager as IDisposable) { }
         }
      }

      public string Export(QuantityReportType type, string templateFileName, bool isPresentReport)
      {
         string fileName = null;
         PresenterManager manager = null;
         fileName = null;
         try
         {
            manager = new PresenterManager();
            // This overload does not call SetWarningMessages, so the presenter receives the
            // PresenterManager's unset warning list.
            fileName = manager.Run(type.ToString(), _model, templateFileName);
            if (!File.Exists(fileName))
            {
               QuantityUserLogger.Logger.Error("Can't find " + fileName);
               return fileName;
            }
            if (isPresentReport)
               OpenFile(fileName);

            return fileName;
         }
         finally
         {
            using (manager as IDisposable) { }
         }
      }

      /// <summary>
      /// The model is returned instead of stored in _model, and ShowQFunctionCounter is not called,
      /// but the warnings still replace _messageHandlers.
      /// </summary>
      public Model.QuantityResultModel BuildModel(QuantityParamSet paramSet, List<string> qfunctions)
      {
         CalculationManager calculationManager = null;
         Model.QuantityResultModel ret = null;
         calculationManager = new CalculationManager();
         try
         {
            ret = calculationManager.BuildQuantityResultModel(paramSet, qfunctions);
            calculationManager.ShowInvalidFeatures();
            _messageHandlers = calculationManager.GetWarningMessages();
            return ret;
         }
         finally
         {
            using (calculationManager as IDisposable) { }
         }
      }

      private void OpenFile(string fileName)
      {
         string arguments = null;
         System.Exception exception = null;
         arguments = null;
         try
         {
            // Starting a file path opens it with its associated program; if that throws, the error
            // is logged and Explorer is started with /select so the file is shown highlighted in
            // its folder.
            Process.Start(fileName);
         }
         catch (System.Exception ex)
         {
            exception = ex;
            QuantityUserLogger.Logger.Error(exception.Message + " : " + fileName);
            arguments = string.Format("/select, \"{0}\"", fileName);
            Process.Start("explorer.exe", arguments);
         }
      }
      #endregion
   }
}
