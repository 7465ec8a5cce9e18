using System;
using Cyvovo.Beldalio.Tools;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.IO;
using Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Novapoint.Core;
using CoordinateOperationsManager = Cyvovo.Core.CoordinateOperations.CoordinateOperationsManager;
using SelectTglCrsForm = Cyvovo.Novapoint.Forms.SelectTglCrsForm.SelectTglCrsForm;

namespace Cyvovo.Novapoint.Tools
{
    using Novapoint = Cyvovo.Novapoint;

    public class CrsImportSetting
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly ICrsImportOptions m_Options;

        private bool m_ViewDataOnly;
        private bool m_TransformData;

        private bool m_ChangeCrsButtonOnly;

        public CrsImportSetting(ICrsImportOptions options)
        {
            m_Options = options;
        }

        public ICrsImportOptions GetCrsOptions()
        {
            return m_Options;
        }

        /// <summary>
        /// Checks whether pre-reading of CRS is impossible or if no crs was given in file.
        /// </summary>
        /// <param name="sourceCrs">Source Crs, made of [0, 0], if no crs was given by the user or in file.</param>
        /// <param name="adapter">Import adapter.</param>
        /// <param name="files">Input files.</param>
        /// <param name="setVerticalDefault">Replace -1 by (default) for the vertical Crs</param>
        /// <returns></returns>
        public ImExProcessStatus GetCrsFromUserOrFile(ref ICrsData sourceCrs, ImExFormatAdapterBase adapter, Collection<string> files, bool setVerticalDefault = false)
        {
            string wkt = "";
            // The transformation flag is reset on each call so a previous import's choice does not
            // carry over. Null options are allowed on this path only.
            if (m_Options != null)
                m_Options.IsTransformationNeeded = false;

            // Special case for DBS. Show a change CRS dialog
            if (adapter.SupportedFormatName == "DBS")
                m_ChangeCrsButtonOnly = true;

            var importToSubmodel = adapter.ImportToSubModel();
            if (!importToSubmodel)
            {
                if (adapter.CanPreReadCrs())
                {
                    try
                    {
                        Dictionary<string, ICrsData> filesCrs = GetCrsFromFiles(files, adapter, setVerticalDefault);

                        if (HasCrsInFiles(filesCrs))
                        {
                            // Files that report a CRS go straight to validation. The WKT is still
                            // "" here, because the adapter's WKT is read only when no file gave a
                            // CRS.
                            var processStatus = CheckCrsFromFile(filesCrs, adapter, ref sourceCrs, wkt, adapter.ImportToSubModel());
                            return processStatus;
                        }

                        if (adapter.OnHasWKT() != null)
                            wkt = adapter.OnHasWKT();
                    }
                    catch (System.IO.IOException err)
                    {
                        ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                            .Error(Properties.Resources.UnableToReadCrs);
                        // Read failures are reported to the user and the import fails.
                        // QuadriModelException is handled and execution falls through to the
                        // manual selection dialog.
                        m_Log.ErrorFormat("IOException when trying to get CRS from file " + err.Message);
                        return ImExProcessStatus.Failed;
                    }
                    catch (Novapoint.Core.QuadriModelException qme)
                    {
                        QuadriModelExceptionHandler.HandleQuadriModelException(qme);
                    }
                }
            }
            else
            {
                // For submodel imports the source is set to the target CRS, so the later dialog
                // starts with both equal.
                sourceCrs = GetImportTargetCrsData();
            }

            // If we are here, this means that one of the following situation occurred:

            /*
             * A) The file prereading is not possible. We are dealing with XML -> Force user to select a CRS.
             * B) No crs has been given in the file.
             * C) The import of old file version (i.e. column names import).
             * 
             * In all these previous cases, we need to give the possibility to the user to select a CRS.
             */

            return UserSelectionResult(ConvertModelTool.ProcessType.Import, "D", ref sourceCrs, GetImportTargetCrsData(), wkt, importToSubmodel);
        }

        private static bool IsCompleteCrs(ICrsData crs)
        {
            // When either id is set, both must be non-zero. Only when both ids are zero is the
            // parsed CRS info used, for example from WKT, and then it needs both a projection and
            // a vertical part.
            if (crs.ProjectedCrsId != 0 || crs.VerticalCrsId != 0)
                return (crs.ProjectedCrsId != 0 && crs.VerticalCrsId != 0);

            var info = crs.GetInfo();
            if (info?.Projection != null)
                return info?.Vertical != null;

            return false;
        }

