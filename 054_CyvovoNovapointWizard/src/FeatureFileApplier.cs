/*
 * Imports a features template file into a QuadriModel's project. The model comes from an
 * IFeatureReceiver, which must supply one, or from a receiver that is itself a QuadriModel; any
 * other receiver is ignored. A file that does not exist is skipped, while a failed import throws.
 */
namespace Cyvovo.Novapoint.Wizard
{
    using System;
    using System.IO;
    using Cyvovo.Core;
    using Cyvovo.Core.IO.Quadri;
    using Cyvovo.Core.Templates;
    using Cyvovo.Novapoint.Core;

    /// <summary>
    /// Class to apply <see cref="FeatureFileSectionHandler"/> data
    /// </summary>
    public class FeatureFileApplier :
        DataApplier
    {
        /// <summary>
        /// Apply data to the receiver object
        /// </summary>
        /// <param name="data">Data to apply, i.e. the newly loaded configuration</param>
        /// <param name="receiver">Receiver of the data, normally some external component holding unit wizard configuration</param>
        public override void Apply(object data, object receiver)
        {
            QuadriModel model = null;

            FeaturesTemplateFileInfo fileInfo = data as FeaturesTemplateFileInfo;

            IFeatureReceiver featureReceiver = receiver as IFeatureReceiver;
            if (featureReceiver != null)
            {
                // An IFeatureReceiver takes precedence, and a null model from it throws rather
                // than falling back to treating the receiver itself as a model.
                model = featureReceiver.QuadriModel;
                if (model == null)
                {
                    throw new ArgumentException("No QuadriModel available in IFeatureReceiver", "receiver");
                }
            }
            else
            {
                model = receiver as QuadriModel;
            }

            if (model != null)
            {
                // Data is validated only once a model has been found, so wrong data paired with an
                // unusable receiver passes without error.
                if (fileInfo == null) throw new ArgumentException("Not a valid FeaturesTemplateFileInfo object", "data");
                if (File.Exists(fileInfo.FileName))
                {
                    bool success = false;
                    // The finally pairs BeginUpdate with EndUpdate, so the update is closed even
                    // if ImportProject throws.
                    model.BeginUpdate();
                    try
                    {
                        success = XmlImporter.ImportProject(model.Project.ProjectPtr, fileInfo.FileName);
                    }
                    finally
                    {
                        model.EndUpdate();
                    }
                    // Thrown only after EndUpdate has run; the file name is passed as the
                    // exception's parameter name.
                    if (!success) throw new ArgumentException("Import of features template failed", fileInfo.FileName);
                }
            }
        }
    }
}
