/*
 * Turns a VolumeTaskInfo into settings on a volume calculation serializer for a task being
 * created. ApplyTask selects the serializer by task tag and initializes it with the template and a
 * temp directory. It then copies the chainage range, alignment, grid, definition file and
 * segmentation into the serializer. The feature selection is built last, as an explicit feature
 * list or as a copy of the calculation basis, and it includes the input task's type id either way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;

using Cyvovo.Core;
using Cyvovo.Core.Configuration;
using Cyvovo.Core.IO;
using Cyvovo.Core.Selection;
using Cyvovo.Core.Templates;

using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;

using Cyvovo.Novapoint.Extensions.Design.Misc;
using Cyvovo.Novapoint.Core.IO.VolumeDefinitionHandler.Entity;

namespace Cyvovo.Novapoint.Extensions.Design.Templates
{
    public class VolumeTaskApplier : DataApplier
    {
        #region DataApplier implementation

        public override void Apply(object data, object receiver)
        {
            VolumeTaskInfo volumeInfo = data as VolumeTaskInfo; 
            if (volumeInfo == null)
                throw new ArgumentException("Is not a VolumeTaskInfo object.", "data");

            ITaskCreator taskCreator = receiver as ITaskCreator; 
            // A receiver that is not an ITaskCreator is skipped silently; wrong data throws
            // instead.
            if (taskCreator == null)
                return;

            ApplyTask(volumeInfo, taskCreator);
        }
        #endregion

        #region Private methods

        private void ApplyTask(VolumeTaskInfo volumeInfo, ITaskCreator taskCreator)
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

            // DirectoryName has to be set before UpdateTaskSerializer, because the user-defined
            // segmentation file is written into it.
            volumeInfo.DirectoryName = GetTemplateDirectory();
            serializer.InitializeWithTemplate(taskCreator.TemplateTaskDefinition, volumeInfo.DirectoryName);

            UpdateTaskSerializer(ref serializer, volumeInfo);

            taskCreator.SuggestTaskName("Volume Task from Template");
        }
        
        private void UpdateTaskSerializer(ref VolumeTaskSerializer serializer, VolumeTaskInfo volumeInfo)
        {
            serializer.StartChainage = volumeInfo.Start;
            serializer.EndChainage = volumeInfo.End;
            serializer.AlignmentTaskId = volumeInfo.AlignmentTaskId;
            serializer.DoCreateVolumeFeature = true;
            serializer.DoCreateVolumeGeometry = true;

            serializer.SurfaceGeometryType = volumeInfo.CalculationMethod;
            // Truncated by the cast, e.g. a grid size of 0.5 becomes 0.
            serializer.GridSize = (int)volumeInfo.GridSize;
            serializer.SetAbsoluteDefinitionFile(volumeInfo.VolumeDefinition);
            serializer.DefinitionGroup = volumeInfo.VolumeDefGroupName;

            serializer.SegmentationType = volumeInfo.SegmentType;
            // Step passes the step length and FullLength sets a flag. Any other type is treated as
            // user-defined: Segments is written to UserDefinedSegmentation.xml in the temp
            // directory, and that file's path is passed on.
            if (volumeInfo.SegmentType == SegmentationType.Step)
            {
                serializer.SegmentationStep = volumeInfo.Step;
            }
            else if (volumeInfo.SegmentType == SegmentationType.FullLength)
            {
                serializer.SegmentationFullLength = true;
            }
            else
            {
                string text = volumeInfo.DirectoryName + "\\UserDefinedSegmentation.xml";
                
                SegmentFiler.Write(volumeInfo.Segments, text);
                serializer.SetAbsoluteUserDefinedSegmentationFile(text);
            }

            var selection = new QuadriSelection();
            var taskDef = volumeInfo.InputTaskDefinition;
            var calculationBasis = volumeInfo.CalculationBasis;
            // When specific feature types are chosen instead of select-all, the selection becomes
            // an explicit list. The list holds all features of the input task followed by those
            // matching the calculation basis, with no duplicate removal.
            if (!calculationBasis.FeatureQuery.SelectAll && calculationBasis.FeatureQuery.SelectedFeatureTypes.Count > 0)
	{
		        var choosenTypes = calculationBasis.ChoosenFeatureTypeGroupIds;
		        if(choosenTypes.Count > 0)
			        selection.ChoosenFeatureTypeGroupIds.AddRange(choosenTypes);

                var choosenDef = calculationBasis.ChoosenTaskDefinitionIds;
                if (choosenDef.Count > 0)
                    selection.ChoosenTaskDefinitionIds.AddRange(choosenDef);

                // The input task's type id is added here and also in the else branch.
                selection.ChoosenTaskDefinitionIds.Add(taskDef.TaskTypeID);
                
                QuadriProjectBase project = volumeInfo.InputTaskDefinition.Model.Project;
                QuadriModel model = volumeInfo.InputTaskDefinition.Model;
                var inputTaskFeatures = model.GetFeaturesByTaskDefinitionId(taskDef.TaskTypeID);
				var outerTaskFeatures = project.GetFeaturesBySelection(calculationBasis, model.TaskTree, false);
				
				var list = new List<QuadriFeatureItem>();
				
				for(int i = 0; i < inputTaskFeatures.Count; i++)
					list.Add(inputTaskFeatures.GetItemFromIndex(i));
				for(int i = 0; i < outerTaskFeatures.Count; i++)
					list.Add(outerTaskFeatures.GetItemFromIndex(i));
				
				selection.FeatureQuery = QuadriFeatureQuery.CreateInstanceQuery(list);
			} 
			else
			{
				// Otherwise the calculation basis is copied as is, and only the input task's type
				// id is added to it.
				selection.Assign(volumeInfo.CalculationBasis);
                selection.ChoosenTaskDefinitionIds.Add(taskDef.TaskTypeID);
			}
            serializer.FeatureSelection = selection;

        }

        private string GetTemplateDirectory()
        {
            String tempPath;
            tempPath = System.IO.Path.GetTempPath() + "VolumeTemplate";
            if (!System.IO.Directory.Exists(tempPath))
                System.IO.Directory.CreateDirectory(tempPath);

            return tempPath;
        }
        #endregion
    }
}