        /// <summary>
        /// Check whether the choice of the user are relevant.
        /// </summary>
        /// <param name="filesCrs">Files CRS.</param>
        /// <param name="adapter">Import ExportAdapter.</param>
        /// <param name="sourceCrs">Source CRS.</param>
        /// <param name="wkt">Well-known text CRS.</param>
        /// <param name="importToSubModel"></param>
        /// <returns></returns>
        public ImExProcessStatus CheckCrsFromFile(Dictionary<string, ICrsData> filesCrs, ImExFormatAdapterBase adapter, ref ICrsData sourceCrs, string wkt, bool importToSubModel)
        {
            // m_Options must be non-null here, unlike in GetCrsFromUserOrFile.
            m_Options.IsTransformationNeeded = false;
            var flagForCheckingCRSValidationIsOk = true;
            var processStatus = ImExProcessStatus.OK;
            m_ViewDataOnly = false;
            m_TransformData = false;
            // model may be null when the active model is not a QuadriModel. It is only used for
            // the library fallback.
            QuadriModel model = ApplicationBase.DataManager.ActiveModel as QuadriModel;

            // If all files share the same CRS.
            if (IsSameCrsForAllFiles(filesCrs))
            {
                // If the CRS of the files is incomplete, the user must select a CRS.
                ICrsData sFileCrs = filesCrs.First().Value;
                if (!IsCompleteCrs(sFileCrs))
                {
                    processStatus = UserSelectionResult(ConvertModelTool.ProcessType.Import, "H", ref sFileCrs, GetImportTargetCrsData(), wkt, adapter.ImportToSubModel());
                    if (processStatus == ImExProcessStatus.Cancelled)
                        return ImExProcessStatus.Cancelled;
                    // ViewDataOnly or TransformData picked in the "H" dialog is taken as final.
                    // The chosen CRS becomes the source and the result is OK without comparing
                    // against the target again.
                    if (m_ViewDataOnly || m_TransformData)
                    {
                        sourceCrs = sFileCrs;
                        // A CRS picked without a library gets the active project's library, or
                        // "EPSG" when no QuadriModel is active. Later equality checks treat "TGL"
                        // differently, so the library must be set.
                        if (String.IsNullOrEmpty(sourceCrs.Library)) 
                            sourceCrs.Library = model != null ? ((QuadriProjectBase)model.Project).CRS.Library : "EPSG";
                        return ImExProcessStatus.OK;
                    }
                    // Once the user has gone through a selection dialog, the "A" confirmation
                    // further down is skipped and the earlier status is returned instead.
                    flagForCheckingCRSValidationIsOk = false;

                    // sFileCrs may have been replaced by the dialog. If it is still incomplete the
                    // user is asked again with "H"; otherwise the "F" dialog confirms the new
                    // choice.
                    if (!IsCompleteCrs(sFileCrs))
                    {
                        processStatus = UserSelectionResult(ConvertModelTool.ProcessType.Import, "H", ref sFileCrs, GetImportTargetCrsData(), wkt, importToSubModel);
                        if (processStatus == ImExProcessStatus.Cancelled)
                            return ImExProcessStatus.Cancelled;
                    }
                    else
                    {
                        processStatus = UserSelectionResult(ConvertModelTool.ProcessType.Import, "F", ref sFileCrs, GetImportTargetCrsData(), wkt, adapter.ImportToSubModel());
                        if (processStatus == ImExProcessStatus.Cancelled)
                            return ImExProcessStatus.Cancelled;
                    }
                }
                // Not trustable
                else if (!adapter.IsCRSTrustWorthy())
                {
                    processStatus = UserSelectionResult(ConvertModelTool.ProcessType.Import, "F", ref sFileCrs, GetImportTargetCrsData(), wkt, adapter.ImportToSubModel());
                    if (processStatus == ImExProcessStatus.Cancelled)
                        return ImExProcessStatus.Cancelled;
                }
                sourceCrs = sFileCrs;
                // Same source and target CRS means no transformation dialog is needed. The status
                // is OK even if the user only confirmed the file CRS.
                if (!GetImportTargetCrsData().RequiresTransformation(sourceCrs))
                    return ImExProcessStatus.OK;

                // Default
                if (IsTransformationAvailable(sourceCrs, GetImportTargetCrsData()))
                {
                    m_Options.IsTransformationAvailable = true;
                    ICrsData toCrs = GetImportTargetCrsData();
                    m_Options.ToCrs = toCrs;
                    if (flagForCheckingCRSValidationIsOk)
                        return UserSelectionResult(ConvertModelTool.ProcessType.Import, "A", ref sourceCrs, GetImportTargetCrsData(), wkt,adapter.ImportToSubModel());
                    return processStatus;
                }

                return UserSelectionResult(ConvertModelTool.ProcessType.Import, "B", ref sourceCrs, GetImportTargetCrsData(), wkt, adapter.ImportToSubModel());

            }

            // If the files have different CRS.
            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                .Warn(Properties.Resources.CrsValidationWarningMessageText1 + Properties.Resources.CrsValidationWarningMessageText2);

            // Files with different CRS cannot be imported together. Each file's CRS is logged for
            // the user and the import is cancelled. A zero id is shown as "<blank>".
            foreach (KeyValuePair<string, ICrsData> fileCrs in filesCrs)
            {
                string iVerticalCrs = "<blank>"; 
                string iProjectedCrs = "<blank>";
                if (fileCrs.Value.VerticalCrsId != 0)
                {
                    // The vertical id stored per file is converted to an EPSG id and then back to
                    // the format's own system code, so the log shows the code as written in the
                    // file.
                    int verticalEpsgId = adapter.GetVerticalEpsgId(fileCrs.Value.VerticalCrsId);
                    iVerticalCrs = adapter.GetVerticalSysCodeIdAsString(verticalEpsgId);
                }

                if (fileCrs.Value.ProjectedCrsId != 0)
                {
                    iProjectedCrs = fileCrs.Value.ProjectedCrsId.ToString();
                }

                ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                    .InfoFormat(Properties.Resources.FileHasCrs, System.IO.Path.GetFileName(fileCrs.Key), iProjectedCrs, iVerticalCrs);
            }

            processStatus = ImExProcessStatus.Cancelled;
            return processStatus;
        }

