using System;
using System.Collections.Generic;
using Cyvovo.Core;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.IO;
using Cyvovo.Core.Math;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.Progress;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.ImExNovapoint;
using Cyvovo.Novapoint.ImportExport.KOF.Properties;

#pragma warning disable 1591

namespace Cyvovo.Novapoint.ImportExport.KOF
{
    public partial class Reader : ImExNovapointFormatReaderBase
    {
        public Reader()
        {
        }

        protected override IObjectSet OnRead(Cyvovo.Core.IO.ImExFormatAdapterOptionsBase imExOptions)
        {
            return Read(imExOptions, this.Model);
        }

        /// <summary>
        /// Collects feature ids under their feature type id and creates the list when a type is
        /// first seen. A repeated id is appended again, not merged.
        /// </summary>
        private void AddFeatureId(int featureTypeId, int featureId, Dictionary<int, List<int>> dict)
        {
            List<int> lst;
            if (dict.ContainsKey(featureTypeId))
            {
                lst = dict[featureTypeId];
            }
            else
            {
                lst = new List<int>();
                dict[featureTypeId] = lst;
            }

            lst.Add(featureId);
        }

        /// <summary>
        /// The shared Resources.GroupsFromKOF task folder is touched only when at least one of
        /// groups 100, 101 or 111 is handled. An existing folder of that name is reused rather than
        /// created twice.
        /// </summary>
        private unsafe void GenerateTaskAsSpecifiedInFile(QuadriModel quadriModel, KofImportImpl* kofImport)
        {
            var blk = Block08(kofImport);
            if (Block08HandleGroup100(blk) ||
                Block08HandleGroup101(blk) ||
                Block08HandleGroup111(blk))
            {
                ITaskFolder grpFldr, iprpRoot = quadriModel.TaskRoot;
                var gt = new GroupTaskSerializer();

                grpFldr = iprpRoot.FindSubTaskFolder(Resources.GroupsFromKOF);
                if (null == grpFldr)
                    grpFldr = iprpRoot.CreateTaskFolder(Resources.GroupsFromKOF);

                // Each group is checked again here so that only the handled groups get their
                // folder and features. All of them share the one GroupTaskSerializer.
                if (Block08HandleGroup100(blk))
                    CreateGroup100FolderAndFeatures(grpFldr, blk, gt);
                if (Block08HandleGroup101(blk))
                    CreateGroup101FolderAndFeatures(grpFldr, blk, gt);
                if (Block08HandleGroup111(blk))
                    CreateGroup111FolderAndFeatures(grpFldr, blk, gt);
            }
        }

        /// <summary>
        /// Each call opens a new execution named by local time to the second. Two calls within the
        /// same second give executions the same name.
        /// </summary>
        private void SetGroupTaskToFeature(Dictionary<int, List<int>> dict, QuadriTaskDefinition td, GroupTaskSerializer gt)
        {
            var now = DateTime.Now;
            var te = td.CreateNewExecution(now.ToString("yyyy-MM-dd HH:mm:ss"));
            gt.Initialize(te);

            var query = new QuadriFeatureQuery();
            // Only the feature types in the dictionary are selected, each limited to its collected
            // instance ids. All locations stay selected.
            query.SelectAll = false;
            query.SelectAllLocations = true;
            foreach(var iFtTypeId in dict.Keys)
            {
                query.SelectedFeatureTypes.SetSelectionMode(iFtTypeId, FeatureTypeSelectionMode.Instances);
                query.SelectedFeatureTypes[iFtTypeId].FeatureInstanceIDs.AddRange(dict[iFtTypeId]);
            }
            // The one query object serves as both the execution result and the serializer's
            // selection, so a later change to it shows in both.
            te.ResultQuery = query;
            var selection = new QuadriSelection();
            selection.FeatureQuery = query;
            gt.Selection = selection;
        }
        #region IDisposable implementation

        private void DisposeManagedResources()
        {
        }

        // This code added to correctly implement the disposable pattern.
        public sealed override void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) below.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
            // If disposing equals true, dispose all managed
            // and unmanaged resources.
            if (disposing)
            {
                DisposeManagedResources();
            }
        }
        #endregion IDisposable implementation
    }
}
