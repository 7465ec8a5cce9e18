using System;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core {

    /// <summary>
    /// Serializer that can create and initialize a <see cref="QuadriTaskDefinition"/>. The
    /// generic task serializer uses all available configuration
    /// found in <see cref="ITaskPerformerRegistry"/>.
    /// </summary>
    /// <example>Minimal example creating necessary files for <see cref="QuadriModel"/>.
    /// <code>
    /// 
    /// //Usage of serializer
    /// using ( GenericTaskSerializer serializer = new GenericTaskSerializer( "taskTypeTag", "c:\\triplates.qsrc" ) ) {
    /// 
    ///     serializer.Initialize();
    ///     serializer.SaveMasterLocation();
    ///     serializer.Commit();
    ///     
    /// }
    /// 
    /// </code>
    /// </example>
    public sealed class GenericTaskSerializer : TaskSerializerBase {

        /// <summary>
        /// Creates a new instance of <code>QuadriTaskSerializer</code>.
        /// </summary>
        /// <param name="definition">
        ///   <see cref="TaskTypeDefinition"/>.
        /// </param>
        /// <param name="modelDirectory">Directory to create files in</param>
        public GenericTaskSerializer(TaskTypeDefinition definition, string modelDirectory)
            : base(definition, modelDirectory) {
        }

        /// <summary>
        /// Creates a new instance of <code>QuadriTaskSerializer</code>.
        /// </summary>
        /// <param name="taskTypeTag">Identifies the TaskTypeDefinition to use when creating <see cref="QuadriTaskDefinition"/>.</param>
        /// <exception cref="ArgumentNullException">'modelFileName' or 'taskTypeTag' is null.</exception>
        /// <exception cref="ArgumentException">taskTypeTag could not be identified.</exception>
        public GenericTaskSerializer(string taskTypeTag)
            : base(EnsureTaskTypeDefinition(taskTypeTag)) {
        }

        /// <summary>
        /// Creates a new instance of <code>GenericTaskSerializer</code>.
        /// </summary>
        /// <param name="taskTypeDefinition"><see cref="TaskTypeDefinition"/> </param>
        public GenericTaskSerializer(TaskTypeDefinition taskTypeDefinition)
            : base(taskTypeDefinition) {

        }

        /// <summary>
        /// Identify a plugin or the generic task plugin from the <paramref name="taskTypeTag"/>.
        /// </summary>
        /// <param name="taskTypeTag">Task type tag to identify.</param>
        /// <returns>The loaded plugin with <paramref name="taskTypeTag"/> identifier or null.</returns>
        /// <exception cref="ArgumentNullException">When <paramref name="taskTypeTag"/> is null.</exception>
        public static TaskTypeDefinition FindTaskTypeDefinition(string taskTypeTag) {

            // A null tag fails before the static registry is touched.
            if (null == taskTypeTag) {
                throw new ArgumentNullException("taskTypeTag");
            }

            // The registry comes from static configuration and must be set up before any lookup.
            ITaskPerformerRegistry registry = QuadriModel.ConfigurationParams.TaskPerformerRegistry;

            if (null == registry) {
                // A missing registry throws, while an unknown tag returns null. Callers can tell
                // the two cases apart.
                throw new InvalidOperationException("No ITaskPerformerRegistry found.");
            }

            return registry.FindTaskTypeDefinition(taskTypeTag);
        }

        /// <summary>
        /// Tries to create a GenericTaskSerializer and initialize it from a taskdefinition.
        /// </summary>
        /// <param name="taskDefinition">The taskdefinition to initialize the serializer from.</param>
        /// <returns>The serializer if a tasktype could be defined for the taskdefinitions
        /// TaskTypeTag. Otherwise null.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="taskDefinition"/> is <b>null</b>.</exception>
        /// <exception cref="ArgumentException">TaskTypeTag could not be identified.</exception>
        public static GenericTaskSerializer TryCreateAndInitialize(QuadriTaskDefinition taskDefinition) {
            if (null == taskDefinition) {
                throw new ArgumentNullException("taskDefinition");
            }

            GenericTaskSerializer serializer;
            TaskTypeDefinition taskTypeDefinition = FindTaskTypeDefinition(taskDefinition.TaskTypeTag);
            // An unregistered tag yields null rather than an exception, unlike the string
            // constructor.
            if (null == taskTypeDefinition) {
                return null;
            }

            serializer = new GenericTaskSerializer(taskTypeDefinition);
            // The serializer starts from the existing definition's data instead of a blank one.
            serializer.InitializeNormal(taskDefinition);

            return serializer;
        }

        /// <summary>
        /// Method for base class to implement to ensure that
        /// an explicit <see cref="TaskTypeDefinition"/> has been loaded.
        /// </summary>
        /// <returns>The successfully loaded <see cref="TaskTypeDefinition"/>.</returns>
        protected sealed override TaskTypeDefinition InitializeDefinition() {
            // Every constructor hands the base a definition. This override throws if it is ever
            // reached.
            throw new InvalidOperationException("InitializeDefinition should never be called.");
        }

        /// <summary>
        /// Static so it can run in the constructor initializer. It throws ArgumentException for an
        /// unknown tag, so the base never receives null.
        /// </summary>
        private static TaskTypeDefinition EnsureTaskTypeDefinition(string taskTypeTag) {
            TaskTypeDefinition ttd = FindTaskTypeDefinition(taskTypeTag);
            if (null == ttd) {
                throw new ArgumentException(string.Format("TaskTypeDefinition with Tag '{0}' not found.", taskTypeTag));
            }

            return ttd;
        }
    }
}