        public ImExProcessStatus CheckCrsWhenFilesModelCreated(ref CrsData sourceCrs, ImExFormatAdapterBase adapter, Collection<string> files, string wkt)
        {
            if (adapter.CanPreReadCrs())
            {
                Dictionary<string, ICrsData> filesCrs = GetCrsFromFiles(files, adapter, false);
                if (HasCrsInFiles(filesCrs))
                {
                    // Files must share one CRS equal to the files model's CRS. Any mismatch
                    // cancels the import and logs a warning.
                    if (IsCrsAcceptableForFilesModel(filesCrs, adapter))
                        return ImExProcessStatus.OK;

                    ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                        .Warn(Properties.Resources.CrsValidationWarningMessageText1 + Properties.Resources.CrsValidationDifferFromFilesModel);
                    return ImExProcessStatus.Cancelled;
                }
            }

            /* no crs given in the file */
            ICrsData emptyTargetCrs = new CrsData();

            return UserSelectionResult(ConvertModelTool.ProcessType.Import, "E", ref emptyTargetCrs, GetFilesModelCrsData(), wkt, adapter.ImportToSubModel());
        }

        private DialogResult HandleNewCrsValidationFormResult(NewCrsValidationForm dlg, ICrsData targetCrs, ref ICrsData sourceCrs, string wkt, bool importToSubModel)
        {
            DialogResult dlgResult = DialogResult.OK;
            
            // Cancel from the dialog itself returns before any option is applied, so m_Options is
            // left unchanged.
            if (dlg.ShowDialog(ApplicationBase.Instance.MainForm) == DialogResult.Cancel)
                return DialogResult.Cancel;
            NewCrsValidationForm.Option optionSelected = dlg.OptionSelected;
            // Choosing TransformNow ends the validation as a cancellation, so UserSelectionResult
            // reports Cancelled and the import stops here.
            if (optionSelected == NewCrsValidationForm.Option.TransformNow)
                return DialogResult.Cancel;
            switch (optionSelected)
            {
                // View-only marks the data as needing a transformation that will not be applied,
                // and logs a warning.
                case NewCrsValidationForm.Option.ViewDataOnly:
                    m_Options.IsTransformationNeeded = true;
                    m_Options.IsTransformationAvailable = false;
                    ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                        .Warn(Properties.Resources.TransformationNotSupported);

                    break;
                case NewCrsValidationForm.Option.TransformData:
                    m_Options.IsTransformationNeeded = true;
                    m_Options.IsTransformationAvailable = true;
                    break;
                case NewCrsValidationForm.Option.SetSourceToTarget:
                    // SetEqual changes the object that sourceCrs points to, not the reference.
                    // Anything else holding that object also sees the target CRS.
                    sourceCrs.SetEqual(targetCrs);
                    break;
                case NewCrsValidationForm.Option.SetSourceToOther:
                {
                    // A null selection from the CRS form means the user cancelled it, which
                    // cancels the import.
                    ICrsData selectedCrs = SelectCrs(sourceCrs, targetCrs);
                
                    if (selectedCrs == null)
                        return DialogResult.Cancel;
                    sourceCrs = selectedCrs;

                    // An undefined target on a model with no features takes the chosen CRS as the
                    // project CRS, so no transformation is needed. A non-empty model keeps its CRS
                    // even when it is undefined.
                    if (IsCrsUndefined(targetCrs) && IsTargetEmpty())
                    {
                        SetTargetCrsToSourceCrs(sourceCrs);
                    }
                    else if (IsCrsDifferent(sourceCrs, targetCrs))
                    {
                        m_Options.IsTransformationNeeded = true;
                        m_Options.HasUserDefinedCrs = true;
                            ImExProcessStatus processStatus;
                            // Check whether we can transform the new sourceCrs into targetCrs.
                        if (IsTransformationAvailable(sourceCrs, GetImportTargetCrsData()))
                        {
                            m_Options.IsTransformationAvailable = true;
                            ICrsData toCrs = GetImportTargetCrsData();
                            m_Options.ToCrs = toCrs;
                            processStatus = UserSelectionResult(ConvertModelTool.ProcessType.Import, "A", ref sourceCrs, GetImportTargetCrsData(), wkt, importToSubModel);
                                // The nested dialog's outcome replaces this dialog's result, so
                                // cancelling the second round cancels the whole import.
                                dlgResult = ImExToDialogResult(processStatus);
                        }
                        else
                        {
                                if (!m_ChangeCrsButtonOnly)
                                {
                                    processStatus = UserSelectionResult(ConvertModelTool.ProcessType.Import, "B", ref sourceCrs, GetImportTargetCrsData(), wkt, importToSubModel);
                                    dlgResult = ImExToDialogResult(processStatus);
                                }
                                else
                                {
                                    processStatus =
                                        UserSelectionResult(ConvertModelTool.ProcessType.Import, "I", ref sourceCrs,
                                            GetImportTargetCrsData(), wkt, importToSubModel);
                                    dlgResult = ImExToDialogResult(processStatus);
                                }
                        }
                    }
                    break;
                }
                case NewCrsValidationForm.Option.SetFilesToOther:
                {
                    ICrsData selectedCrs = SelectCrs(sourceCrs, targetCrs);
                    if (selectedCrs == null)
                        return DialogResult.Cancel;

                    sourceCrs = selectedCrs;
                    // The picked CRS replaces the source without any comparison with the target.
                    // It is only flagged as user-defined.
                    m_Options.HasUserDefinedCrs = true;
                    break;
                }
                case NewCrsValidationForm.Option.CancelImport:
                    dlgResult = DialogResult.Cancel;
                    break;
            }

            return dlgResult;
        }

