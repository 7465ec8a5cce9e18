using System;
using Cyvovo.Core.QuadriModel;
using Cyvovo.Core.QuadriModel.Tasks;
using Cyvovo.Novapoint.Core.Quadri.Properties.Serialization;
using Cyvovo.Novapoint.Core.Scheduling;
using Cyvovo.Novapoint.Core.Scheduling.TaskSerializers;
using Cyvovo.Core.UnitTransformation;

namespace Cyvovo.Novapoint.Core.IO.TaskSerializers
{
    #region Production/m20141421/v1.101
    /// <summary>
    /// Task serializer for the ConnectedTrenchTask task.
    /// </summary>
    public class ConnectedTrenchTask : TaskSerializerInfo
    {
        #region Constructors ======================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectedTrenchTask" /> class
        /// </summary>
        public ConnectedTrenchTask()
        {
            // Set the initial guid for the task..
            guid = new System.Guid("{ECC0B49F-816F-4bfe-9816-158F69DF707F}");

            // Set the name and desc..
            name = "Connected Trench";
            // These are fixed English literals. ConnectedTrenchTasks uses the same name, so the
            // guid is what distinguishes the two types.
            description = "Connected trench task";
        }

        #endregion
    }
    #endregion Production/m20141421/v1.101

    #region Production/m20141434/v1.101_0
    /// <summary>
    /// Task serializer for the ConnectedTrenchTasks task.
    /// </summary>
    public class ConnectedTrenchTasks : CompositeTaskSerializerInfo
    {
        #region Constructors ======================================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectedTrenchTasks" /> class
        /// </summary>
        public ConnectedTrenchTasks()
        {
            // Set the initial guid for the Composite task..
            guid = new System.Guid("{2FCBF6BA-4381-4527-85A3-7FEC66843BBC}");

            // Set the name and desc..
            name = "Connected Trench";
            // This composite task type shares the "Connected Trench" name with
            // ConnectedTrenchTask. Its guid must stay distinct from that one.
            description = "Connected trench tasks";
        }

        #endregion
    }
    #endregion Production/m20141434/v1.101_0
}
