/*
 * Imports a TMG file into a model through a format adapter and the conversion dialog.
 * TmgFileApplier.Apply requires a QuadriModel receiver and an existing file, then hands over to
 * OpenDirect. OpenDirect finds an adapter and asks ConvertFileHandler whether conversion needs
 * user input, showing ConvertFileForm when it does. It then reads the file into a temporary model,
 * converts that into the target model and can open a 2D plan window named after the file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.IO;
using Cyvovo.Core.Log;
using Cyvovo.Core.Templates;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core;
using log4net;

namespace Cyvovo.Novapoint.Wizard
{
    public class TmgFileApplier : DataApplier
    {
        /// <summary>
        /// Nothing happens unless the receiver is a QuadriModel. Data must then be a
        /// TmgTemplateFileInfo, and a file that does not exist is skipped without any message.
        /// </summary>
        public override void Apply(object data, object receiver)
        {
            var fileInfo = data as TmgTemplateFileInfo;
            var model = receiver as QuadriModel;
            if (model != null)
            {
                if (fileInfo == null) throw new ArgumentException("Not a valid TmgTemplateFileInfo object", "data");

                if (File.Exists(fileInfo.FileName))
                {
                    OpenDirect(fileInfo.FileName, model, true);
                }
            }
        }

        /// <summary>
        /// Opens the specified file.
        /// </summary>
        /// <param name="file">The file.</param>
        private bool OpenDirect(string file, QuadriModel model, bool OpenPlanWindowIfImportOK)
        {
            // The adapter is chosen from the original path, before the extension change below.
            ImExFormatAdapterBase imExFormatAdapterBase = BinderActions.FindAdapter(file);
            UiWindowManager windowManager = ApplicationBase.Instance.UI.WindowManager;
            UiWindowDefinition uiWindowDefinition = windowManager.FindWindowDefinitionByType("Cyvovo.Novapoint.Core.UI.OSG.Window2D");
            // Stays true unless the read inside the conversion branch fails. Early returns cover
            // cancel (true), declined conversion (false) and unsupported formats (false).
            bool returnValue = true;

            if (!File.Exists(file)) throw new ArgumentException(String.Format("File '{0}' not found", file), "fileName");

            // Without an adapter the method returns true without importing anything.
            if (imExFormatAdapterBase != null)
            {
                ConvertFileHandler conversionInformation = new ConvertFileHandler(file, imExFormatAdapterBase);

                // ToLower makes the check case-insensitive. A .tmg path is redirected to the .gdd
                // file of the same name for reading, so C:\p\road.tmg becomes C:\p\road.gdd.
                // ConvertFileHandler was already built with the original path.
                if (Path.GetExtension(file).ToLower() == ".tmg")
                {
                    file = Path.ChangeExtension(file, ".gdd");
                }

                // Only the NeedConvertUserInteraction outcome imports anything. Other outcomes
                // that are not NotSupported reach the final return with returnValue still true.
                if (conversionInformation.ConversionSupported(true) == ConvertFileHandler.ConversionSupport.NeedConvertUserInteraction)
                {
                    ConvertFileForm dlg = new ConvertFileForm();
                    dlg.CFHandler = conversionInformation;

                    // Need to populate dlg with conversion controls before it is shown.
                    bool retVal = dlg.PopulateForm();
                    DialogResult result;

                    // If PopulateForm reports failure, the dialog is not shown and the result
                    // counts as Ignore. That still allows conversion when DoConvert is set.
                    if (retVal)
                    {
                        result = dlg.ShowDialog(Novapoint.Instance.MainForm);
                    }
                    else
                    {
                        result = DialogResult.Ignore;
                    }

                    // Cancel ends the import but still reports true.
                    if (DialogResult.Cancel == result)
                    {
                        return true;
                    }

                    // Conversion runs only when DoConvert is set and the result is OK or Ignore;
                    // any other combination returns false.
                    if (dlg.DoConvert && (result == DialogResult.OK || result == DialogResult.Ignore))
                    {
                        ImExFormatReaderBase reader = imExFormatAdapterBase.CreateReader();
                        // The file is read into a temporary model first. ConvertObjectModel then
                        // receives the temporary model, the target model and dlg.ConversionFile.
                        QuadriModel tempModel = ApplicationBase.DataManager.CreateModel(new QuadriCreateTemporaryModelArgs()) as QuadriModel;
                        reader.Model = tempModel;
                        ImExFormatAdapterOptionsBase options = imExFormatAdapterBase.CreateReaderOptions("");
                        options.FileInfo = new FileInfo(file);
                        var qfs = reader.Read(options) as QuadriFeatureSet;

                        // A .gdd path counts as success even when the reader returns no
                        // QuadriFeatureSet. Because every .tmg path was redirected to .gdd,
                        // conversion always proceeds for those files.
                        if (qfs != null || Path.GetExtension(file).ToLower() == ".gdd")
                        {
                            conversionInformation.ConvertObjectModel(dlg.ConversionFile, tempModel, model);

                            if (OpenPlanWindowIfImportOK) NovapointCreator.Instance.OpenNewWindow(uiWindowDefinition, model, Path.GetFileName(file));

                        }
                        else
                        {
                          MessageBox.Show("Can not read data from " + file, System.Windows.Forms.Application.ProductName);
                          returnValue = false;
                        }
                        // The temporary model is disposed after either read outcome.
                        tempModel.Dispose();
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (conversionInformation.ConversionSupported(true) == ConvertFileHandler.ConversionSupport.NotSupported)
                {
                    return false;
                }
                return returnValue;
            }
            else return true;
        }



    }

    public class TmgFileSectionHandler : SectionHandlerBase
    {
        #region Public constants

        public const string TAG_TMG = "NCP";
        public const string TAG_FILE = "File";
        #endregion

        #region Public Methods

        public override object Read(XmlNode xNode, SectionReadArgs args)
        {
            TmgTemplateFileInfo ret = null;
            return ret;
        }

        public override object Read(XmlNode xNode)
        {
            return Read(xNode, null);
        }

        protected override void RegisterSupportedObjectTypes()
        {
        }

        protected override void RegisterSupportedTags()
        {
            m_SupportedTags.Add(TAG_TMG);
        }

        public override void Write(object obj, XmlWriter writer, SectionWriteArgs args)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void Write(object obj, System.Xml.XmlWriter writer)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion
    }

    #region FileInfo classes

    /// <summary>
    /// Carries the path whose FileName the applier checks with File.Exists before opening it.
    /// </summary>
    internal class TmgTemplateFileInfo : TemplateFileInfoBase
    {
        public TmgTemplateFileInfo() : base(null)
        {
        }

        public TmgTemplateFileInfo(FileInfo fileInfo) : base(fileInfo)
        {
        }

        public TmgTemplateFileInfo(string filename) : base(new FileInfo(filename))
        {
        }
    }

    #endregion FileInfo classes
}