        private DialogResult ImExToDialogResult(ImExProcessStatus processStatus)
        {
            if (processStatus == ImExProcessStatus.OK)
                return DialogResult.OK;
            else
                return DialogResult.Cancel;
        }

        public static ICrsData ShowCrsSettingFormActiveModel()
        {
            return ShowCrsSettingFormActiveModel(null);
        }

        public static ICrsData ShowCrsSettingFormActiveModel(ICrsData sourceCrs)
        {
            var model = ApplicationBase.DataManager.ActiveModel as QuadriModel;
            CoordinateSystemID modelCrs = model?.Project.CRS;
            // Projects using the "TGL" library get their own selection form, and the given source
            // CRS is not passed to it.
            if (modelCrs != null && modelCrs.Library == "TGL")
            {
                SelectTglCrsForm crsSettingForm = new SelectTglCrsForm();
                DialogResult crsSettingResultTgl = crsSettingForm.ShowDialog(ApplicationBase.Instance.MainForm);
                if (crsSettingResultTgl == DialogResult.OK)
                {
                    return crsSettingForm.SelectedCrs;
                }

                return null;
            }

            CrsSettingForm dlg = new CrsSettingForm(model, sourceCrs);
            DialogResult result = dlg.ShowDialog(ApplicationBase.Instance.MainForm);

            if (result == DialogResult.OK)
                return dlg.CrsData;
            return null;
        }

