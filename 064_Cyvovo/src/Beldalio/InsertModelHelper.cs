using System.Collections.ObjectModel;
using System.Configuration;
using System.Linq;
using Cyvovo.Core;
using Cyvovo.Core.IO;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.ImExBeldalio;
using Cyvovo.Beldalio.Toolkits;
using Cyvovo.Beldalio.Tools;

namespace Cyvovo.Beldalio
{
    /// <summary>
    /// Static helpers that build Quadri insert options and keep the user's default conversion rules
    /// in an application setting.
    /// </summary>
    public class InsertModelHelper
    {
        private static ImExFormatAdapterBase GetQuadriAdapter()
        {
            // A new policies object is built on each call, so the adapter lookup is repeated every
            // time.
            var policies = new FileHandlingPolicies(ServiceManager.Instance);
            var toolkit = policies.FileToolkit;
            var adapter = toolkit.AdapterManager.FindAdapterWithSupportedFormatName("QuadriModel");
            return adapter;
        }


        /// <summary>
        /// Returns the default convert arguments for QuadriModel, i.e for insert/import of a model.
        /// </summary>
        /// <param name="destinationModel">The model to be inserted.</param>
        /// <returns>The default convert arguments.</returns>
        public static ConvertModelToolOptions GetDefaultConversionArgs(QuadriModel destinationModel)
        {
            ImExFormatAdapterBase adapter = GetQuadriAdapter();
            // The adapter is cast to the Beldalio adapter type, so an adapter found for
            // "QuadriModel" must derive from ImExBeldalioFormatAdapterBase or the cast throws.
            var convertArgs = new ConvertModelToolOptions
            {
                Adapter = (ImExBeldalioFormatAdapterBase)adapter,
                Mode = ConvertModelToolOptions.ConversionMode.Import
            };

            // The destination model's project must be a QuadriProjectBase; its feature catalogue
            // supplies the destination standard and version.
            FeatureCatalogueInfo featureCatalogue = ((QuadriProjectBase)destinationModel.Project).FeatureCatalogue;
            convertArgs.SourceFormat = convertArgs.Adapter.DisplayName;
            convertArgs.SourceVersion = string.Empty;
            convertArgs.DestinationFeatureCatalogue = featureCatalogue;
            convertArgs.DestinationFormat = featureCatalogue.Standard;
            convertArgs.Version = featureCatalogue.Version;

            return convertArgs;
        }

        /// <summary>
        /// Tries to get the default conversion rule (stored as a setting)
        /// </summary>
        /// <param name="convertArgs">the convert args</param>
        /// <returns>whether the target conversion rule settings are defined</returns>
        public static bool HasDefaultConversionRule(ref ConvertModelToolOptions convertArgs)
        {
            Cyvovo.Novapoint.Properties.Settings settings = Cyvovo.Novapoint.Properties.Settings.Default;
            // Returns false when the setting is not declared at all, before the property is read.
            if (settings.Properties.OfType<SettingsProperty>().All(p => p.Name != "InsertQg4_DefaultConversionFile"))
                return false;

            // An empty setting means no default was stored, which AddDefaultConversionRule writes
            // when the selection is empty.
            if (Cyvovo.Novapoint.Properties.Settings.Default.InsertQg4_DefaultConversionFile == string.Empty)
                return false;

            // Stored names are merged into the existing selection; names already selected are
            // skipped so no duplicates appear, and earlier entries keep their order.
            Collection<string> conversionFiles = ImportSerializeDeserializeToolkit.DeserializeConversionfileNames(Cyvovo.Novapoint.Properties.Settings.Default.InsertQg4_DefaultConversionFile);
            foreach (var conversionFile in conversionFiles)
            {
                if (!convertArgs.SelectedConversionFiles.Contains(conversionFile))
                {
                    convertArgs.SelectedConversionFiles.Add(conversionFile);
                }
            }

            // True once a non-empty setting exists, even if every stored name was already
            // selected.
            return true;
        }

        /// <summary>
        /// Stores conversion rule as a default conversion rule (stored as a setting)
        /// </summary>
        /// <param name="convertArgs">the convert args</param>
        public static void AddDefaultConversionRule(ConvertModelToolOptions convertArgs)
        {
            // An empty selection clears the stored default instead of serializing an empty list.
            if (convertArgs.SelectedConversionFiles.Count > 0)
            {
                string serializedConversionFiles = ImportSerializeDeserializeToolkit.SerializeConversionfileNames(convertArgs.SelectedConversionFiles);
                Cyvovo.Novapoint.Properties.Settings.Default.InsertQg4_DefaultConversionFile = serializedConversionFiles;
            }
            else
            {
                Cyvovo.Novapoint.Properties.Settings.Default.InsertQg4_DefaultConversionFile = string.Empty;
            }
            
            // Saves immediately, so the default persists for later sessions.
            Cyvovo.Novapoint.Properties.Settings.Default.Save();
        }
    }
}
