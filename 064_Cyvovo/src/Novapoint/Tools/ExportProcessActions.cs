/*
 * Provides one action, labelled "Select conversion file...", for an ImExProcessMetaData target. It
 * looks up the ImExMetadata in the target model's metadata and stores the file chosen by
 * ConversionPolicies as SelectedConversionFile.
 */
using System;
using Cyvovo.Core;
using Cyvovo.Core.Actions;
using Cyvovo.Core.IO;
using Cyvovo.Novapoint.Core.Toolkits;

namespace Cyvovo.Novapoint.Tools
{
    public static class ExportProcessActions
    {
        [ActionMethod("Select conversion file...")]
        public static void SelectConversionFile(Object target)
        {
            ImExProcessMetaData metaData = target as ImExProcessMetaData;
            var model = metaData.Model;

            ImExMetadata metadata = model.MetaData.FindOfType(typeof(ImExMetadata)) as ImExMetadata;

            var conversionPolicies = new ConversionPolicies(ServiceManager.Instance);
            metaData.SelectedConversionFile = conversionPolicies.SelectConversionFilePolicy(metadata);
        }
    }
}