        public static ICrsData ShowCrsSettingFormForExport(ICrsData targetCrs)
        {
            CrsSettingForm dlg = new CrsSettingForm(ApplicationBase.DataManager.ActiveModel as QuadriModel, targetCrs, true);

            DialogResult result = dlg.ShowDialog(ApplicationBase.Instance.MainForm);

            if (result != DialogResult.OK)
                return null;

            return dlg.CrsData;
        }

        private ImExProcessStatus UserSelectionResult(ConvertModelTool.ProcessType mode, string dialogType, ref ICrsData sourceCrs, ICrsData targetCrs, string wkt, bool importToSubmodel)
        {
            var dlg = new NewCrsValidationForm(mode, dialogType, sourceCrs, targetCrs, wkt);
            // Imports into a submodel never show the dialog. The result is always OK, and the
            // view/transform flags follow the dialog's default OptionSelected.
            if (importToSubmodel)
                return ResultCRSValidationIsOk(dlg);
            DialogResult dlgResult = HandleNewCrsValidationFormResult(dlg, targetCrs, ref sourceCrs, wkt, importToSubmodel);
            if (dlgResult == DialogResult.OK)
                return ResultCRSValidationIsOk(dlg);

            return ImExProcessStatus.Cancelled;
        }

        private ImExProcessStatus ResultCRSValidationIsOk(NewCrsValidationForm dlg)
        {
            // These flags are only ever set to true here. CheckCrsFromFile clears them first, and
            // GetCrsFromUserOrFile does not clear them.
            if (dlg.OptionSelected == NewCrsValidationForm.Option.ViewDataOnly)
                m_ViewDataOnly = true;
            else if (dlg.OptionSelected == NewCrsValidationForm.Option.TransformData)
                m_TransformData = true;
            return ImExProcessStatus.OK;
        }

        private ICrsData SelectCrs(ICrsData sourceCrs, ICrsData targetCrs)
        {
            // A "TGL" target always uses the TGL form. Any other target opens the regular form
            // seeded with the source CRS.
            if (targetCrs.Library == "TGL")
            {
                SelectTglCrsForm crsSettingForm = new SelectTglCrsForm();
                DialogResult crsSettingResultTgl = crsSettingForm.ShowDialog(ApplicationBase.Instance.MainForm);
                // User select cancel
                if (crsSettingResultTgl != DialogResult.OK)
                    return null;
                return crsSettingForm.SelectedCrs;
            }

            return ShowCrsSettingFormActiveModel(sourceCrs);
        }

        public static Dictionary<string, ICrsData> GetCrsFromFiles(IEnumerable<string> files, ImExFormatAdapterBase adapter, bool setVerticalDefault = false)
        {
            Dictionary<string, ICrsData> filesCrs = new Dictionary<string, ICrsData>();
            ICrsData filesCrsData = null;
            using (ImExFormatReaderBase reader = adapter.CreateReader())
            {
                foreach (var filename in files)
                {

                    int hsEpsgCode = 0;
                    int vsEpsgCode = 0;

                    // Some adapter (i.e. for ".xml") only give the filename. 
                    // We need a second function since the formatReader will be created each time, which means that we loose the limits of each pre-opened file.
                    if (reader.PreReadCrs(ref hsEpsgCode, ref vsEpsgCode, filename))
                    {
                        // Both codes being zero means the file gave no CRS, so the file is left
                        // out of the dictionary. An empty result makes the caller ask the user.
                        if (hsEpsgCode != 0 || vsEpsgCode != 0)
                        {
                            var filesCrsEpsg = new CrsData
                                { ProjectedCrsId = hsEpsgCode, VerticalCrsId = vsEpsgCode };
                            
                            // A file name listed twice keeps the CRS of its first occurrence.
                            // Dictionary.Add would otherwise throw on the duplicate key.
                            if (!filesCrs.ContainsKey(filename))
                            {
                                // We need to convert the system code into Epsg codes as Novapoint does not handle system code yet.
                                CrsData filesCrsData2 = GetEpsgFileCrs(adapter, filesCrsEpsg);

                                // sets epsg default vertical crs instead of -1 in crs projected
                                if ((filesCrsEpsg.VerticalCrsId == -1) & setVerticalDefault)
                                    filesCrsData2.VerticalCrsId = (int)((QuadriProjectBase)Novapoint.Core.Binder.Current?.ActiveModel.Project)?.CRS.GetInfo().Vertical.EpsgId;

                                filesCrs.Add(filename, filesCrsData2);
                            }
                        }
                    }
                    // No CRS has been given
                    // We have no other choice but to assume that the two next blocks correspond to TGL and Verticals.
                    else if (reader.PreReadCrs(ref filesCrsData, filename))
                    {
                        if (!filesCrs.ContainsKey(filename))
                            filesCrs.Add(filename, filesCrsData);

                    }

                    // The last file that reports WKT sets the adapter's WKT, so with several such
                    // files only the last one's text is kept.
                    if (reader.HasWKT() != null)
                        adapter.SetWKT(reader.HasWKT());
                }
            }
            
            // Every file gets the library guessed from the first file's CRS. Because they share
            // the same CRS object type, files with different systems still get one library.
            if (filesCrs.Any())
            {
                // Once the user has chosen a proper CRS, try to assign the proper library to it. 
                // For the moment, we can only handle EPSG. To add new custom one, we would need to expose the internal lib path in novapoint. 
                var firstCrsData = filesCrs.First();
                string lib = GuessLibraryForFiles(firstCrsData.Value);
             
                foreach (KeyValuePair<string, ICrsData> file in filesCrs)
                {
                    file.Value.Library = lib;
                }
            }
            return filesCrs;
        }

