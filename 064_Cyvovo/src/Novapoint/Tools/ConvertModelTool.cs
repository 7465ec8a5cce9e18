/*
 * Supplies the shared workflow for tools that convert one object model into another. A subclass
 * sets Policy and Args, for example through SetOptionsForManualConvert, and overrides doConvert.
 * Convert then checks the input with verifyInputOptions, runs doConvert, and on success marks the
 * result model's import/export metadata as successful, updates file tasks and clears feature dirty
 * flags. CreateModelForResult builds the temporary model that receives converted objects. It uses
 * the active model's feature catalogue and picks a CRS from the source and destination. Policy
 * must be set before Convert, because validation logs its errors through Policy.ConvArgs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using log4net;
using Cyvovo.Core.Application;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Model;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Toolkits;
using QuadriModelBinder = Cyvovo.Novapoint.Core.Binder;

namespace Cyvovo.Novapoint.Tools
{
    /// <summary>
    /// Superclass for tools that convert model to another model.
    /// </summary>
    public class ConvertModelTool : ToolBase
    {
        private ConversionPolicies m_ConversionPolicy;
        private ConversionArgs m_ConversionArgs;
        private ConversionToolkit m_ConversionToolkit;
        private bool m_DidCreateDestinationModel = false;
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public static bool NewExport12147 = true;

        public enum ProcessType
        { Import, Export, SaveToQuadri }

        /// <summary>
        /// The options getter casts base.Options back to ConvertModelToolOptions, which holds
        /// because this constructor supplies that type.
        /// </summary>
        public ConvertModelTool():base(true, new ConvertModelToolOptions())
        {}
        /// <summary>
        /// Gets tool options.
        /// </summary>
        public ConvertModelToolOptions Options
        {
            get
            {
                return (ConvertModelToolOptions) base.Options;
            }
        }

        /// <summary>
        /// Conversion policy.
        /// </summary>
        public ConversionPolicies Policy
        {
            get
            {
                return m_ConversionPolicy;
            }
            set
            {
                m_ConversionPolicy = value;
            }
        }

        /// <summary>
        /// Conversion args.
        /// </summary>
        public ConversionArgs Args
        {
            get
            {
                return m_ConversionArgs;
            }
            set
            {
                m_ConversionArgs = value;
            }
        }

        /// <summary>
        /// Conversion Toolkit.
        /// </summary>
        public ConversionToolkit Toolkit
        {
            get
            {
                return m_ConversionToolkit;
            }
            set
            {
                m_ConversionToolkit = value;
            }
        }
        /// <summary>
        /// Bool value indicating if tool has created a destination model.
        /// </summary>
        public bool DidCreateDestinationModel
        {
            get
            {
                return m_DidCreateDestinationModel;
            }
            set
            {
                m_DidCreateDestinationModel = value;
            }
        }

        /// <summary>
        /// Sets options for manual convert.
        /// </summary>
        public virtual void SetOptionsForManualConvert()
        {       
            // A new policy is built from the service manager and its ConvArgs become Args. The
            // error log is then set to a user logger keyed on ConvertModelTool, the type that
            // declares this method, even when a subclass calls it.
            Policy = new ConversionPolicies(Cyvovo.Core.ServiceManager.Instance);
            Args = Policy.ConvArgs;
            Args.ErrorLog = ApplicationBase.GetUserLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        }
        
        /// <summary>
        /// Sets options for convert.
        /// </summary>
        public virtual void SetOptionsForConvert(FileHandlingPolicies fileHandlingPolicy)
        {         
        }

        /// <summary>
        /// Display the name of the conversion file in the log file.
        /// </summary>
        /// <param name="conversionFile">Conversion file in use.</param>
        public virtual void ShowConversionFileProcessInfo(string conversionFile)
        {
            // ToUpper makes the match case-insensitive, so a path such as
            // "rules/sosi_standard.xml" logs the standard-file message, while any other path is
            // logged after the label. Args must already be set.
            if (conversionFile.ToUpper().Contains("SOSI_STANDARD"))
            {
                Args.ErrorLog.Info(Resources.UsingStandardSosiConversionFile);
            }
            else
            {
                Args.ErrorLog.Info(Resources.UsingConversionFile + ": " + conversionFile);
            }
        }
        
        /// <summary>
        /// Conducts conversion.
        /// </summary>
        public virtual bool doConvert()
        {
            // The base implementation reports failure, so Convert fails unless a subclass
            // overrides this.
            return false;
        }

        public bool IsAnyConverted()
        {
            var m = Options.ResultModel;
            if (m == null)
            {
                return false;
            }

            // The result counts as non-empty if it has any features, net elements or network
            // nodes.
            return m.Project.GetFeatureCount() > 0 || m.Project.GetNetElementCount() > 0 || m.Project.GetNetworkNodeCount() > 0;
        }

        public bool AnyObjectsInModel()
        {
            var m = Options.Model;
            if (m == null)
            {
                throw new System.ArgumentNullException(" SourceModel ", " Input model for conversion has to be created or selected.");
            }
            // Unlike IsAnyConverted, network nodes are not counted for the source model, and a
            // missing source model throws instead of returning false.
            return m.Project.GetFeatureCount() > 0 || m.Project.GetNetElementCount() > 0;
        }

        /// <summary>
        /// Performs the actual conversion
        /// </summary>
        public bool Convert()
        {
            // The stopwatch times both the successful and the failed path for the log.
            var sw = System.Diagnostics.Stopwatch.StartNew();
            if (!verifyInputOptions())
            {
                // A validation failure is fatal only when no earlier result exists; if the result
                // model already holds objects, Convert returns false without setting FatalError.
                if (!IsAnyConverted())
                {
                    Options.FatalError = true;
                }
                return false;
            }

            bool result = doConvert();
            if (result)
            {
                Options.ConversionCompleted = true;

                // doConvert is expected to have filled Options.ResultModel; success without a
                // result model throws.
                var resultModel = Options.ResultModel;
                if (resultModel == null)
                {
                    throw new System.NullReferenceException("Result Model is null! Check that Options.ResultModel is a QuadriModel and has a value.");
                }

                // The import copies the converted model into its destination only once its
                // process has succeeded.
                if (resultModel.MetaData.FindOfType(typeof(ImExProcessMetaData)) is ImExProcessMetaData processMetaData)
                {
                    processMetaData.ProcessStatus = Cyvovo.Core.IO.ImExProcessStatus.Success;
                }

                // UPDATE FILE TASK:S WITH THE REFERENCE TO CONVER
                if (!Options.Adapter.IsQuadriImport())
                {
                    var taskRootFolder = resultModel.TaskRoot;
                    ImportFileTaskAndFeatureToolkit.UpdateFileTasksWithConversionFile(ref taskRootFolder,
                                                                                      Options.SelectedConversionFiles);
                }

                var features = resultModel.Project.GetCompleteFeatureSet();

                // Clearing dirty flags inside BeginUpdate/EndUpdate marks every freshly converted
                // feature as unmodified, and the step is skipped for an empty set.
                if (features.Count > 0)
                {
                    resultModel.BeginUpdate();
                    features.SetDirty(false);
                    resultModel.EndUpdate();
                }

                // Reset after a successful run so that later checks see the current rules as
                // already applied.
                Options.RulesChanged = false;

                m_Log.InfoFormat("Convert used {0} ms", sw.ElapsedMilliseconds);
            }
            else
            {
                m_Log.Warn($"Conversion failed! Time used: {sw.ElapsedMilliseconds} ms");
            }
            return result;
        }

        /// <summary>
        /// Verify that the input is valid.
        /// </summary>
        protected bool verifyInputOptions()
        {
            bool result = true;

            if (Options == null)
            {
                throw new ArgumentNullException("Options");
            }

            // In selection mode either selected features or selected task ids are enough. A null
            // list counts as empty, because a null Count compared with 0 is false. For example,
            // null features with two task ids passes.
            if (Options.UseSelection)
            {
                if (!(Options.SelectedQuadriFeatures?.Count > 0) && !(Options.SelectedTaskIds?.Count > 0))
                {
                    Policy.ConvArgs.ErrorLog.Error(Resources.NoFeaturesSelected);
                    result = false;
                }
            }
            else
            {
                // In whole-model mode a source model is required. Validation fails only when the
                // model has no features or net elements and the policy finds no tasks to convert.
                // The error is logged only if no earlier result exists.
                var m = Options.Model;
                if (m == null)
                {
                    throw new System.ArgumentNullException(" SourceModel ", " Input model for conversion has to be created or selected.");
                }

                if (!AnyObjectsInModel())
                {
                    if (!Policy.HasTasksToConvert(m))
                    {
                        if (!IsAnyConverted())
                        {
                            Policy.ConvArgs.ErrorLog.Error(Resources.InputModelIsEmpty);
                        }
                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Removes internal model to prevent showing it on ribbon.
        /// </summary>
        public void CleanupModel(ObjectModel model)
        {
            // Removing the model from the current binder's list keeps it off the ribbon; a missing
            // binder or model list is a no-op.
            if (model != null)
            {
                QuadriModelBinder.Current?.Models?.Remove(model);
            }
        }

        /// <summary>
        /// Creates a model for conversion result in category where the output objects will be located.  
        /// </summary>
        protected QuadriModel CreateModelForResult(QuadriModel sourceModel, ICrsData destinationCRS)
        {
            // Without an active QuadriModel no result model is created and null is returned.
            var activeModel = ApplicationBase.DataManager.ActiveModel as QuadriModel;

            if (activeModel == null)
            {
                return null;
            }

            // The catalogue file path is empty when the active model names no catalogue file;
            // otherwise it is the model path, a backslash and the file name.
            var resultModel = CreateResultModelForSource(sourceModel, QuadriModelCategory.Generic
                                                         , activeModel.Project.FeatureCatalogue.Owner
                                                         , activeModel.Project.FeatureCatalogue.Producer
                                                         , activeModel.Project.FeatureCatalogue.PersistentId
                                                         , string.IsNullOrEmpty(activeModel.Information.FeatureCatalogueFileName)
                                                         ? "" : activeModel.GetModelPath() + @"\" + activeModel.Information.FeatureCatalogueFileName
                                                         , activeModel.Information.RefLinkPartAttributeTypeIds
                                                         , destinationCRS);

            return resultModel;
        }

        protected QuadriModel CreateResultModelForSource(QuadriModel sourceModel,
                                                         QuadriModelCategory category,
                                                         string owner,
                                                         string producer,
                                                         int typeRegistryId,
                                                         string typeRegistryFileName,
                                                         HashSet<int> refLinkPartAttributeTypeIds,
                                                         ICrsData destinationCRS)
        {
            QuadriModel resultModel = null;

            // Only the Generic category produces a model; any other category returns null.
            if (category == QuadriModelCategory.Generic)
            {
                var csid = sourceModel.Project.CRS;
                bool noSourceCrs = csid == null || csid.IsUndefined;
                bool anyDestinationCrs = !(destinationCRS == null || destinationCRS.IsUndefined);
                // The destination CRS is used only when the source has none and a destination is
                // defined. With a defined source CRS the source is copied whatever the
                // destination; with an undefined source and an undefined destination the source
                // value is still used.
                var resultCrs = (noSourceCrs && anyDestinationCrs) ? new CrsData(destinationCRS) : new CrsData(csid);

                var args = new QuadriProjectCreateArgs
                {
                    Owner = owner,
                    Producer = producer,
                    TypeRegistryId = typeRegistryId,
                    TypeRegistryFileName = typeRegistryFileName,
                    CRS = resultCrs,
                    RefLinkPartAttributeTypeIds = refLinkPartAttributeTypeIds,
                    ModelUnitSystem = sourceModel.UnitSystem
                };
                // The temporary model keeps the source's unit system and the CRS chosen above.
                resultModel = QuadriModel.CreateTemporary("Converted features", args);

                // We need at least one instance of ImExProcessMetaData in the MetaData set
                // to get the file handling stuff to work.
                var metaData = new ImExProcessMetaData(resultModel);
                resultModel.MetaData.Add(metaData);
            }

            return resultModel;
        }

        protected void SetSelectedConversionFileToMeta(string conversionFile)
        {
            // Writes into the ImExProcessMetaData found on the result model and does nothing if
            // none is found; ResultModel must be set.
            var data = Options.ResultModel.MetaData.FindOfType(
                typeof (ImExProcessMetaData)) as ImExProcessMetaData;
            if (data != null)
            {
                data.SelectedConversionFile = conversionFile;
            }
        }

        /// <summary>
        /// Gets all available conversion files.
        /// </summary>
        /// <returns>A collection of conversion file paths.</returns>
        public Collection<string> GetAvailableConversionFiles()
        {
            // Matches files by source and destination format and version in the Generic rule
            // category. The search covers the import project-rule folders of the active model, and
            // the paths are copied into a new collection.
            var filter = new Core.ConversionFileFilter(Options.SourceFormat, 
                                                       Options.DestinationFormat, 
                                                       Options.SourceVersion, 
                                                       Options.DestinationVersion, 
                                                       Core.ConversionFileFilter.ConversionRuleCategoryEnum.Generic);

            var paths = NovapointConfiguration.GetConversionFiles(filter, ProjectRuleTaskHelper.GetProjectRuleFolders(Cyvovo.Novapoint.Core.IO.ProjectRuleType.Import, Novapoint.CurrentBinder.ActiveModel));

            Collection<string> result = new Collection<string>();
            foreach (var path in paths)
            {
                result.Add(path);
            }

            return result;
        }

        public string SimpleGeometriesTempFileName { get; set; }
    }
}
