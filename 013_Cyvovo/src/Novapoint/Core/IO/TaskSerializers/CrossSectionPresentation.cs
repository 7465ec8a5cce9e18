using Cyvovo.Core.QuadriModel;
using Cyvovo.Core.QuadriModel.Layers;
using Cyvovo.Core.QuadriModel.Properties;
using Cyvovo.Core.QuadriModel.Tasks;
using Cyvovo.Core.QuadriModel.Templates;
using Cyvovo.Core.QuadriTasks.CreateCrossSections;
using Cyvovo.Novapoint.Core.Scheduling;
using Cyvovo.Novapoint.Core.Scheduling.TaskSerializers;
using System;
using Cyvovo.Core.Scheduling;
using Cyvovo.Core.UnitTransformation;
using Cyvovo.Novapoint.Core.IO.Properties;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    /// <summary>
    /// This task type keeps its display strings in TaskTypeCaption and TaskTypeDescription, which
    /// are resolved once, when the type initializes. Code that reads a static Name field will not
    /// find one here.
    /// </summary>
    public class CrossSectionPresentation : TaskSerializerInfo
    {
        #region Public Declarations ===============================================================
        
        /// <summary>
        /// The display name task.
        /// </summary>
        public static readonly string TaskTypeCaption = Resources.CrossSectionPresentation_TaskTypeCaption;

        /// <summary>
        /// The description of the task
        /// </summary>
        public static readonly string TaskTypeDescription = Resources.CrossSectionPresentation_TaskTypeDescription;

        #endregion

        #region Constructors ======================================================================
        /// <summary>
        /// Initializes a new instance of the <see cref="CrossSectionPresentation" /> class
        /// </summary>
        public CrossSectionPresentation()
        {
            // Set the initial guid for the task ..
            guid = new Guid("{7DF60708-FE86-41C5-8121-DF23DE91C82F}");

            // Set the name and desc..
            name = TaskTypeCaption;
            // This constructor sets only identity and display text.
            description = TaskTypeDescription;
        }
        #endregion
    }
}