        private bool IsCrsAcceptableForDirectImport(Dictionary<string, ICrsData> filesCrs, ImExFormatAdapterBase adapter)
        {
            // Single file, no multicrs.
            if (!IsSameCrsForAllFiles(filesCrs))
                return false;
            // if both Vertical and Horizontal id are assigned, then projectedfile epsg must == projectedfile epsg.
            if (HasLegalEpsgId(adapter, filesCrs.First().Value.ProjectedCrsId, filesCrs.First().Value.VerticalCrsId))
            {
                // With both ids mapping to EPSG, the mapped pair is compared with the target.
                // Otherwise the projected id is compared as stored, with only the vertical id
                // mapped.
                if (IsCrsEqual(adapter.GetProjectedEpsgId(filesCrs.First().Value.ProjectedCrsId), adapter.GetVerticalEpsgId(filesCrs.First().Value.VerticalCrsId), GetImportTargetCrsData()))
                    return true;

                if (IsCrsUndefined(GetImportTargetCrsData()) && IsTargetEmpty())    /* If the crs is undefined and model is empty */
                    return true;
            }
            else
            {
                // If the target crs is not defined and the model is empty
                if (IsCrsUndefined(GetImportTargetCrsData()) && IsTargetEmpty())
                    return true;
                // If only one id is given and it is equal to target crs
                if (IsCrsEqual(filesCrs.First().Value.ProjectedCrsId, adapter.GetVerticalEpsgId(filesCrs.First().Value.VerticalCrsId), GetImportTargetCrsData()))
                    return true;
            }
            return false;
        }

        private bool IsCrsAcceptableForFilesModel(Dictionary<string, ICrsData> filesCrs, ImExFormatAdapterBase adapter)
        {
            // Single file, no multicrs.
            if (!IsSameCrsForAllFiles(filesCrs))
                return false;

            if (HasLegalEpsgId(adapter, filesCrs.First().Value.ProjectedCrsId, filesCrs.First().Value.VerticalCrsId))
            {
                if (IsCrsEqual(adapter.GetProjectedEpsgId(filesCrs.First().Value.ProjectedCrsId), adapter.GetVerticalEpsgId(filesCrs.First().Value.VerticalCrsId), GetFilesModelCrsData()))
                    return true;
            }
            else if (IsCrsEqual(filesCrs.First().Value.ProjectedCrsId, adapter.GetVerticalEpsgId(filesCrs.First().Value.VerticalCrsId), GetFilesModelCrsData()))
                return true;

            return false;
        }

        private bool HasLegalEpsgId(ImExFormatAdapterBase adapter, int fileProjectedEpsgId, int fileVerticalEpsgID)
        {
            int projectedId = adapter.GetProjectedEpsgId(fileProjectedEpsgId);
            int verticalId = adapter.GetVerticalEpsgId(fileVerticalEpsgID);

            // Legal means both the projected and vertical codes map to a non-zero EPSG id. A file
            // with only one system fails this.
            return (projectedId != 0 && verticalId != 0);
        }

