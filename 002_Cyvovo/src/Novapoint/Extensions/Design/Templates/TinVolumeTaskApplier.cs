/*
 * Turns a TinVolumeTaskInfo into settings on a volume task serializer for a task being created.
 * Apply validates the data, and ApplyTask picks the serializer by task tag and initializes it with
 * the template and a temp directory. It then queries the project for the two surface selections
 * and builds two volume definitions, surface set 1 against 2 and 2 against 1. These are written to
 * a definition file through the shared VolumeDefinitionContext gateway. Finally it sets a feature
 * selection holding the union of both surface sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Cyvovo.Core.Configuration;
using Cyvovo.Core.Templates;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.IO.VolumeDefinitionHandler.Context;
using Cyvovo.Novapoint.Core.IO.VolumeDefinitionHandler.Entity;
using Cyvovo.Novapoint.Core.Modeler.Quantity;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    public class TinVolumeTaskApplier : DataApplier
    {
        #region DataApplier implementation

        public override void Apply(object data, object receiver)
        {
            TinVolumeTaskInfo volumeInfo = data as TinVolumeTaskInfo; 
            if (volumeInfo == null)
                throw new ArgumentException("Is not a VolumeTaskInfo object.", "data");

            ITaskCreator taskCreator = receiver as ITaskCreator; 
            // A receiver that is not an ITaskCreator is skipped without error, while data of the
            // wrong type throws.
            if (taskCreator == null)
                return;

            ApplyTask(volumeInfo, taskCreator);
        }
        #endregion

        #region Private methods

        private void ApplyTask(TinVolumeTaskInfo volumeInfo, ITaskCreator taskCreator)
        {
            VolumeTaskSerializer serializer;
            switch (taskCreator.TaskTypeDefinition.Tag)
            {
                case "VolumeCalculation":
                    serializer = new VolumeTaskSerializer();
                    break;

                default:
                    throw new ArgumentException(
                        String.Format("TaskTypeDefinition '{0}' is not supported.", taskCreator.TaskTypeDefinition.Tag),
                        "taskCreator");
            }

            // The temp directory is stored on the info object and also handed to the serializer as
            // the template base directory.
            volumeInfo.DirectoryName = GetTemplateDirectory();
            serializer.InitializeWithTemplate(taskCreator.TemplateTaskDefinition, volumeInfo.DirectoryName);

            UpdateTaskSerializer(ref serializer, taskCreator, volumeInfo);

            taskCreator.SuggestTaskName("Volume Task from Template");
        }
        
        private void UpdateTaskSerializer(ref VolumeTaskSerializer serializer, ITaskCreator taskCreator, TinVolumeTaskInfo volumeInfo)
        {
            serializer.DoCreateVolumeFeature = true;
            serializer.DoCreateVolumeGeometry = true;

            serializer.SurfaceGeometryType = volumeInfo.CalculationMethod;
            // The cast truncates the grid size, e.g. 2.9 becomes 2.
            serializer.GridSize = (int)volumeInfo.GridSize;

            var definitionFile = CreateVolumeDefinitionFile(taskCreator, volumeInfo);
            // The definition file has already been written by the time its path is set here.
            serializer.SetAbsoluteDefinitionFile(definitionFile);
            serializer.DefinitionGroup = "Other";

            serializer.FeatureSelection = CreateSelection(taskCreator, volumeInfo);
        }

        private string CreateVolumeDefinitionFile(ITaskCreator taskCreator, TinVolumeTaskInfo volumeInfo)
        {
            var surface1 = QueryToSelection(volumeInfo.Surfaces1, taskCreator);
            var surface2 = QueryToSelection(volumeInfo.Surfaces2, taskCreator);

            VolumeFeatureTypeRegInfo volumeFeatureTypeRegInfo1 = CreateVolumeFeatureTypeRegInfo(volumeInfo.VolumeTypeRefDef1);
            VolumeFeatureTypeRegInfo volumeFeatureTypeRegInfo2 = CreateVolumeFeatureTypeRegInfo(volumeInfo.VolumeTypeRefDef2);

            // Create VolumeDefinition with the queries as input
            VolumeDefinition volumeDefinition1 = VolumeServiceWrapper.GenerateVolumeFrom2SurfacesDefinition(surface1, surface2, true, true, volumeFeatureTypeRegInfo1);
            // The second definition swaps the surface order and uses the second type registration,
            // so each direction between the two surface sets gets its own definition.
            VolumeDefinition volumeDefinition2 = VolumeServiceWrapper.GenerateVolumeFrom2SurfacesDefinition(surface2, surface1, true, true, volumeFeatureTypeRegInfo2); ;

            // Writer VolumeDefinitionFile
            VolumeDefinitionFileInfo volumeDefinitionFileInfo = CreateVolumeDefinitionFileInfo();

            // The shared gateway's list is replaced, not appended to, so any definitions already
            // held there are dropped before this file is written.
            VolumeDefinitionContext.DataGateWay.VolumeDefinitions = new List<VolumeDefinition>();
            VolumeDefinitionContext.DataGateWay.VolumeDefinitions.Add(volumeDefinition1);
            VolumeDefinitionContext.DataGateWay.VolumeDefinitions.Add(volumeDefinition2);
            
            VolumeDefinitionContext.DataGateWay.WriteFile("TINVOL.VolumeDefinition", "TINVOL", volumeDefinitionFileInfo);
            // The path is read from the same file info object that was passed to WriteFile.
            return volumeDefinitionFileInfo.FilePath;
        }

        /// <summary>
        /// Surfaces are queried again here, separately from CreateVolumeDefinitionFile. The result
        /// holds every item of the first set, plus items of the second whose FeatureId is not in
        /// the first set's id list, e.g. ids {1,2} and {2,3} give items 1, 2, 3.
        /// </summary>
        private QuadriSelection CreateSelection(ITaskCreator taskCreator, TinVolumeTaskInfo volumeInfo)
        {
            var selection = new QuadriSelection();
            var surfaces1 = QueryToSelection(volumeInfo.Surfaces1, taskCreator);
            var surfaces2 = QueryToSelection(volumeInfo.Surfaces2, taskCreator);

            var surfaceList = new List<QuadriFeatureItem>();
            var idList = surfaces1.GetFeaturesIdList();
            for (int i = 0; i < surfaces1.Count; i++)
                surfaceList.Add(surfaces1.GetItem(i));

            for (int i = 0; i < surfaces2.Count; i++)
            {
                var item = surfaces2.GetItem(i);
                if (!idList.Contains(item.FeatureId))
                    surfaceList.Add(item);
            }

            var query = QuadriFeatureQuery.CreateInstanceQuery(surfaceList);
            selection.FeatureQuery = query;
            return selection;
        }

        private VolumeDefinitionFileInfo CreateVolumeDefinitionFileInfo()
        {
            var info = new VolumeDefinitionFileInfo();
            info.Catelog = @"Quadri_1923_1.99.dat";
            info.SetFileID("TINVOL");
            info.FileType = VolumeDefinitionFileType.Custom;
            info.ShortDescription = "TINVOL";
            info.Version = "FromTINVOLTemplate";
            return info;
        }

        private VolumeFeatureTypeRegInfo CreateVolumeFeatureTypeRegInfo(VolumeTypeRegDefinition definition)
        {
            // Each field of the definition is cast to int and passed in this order: feature type,
            // volume attribute, spatial attribute, material attribute, material value.
            return new VolumeFeatureTypeRegInfo((int)definition.FeatureTypeID, (int)definition.VolumeAttributeTypeID, 
                (int)definition.SpatialAttributeTypeID, (int)definition.MaterialAttributeTypeID, (int)definition.MaterialAttributeValue);
        }

        private QuadriFeatureSet QueryToSelection(QuadriSelection selection, ITaskCreator taskCreator)
        {
            // Both surface queries go through here, so they resolve against the task creator's
            // model project and task tree.
            return taskCreator.Model.Project.GetFeaturesBySelection(selection, taskCreator.Model.TaskTree, false);
        }

        private string GetTemplateDirectory()
        {
            String tempPath;
            // Path.GetTempPath ends with a directory separator, so plain concatenation gives a
            // VolumeTemplate folder under the temp directory. The folder is created when missing
            // and reused on later calls.
            tempPath = System.IO.Path.GetTempPath() + "VolumeTemplate";
            if (!System.IO.Directory.Exists(tempPath))
                System.IO.Directory.CreateDirectory(tempPath);

            return tempPath;
        }
        #endregion
    }
}
