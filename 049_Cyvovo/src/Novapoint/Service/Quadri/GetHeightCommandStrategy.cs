/*
 * Keeps a process-wide cache of surface entries, each holding native triangle and TIN pointers,
 * and reads surface features out of a task model. The cache lives in static fields, so every
 * instance shares it. BeginCommand and EndCommand clear it depending on the command's open mode,
 * and ClearStaticMembers frees the native triangle memory. GetGroundSurfaceFeaturesFromTask runs a
 * task's "CALCBASIS" selection in memory. RestoreTinSurfacesByPriority walks the task's dependency
 * tree and hands each level-0 task's features, with the root's calculation basis IDs, to
 * RestoreTinSurface.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;


using Cyvovo.Core;
using Cyvovo.Core.Math;
using Cyvovo.Core.IO;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.UI;
using Cyvovo.Core.UI.WorkCenters;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Schematics;
using Cyvovo.Novapoint.Schematics.Tasks;
using Cyvovo.Novapoint.Schematics.UpdateModes;
using Cyvovo.Novapoint.Schematics.Symbology;
using Cyvovo.Novapoint.Quantity.Tasks;
using Cyvovo.Novapoint.Quantity.Tasks.VolumeMethod;
using Cyvovo.Novapoint.Extrusion;
using Cyvovo.Novapoint.SpatialClipper;
using Cyvovo.Novapoint.PVC;
using Cyvovo.Novapoint.ParameterCloud;
using Cyvovo.Novapoint.Schematics.Tasks.Parameters.Expressions;
using Cyvovo.Novapoint.CrossSection.Interface;
using Cyvovo.Novapoint.Geometry;
using log4net;



using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Commands.GLOUTPUT;
using Cyvovo.Novapoint.Service.Server.CommandDecorators;
using Cyvovo.Novapoint.Service.Server.CommandDecoratorsForInvoker;
using Cyvovo.Novapoint.Service.Quadri.CommandDecoratorsForInvoker;
using SerializeCommands = Cyvovo.Novapoint.Service.Commands.GLOUTPUT;

using Cyvovo.Novapoint.Service.Commands.Decorators;
using Cyvovo.Novapoint.Service.Commands.Decorators.Invoker;
using Cyvovo.Novapoint.Service.Commands.Decorators.Invoker.Execute;
using Cyvovo.Novapoint.Service.Commands.Decorators.Invoker.Deserialize;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;

using Array = System.Array;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public partial class GetHeightCommandStrategy : ServerCommandInvokerStrategy, IDisposable
    {
        private ILog m_log;

        /// <summary>
        /// Static cache shared by all instances. Null means nothing is cached. Its native blocks
        /// are released only through ClearStaticMembers.
        /// </summary>
        static List<Surfaces> m_surfacesByObjectType = null;
        /// <summary>
        /// Reset to Guid.Empty whenever the cache is cleared.
        /// </summary>
        static Guid m_currentGuid = Guid.Empty;
        /// <summary>
        /// Static and readonly, so one setter is shared by every instance. It is cleared together
        /// with the surface list.
        /// </summary>
        private static readonly SectionObjectTypeSetter m_materialTypeSetter = new SectionObjectTypeSetter();

        public GetHeightCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetHeightCommandStrategy));
        }

        #region overlog





        /// <summary>
        /// Only CsharpSpJ and CsharpProject start from an empty cache; other modes keep surfaces
        /// left by earlier commands. Together with EndCommand, CsharpSpJ clears at both ends,
        /// CsharpProject leaves its cache behind, and NpointSpJ reuses an existing cache and clears
        /// it afterwards.
        /// </summary>
        private void BeginCommand(GetHeightCommand getHeightCommand)
        {
            switch (getHeightCommand.OpenModeValue)
            {
                case GetHeightCommand.OpenMode.CsharpSpJ:
                case GetHeightCommand.OpenMode.CsharpProject:
                    ClearStaticMembers();
                    break;
            }
        }

        #endregion

        private void EndCommand(GetHeightCommand getHeightCommand)
        {
            switch (getHeightCommand.OpenModeValue)
            {
                case GetHeightCommand.OpenMode.CsharpSpJ:
                case GetHeightCommand.OpenMode.NpointSpJ:
                    ClearStaticMembers();
                    break;
            }
        }

        #region Get Surface Features

        /// <summary>
        /// Returns null when the task is not found, when it has no "CALCBASIS" selection, or when
        /// the query result is not a QuadriFeatureSet.
        /// </summary>
        private QuadriFeatureSet GetGroundSurfaceFeaturesFromTask(Guid taskGUID, QuadriModel model)
        {
            QuadriTaskDefinition task = HelperMethods.GetTaskDefinitionById(taskGUID, model);
            if (task == null)
                return null;

            QuadriSelection selection = HelperMethods.GetSelectionFromTask("CALCBASIS", task);
            if (selection == null)
                return null;

            Guid modelId = model.ModelId;
            // The selection is stamped with this model's id before it is run, which changes the
            // selection object held by the task.
            selection.ModelId = modelId;

            QuadriFeatureSet returnFeatures = model.RunQueryInMemory(selection) as QuadriFeatureSet;
            return returnFeatures;
        }

        /// <summary>
        /// Builds the dependency tree of the target task and does nothing if the task is not found.
        /// </summary>
        private void RestoreTinSurfacesByPriority(Guid taskGUID, QuadriModel model)
        {
            // Get task tree
            QuadriTaskDefinition target = HelperMethods.GetTaskDefinitionById(taskGUID, model);
            if (target != null)
            {
                using (TaskDependencyTree taskTree = new TaskDependencyTree())
                {
                    taskTree.BuildTaskDependencyTree(target);
                    List<TaskDependencyNode> subnodes = taskTree.GetSortedLevel0Tasks();
                    // Stays null when the root task's serializer does not implement
                    // ICalculationBasisSerializer, and RestoreTinSurface then receives null.
                    List<int> calculationBasisId = null;
                    TaskSerializerBase resultAnalysis = HelperMethods.GetTaskSerializer(taskTree.GetRootNode().activeTaskDefinition.TaskTypeTag);
                    ICalculationBasisSerializer calcBasis = resultAnalysis as ICalculationBasisSerializer;
                    if (calcBasis != null)
                    {
                        // The serializer is initialized from the root's last execution before
                        // CalculationBasisSelection is read.
                        resultAnalysis.Initialize(taskTree.GetRootNode().activeTaskDefinition.LastExecution);
                        calculationBasisId = (model.RunQueryInMemory(calcBasis.CalculationBasisSelection) as QuadriFeatureSet).GetFeaturesIdList();
                    }

                    // Tasks are visited in the order returned by GetSortedLevel0Tasks.
                    foreach (var nodeTask in subnodes)
                    {
                        // A fresh serializer is made only to compare its Tag. It is initialized,
                        // and its Selection used, only for collection tasks; other tasks use their
                        // last execution's ResultQuery.
                        var pointTask = new CollectionTaskSerializer();
                        QuadriBaseQuery taskQuery;
                        if (nodeTask.activeTaskDefinition.TaskTypeTag == pointTask.Tag)
                        {
                            pointTask.Initialize(nodeTask.activeTaskDefinition.LastExecution);
                            taskQuery = pointTask.Selection;
                        }
                        else
                        {
                            taskQuery = nodeTask.activeTaskDefinition.LastExecution.ResultQuery; ;
                        }    

                        // Tasks without a query are skipped, so they add nothing to the surfaces.
                        if (taskQuery != null )
                        {
                            QuadriFeatureSet result = model.RunQueryInMemory(taskQuery) as QuadriFeatureSet;
                            RestoreTinSurface(result, calculationBasisId);
                        }
                    }
                }
            }
            return;
        }

        #endregion Get Surface Features

        #region Out

        private unsafe void ClearStaticMembers()
        {
            m_currentGuid = Guid.Empty;

            if (null != m_surfacesByObjectType)
            {
                foreach (var surface in m_surfacesByObjectType)
                {
                    CmAllocator* lines = surface.indexedTriangles;
                    if (lines != null)
                    {
                        NativeModule.delete_memory_block(lines);
                        NativeModule.@delete(lines, 16);
                    }
                }
                m_surfacesByObjectType.Clear();
                m_surfacesByObjectType = null;
                m_materialTypeSetter.Clear();
            }
        }

        #endregion Out

        #region Dispose Members

        /// <summary>
        /// Both paths end in DisposeUnmanagedResources, which has no body, so disposing an instance
        /// frees nothing. The static cache is released only by ClearStaticMembers.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DisposeManagedResources();
                return;
            }
            this.DisposeUnmanagedResources();
        }

        /// <summary>
        /// Seals the base Dispose and suppresses finalization after Dispose(true).
        /// </summary>
        public sealed override void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void DisposeManagedResources()
        {
            this.DisposeUnmanagedResources();
        }
        private void DisposeUnmanagedResources()
        {
        }

        #endregion Dispose Members

        /// <summary>
        /// One cache entry: object type, material type and model id, plus raw pointers to native
        /// allocators that this class does not free itself.
        /// </summary>
        class Surfaces
        {
            public ObjectSection.ObjectTypeType type;
            public int materialType;
            public Guid modelId;
            public unsafe EpNodeAllocator * tinSurfaces;
            public unsafe CmAllocator * indexedTriangles;
        }

    }
}