        private ICrsData GetImportTargetCrsData()
        {
            // A project without a CRS yields a fresh empty CrsData, so callers always get an
            // object and can test it with IsUndefined.
            if (((QuadriProjectBase)Novapoint.Novapoint.CurrentBinder.ActiveModel.Project).CRS == null)
                return new CrsData();
            return ((QuadriProjectBase)Novapoint.Novapoint.CurrentBinder.ActiveModel.Project).CRS;
        }

        private CrsData GetFilesModelCrsData()
        {
            // m_Options.Model rather than the active model is the reference for files-model
            // checks. A non-Quadri model gives an empty CRS.
            var model = m_Options.Model as QuadriModel;
            if (model == null)
                return new CrsData();
            // The project CRS is copied into a new CrsData, so dialogs changing the result do not
            // alter the files model's project.
            return new CrsData(((QuadriProjectBase)model.Project).CRS);
        }

        private bool IsCrsDifferent(ICrsData sourceCrs, ICrsData targetCrs)
        {
            return !sourceCrs.IsEqual(targetCrs);
        }

        private bool IsCrsEqual(int projectedCrsId, int verticalCrsId, ICrsData crsData)
        {
            var crs = new CrsData { ProjectedCrsId = projectedCrsId, VerticalCrsId = verticalCrsId, Library = "EPSG" };
            return IsCrsEqual(crs, crsData);
        }

        private bool IsCrsEqual(ICrsData source, ICrsData target)
        {
            // A "TGL" CRS on either side is compared by whether a transformation is required, not
            // by raw ids, because its ids are not EPSG codes.
            if (source.Library == "TGL" || target.Library == "TGL")
                return !source.RequiresTransformation(target);
            return source.ProjectedCrsId == target.ProjectedCrsId && source.VerticalCrsId == target.VerticalCrsId;
        }

        private bool HasCrsInFiles(Dictionary<string, ICrsData> filesCrs)
        {
            return filesCrs.Count > 0;
        }

        private static bool IsSameCrsForAllFiles(Dictionary<string, ICrsData> filesCrs)
        {
            // Zero or one entries, or a null dictionary, count as the same CRS, so an empty result
            // goes down the same-CRS path.
            if (filesCrs == null || filesCrs.Count <= 1)
                return true;
            var firstCrs = filesCrs.First().Value;
            return filesCrs.All(item => item.Value.IsEqual(firstCrs));
        }

        private static string GuessLibraryForFiles(ICrsData crsData)
        {
            // An existing library wins. Next comes the project's library when the projected ids
            // match. Otherwise "EPSG" is returned only if the ids are found in the EPSG geodetic
            // parameters, or "" when a lookup fails.
            if (!String.IsNullOrWhiteSpace(crsData.Library))
                return crsData.Library;

            var crs = ((QuadriProjectBase)Novapoint.Novapoint.CurrentBinder.ActiveModel.Project).CRS;
            if (crsData.ProjectedCrsId == crs.ProjectedCrsId)
                return crs.Library;

            var geodeticParametersContainer =
                Quadri.GeodeticParameters.GeodeticParametersContainer.Create(Quadri.GeodeticParameters.GeodeticParametersContainer.CreateOptions.UseDefaultPath);

            var crsProjParameter = geodeticParametersContainer.FindProjectedGeodeticParameter("EPSG", crsData.ProjectedCrsId);
            if (crsProjParameter == null)
                return "";

            // Vertical id 0 means no vertical system was given, so only the projected id is
            // checked.
            if (crsData.VerticalCrsId == 0)
                return "EPSG"; //optimistic

            var crsVerticalParameter = geodeticParametersContainer.FindVerticalGeodeticParameter("EPSG", crsData.VerticalCrsId);
            if (crsVerticalParameter == null)
                return "";

            return "EPSG"; //optimistic
        }

