using System.Reflection;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.IO;
using Cyvovo.Core.Log;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Toolkits;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Novapoint.Tools;
using ISelectionOption = Cyvovo.Beldalio.Tools.ISelectionOption;

namespace Cyvovo.Novapoint.Toolkits
{
    /// <summary>
    /// Imports through a remote adapter (<see cref="ImExType.Remote"/>): its reader fetches the data from the
    /// address its options hold rather than reading files.
    /// </summary>
    public static class RemoteLocationHelper
    {
        /// <summary>
        /// Points the selection a remote reader fetches at the destination model, whose feature catalogue the
        /// selection names its types by; an option without a selection gets an empty one.
        /// </summary>
        public static void SetupRemoteSelection(QuadriModel destinationModel, ISelectionOption selectionOption)
        {
            if (destinationModel == null || selectionOption == null)
            {
                return;
            }
            if (selectionOption.Selection == null)
            {
                selectionOption.Selection = new QuadriSelection(destinationModel.ModelId);
            }
            else
            {
                selectionOption.Selection.ModelId = destinationModel.ModelId;
            }
        }

        /// <summary>
        /// Has the adapter's reader fetch its data with the file options' reader options into
        /// <paramref name="destinationModel"/> (a new model of the adapter's feature catalogue when none is given),
        /// which is handed back as the reader left it.
        /// </summary>
        public static ImExProcessStatus ImportDataFromRemoteLocation(ImExNovapointFormatAdapterBase adapter, OpenFileToolOptions fileOptions, ref ObjectModel destinationModel)
        {
            IUserLog userLog = ApplicationBase.GetUserLogger(MethodBase.GetCurrentMethod().DeclaringType);
            ReadOptionsBase readerOptions = fileOptions.ReaderOptions;
            if (adapter == null || readerOptions == null)
            {
                userLog.Error(Resources.InputFileError);
                return ImExProcessStatus.Broken;
            }

            ObjectModel model = destinationModel
                ?? new FileHandlingPolicies(ServiceManager.Instance).CreateModelForFiles(adapter.TypeRegistryID, fileOptions.CrsData);
            bool read = false;
            using (ImExFormatReaderBase reader = adapter.CreateReader())
            {
                reader.Model = model;
                ApplicationBase.Instance.ProgressManager.StartProgress(ProgressFlags.Indeterminate, progressItem =>
                {
                    readerOptions.ProgressItem = progressItem;
                    read = reader.Read(readerOptions) != null && !progressItem.CancellationPending;
                    return read;
                });
                model = reader.Model ?? model;
            }
            destinationModel = model;
            if (!read)
            {
                userLog.ErrorFormat(Resources.FailedToReadFile, (readerOptions as IUrl)?.Url);
                return ImExProcessStatus.Broken;
            }
            return ImExProcessStatus.Success;
        }
    }
}
