/*
 * Finds a task in a model by GUID and loads the features produced by its last execution.
 * GetResultFeaturesFromTask locates the task and passes it to GetResultFeatures. GetResultFeatures
 * reads the last execution's ResultQuery and fetches the matching features through the model's
 * project. A missing task, a task with no executions, or a null result query each give null.
 * Dispose follows the same pattern as the other command strategies but releases nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

using log4net;

using Cyvovo.Core;
using Cyvovo.Core.Math;
using Cyvovo.Core.IO;
using Cyvovo.Core.Exceptions;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Schematics;
using Cyvovo.Novapoint.Schematics.Tasks;
using Cyvovo.Novapoint.Schematics.UpdateModes;
using Cyvovo.Novapoint.Schematics.Symbology;
using Cyvovo.Novapoint.Quantity.Tasks;
using Cyvovo.Novapoint.Quantity.Tasks.VolumeMethod;
using Cyvovo.Novapoint.SpatialClipper;
using Cyvovo.Novapoint.ParameterCloud;
using Cyvovo.Novapoint.CrossSection.Interface;
using Cyvovo.Novapoint.Geometry;

using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Commands.GLOUTPUT;
using Cyvovo.Novapoint.Service.Server.CommandDecorators;
using Cyvovo.Novapoint.Service.Server.CommandDecoratorsForInvoker;
using Cyvovo.Novapoint.Service.Quadri.CommandDecoratorsForInvoker;

using Cyvovo.Novapoint.Service.Commands.Decorators;
using Cyvovo.Novapoint.Service.Commands.Decorators.Invoker;
using Cyvovo.Novapoint.Service.Commands.Decorators.Invoker.Execute;
using Cyvovo.Novapoint.Service.Commands.Decorators.Invoker.Deserialize;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Beldalio.Service.Quadri;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class GetNearestSurfaceBoundaryCommandStrategy : ServerCommandInvokerStrategy, IDisposable
    {
        #region Members
        /// <summary>
        /// Protected, so derived strategies log under this type's logger.
        /// </summary>
        protected ILog m_log;

        public GetNearestSurfaceBoundaryCommandStrategy()
        {
            m_log = LogManager.GetLogger(typeof(GetNearestSurfaceBoundaryCommandStrategy));
        }

        #endregion Members

        #region Get Surface Features

        /// <summary>
        /// Returns null when no task has the given GUID. Otherwise the result comes from
        /// GetResultFeatures.
        /// </summary>
        private QuadriFeatureSet GetResultFeaturesFromTask(Guid taskGUID, QuadriModel model)
        {
            // Locate the requested task.
            QuadriTaskDefinition task = HelperMethods.GetTaskDefinitionById(taskGUID, model);
            if (task == null)
                return null;

            // Get Feature 
            QuadriFeatureSet cutArea = this.GetResultFeatures(task);

            return cutArea;
        }

        /// <summary>
        /// Only the last execution counts. An empty Executions list is checked first, so
        /// LastExecution is never read when there are no runs. The true argument to GetFeatures is
        /// passed through as is.
        /// </summary>
        private QuadriFeatureSet GetResultFeatures(QuadriTaskDefinition taskDefinition)
        {
            QuadriFeatureSet features = null;
            if (taskDefinition.Executions.Count != 0)
            {
                QuadriFeatureQuery queryPath = taskDefinition.LastExecution.ResultQuery;
                if (null != queryPath)
                {
                    features = taskDefinition.Model.Project.GetFeatures(queryPath, true);
                }
            }
            return features;
        }


        #endregion Get Surface Features

        #region Dispose Members

        /// <summary>
        /// Both branches reach DisposeUnmanagedResources, which is empty, so disposing has no
        /// effect beyond suppressing finalization.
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
    }
}