        public static bool IsTransformationAvailable(ICrsData fromCrs, ICrsData toCrs)
        {
            CoordinateOperationsManager manager = CoordinateOperationsManager.Instance();
            // Equal systems need no operation and count as available. Otherwise at least one
            // coordinate operation must exist, and a warning naming both systems is logged when
            // none does.
            bool isEqual = fromCrs.IsEqual(toCrs);
            if (isEqual)
                return true;

            IList<Cyvovo.Core.CoordinateOperations.CoordinateOperation> operations = manager.FindCoordinateOperations(fromCrs, toCrs);
            if (operations.Count > 0)
                return true;

            ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType)
                .Warn(Properties.Resources.UnavailableHorizontalTransformationText +
                      " " + fromCrs + " " + Properties.Resources.UnavailableTransformationCommonText1 + " " + toCrs +
                      " " + Properties.Resources.UnavailableTransformationCommonText2);
            return false;
        }

        private static bool IsCrsUndefined(ICrsData targetCrs)
        {
            return targetCrs == null || targetCrs.IsUndefined;
        }

        private static bool IsTargetEmpty()
        {
            // Empty means the active project has zero features. Only then may an undefined target
            // CRS be overwritten by the source.
            return ((QuadriProjectBase)Novapoint.Novapoint.CurrentBinder.ActiveModel.Project).GetFeatureCount() == 0;
        }

        private static void SetTargetCrsToSourceCrs(ICrsData sourceCrs)
        {
            ((QuadriProjectBase)Novapoint.Novapoint.CurrentBinder.ActiveModel.Project).CRS.SetEqual(sourceCrs);
        }

        private static CrsData GetEpsgFileCrs(ImExFormatAdapterBase adapter, CrsData fileCrs)
        {
            var epsgFileCrs = new CrsData
            {
                ProjectedCrsId = adapter.GetProjectedEpsgId(fileCrs.ProjectedCrsId),
                VerticalCrsId = adapter.GetVerticalEpsgId(fileCrs.VerticalCrsId),
                Library = "EPSG"
            };
            return epsgFileCrs;
        }

        /// <summary>
        /// Get the coordinate type for the unit from a CRS-object. Returns None if no units are found.
        /// </summary>
        /// <returns></returns>
        public static CoordinateType GetUnitForProjected(ICrsData crs)
        {
            // A missing CRS info, projection or unit maps to CoordinateType.None.
            return MapCartesianUnitToCoordinateUnit(crs.GetInfo()?.Projection?.Unit);
        }

        /// <summary>
        /// Get the coordinate type for the unit from a CRS-object. Returns None if no units are found.
        /// </summary>
        /// <returns></returns>
        public static CoordinateType GetUnitForVerticalEPSG(ICrsData crs)
        {
            return MapCartesianUnitToCoordinateUnit(crs.GetInfo()?.Vertical?.Unit);
        }


        // This method should not be used anymore !
        private static void SetBackToFormatCrs(ImExFormatAdapterBase adapter, ref List<CrsData> filesCrs, CrsData selectedEpsgCrs)
        {
            // Need to find the right sysCodeId.
            foreach (var fileCrs in filesCrs)
            {
                
                fileCrs.ProjectedCrsId = adapter.GetHorizontalSysCodeId(selectedEpsgCrs.ProjectedCrsId);
                fileCrs.VerticalCrsId = adapter.GetVerticalSysCodeId(selectedEpsgCrs.VerticalCrsId);
            }
        }

        private static CoordinateType MapCartesianUnitToCoordinateUnit(Cyvovo.Core.CoordinateOperations.Unit? cUnit)
        {
            if (cUnit != null)
            {
                // Only meters, French feet and US feet are mapped. Any other unit gives None.
                switch ((Cyvovo.Core.CoordinateOperations.Unit) cUnit)
                {
                    case Cyvovo.Core.CoordinateOperations.Unit.Meters:
                        return CoordinateType.Meter;
                    case Cyvovo.Core.CoordinateOperations.Unit.FrenchFoot:
                        return CoordinateType.FrenchFoot;
                    case Cyvovo.Core.CoordinateOperations.Unit.USFoot:
                        return CoordinateType.USFoot;
                }
            }

            return CoordinateType.None;
        }

        public static Cyvovo.Core.UnitConfiguration.UnitSystem GetUnitSystemValueFromCrs(ICrsData crsData)
        {
            CoordinateType actualUnits = CrsImportSetting.GetUnitForProjected(crsData);
            // An unknown projected unit means the unit system is asked for. Meters maps to SI, and
            // both foot types map to US.
            if (actualUnits == CoordinateType.None)
                return Cyvovo.Core.UnitConfiguration.UnitSystem.AlwaysAsk;
            if (actualUnits == CoordinateType.Meter)
                return Cyvovo.Core.UnitConfiguration.UnitSystem.SI;
            
            return Cyvovo.Core.UnitConfiguration.UnitSystem.US;
        }

    }
}
