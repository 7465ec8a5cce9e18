using System;
using System.Collections.Generic;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;


namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    /// <summary>
    /// Base class for tools containing road line references
    /// </summary>
    public abstract class RoadReferencedToolBase : AttachedProjectFileToolBase
    {
        /// <summary>
        /// Default constructor, creates the tool with <see cref="RoadReferenceToolOptions"/> as tool options.
        /// </summary>
        public RoadReferencedToolBase()
            : base(new RoadReferenceToolOptions())
        {
        }

        /// <summary>
        /// Initializes the tool with specified <paramref name="options"/> as tool options.
        /// </summary>
        /// <param name="options">
        /// The specified <see cref="RoadReferenceToolOptions"/> which the tool options will reference.
        /// </param>
        /// <param name="useCompositeTaskDefinitions">
        /// <see langword="true"/> if the tool will use composite task definitions; <see langword="false"/> otherwise.
        /// </param>
        /// <exception cref="System.ArgumentNullException">
        ///     <paramref name="options"/> is null.
        /// </exception>
        protected RoadReferencedToolBase(RoadReferenceToolOptions options, bool useCompositeTaskDefinitions)
            : base(options, useCompositeTaskDefinitions)
        {
            // The base constructor has already received options by the time this check runs.
            if (options == null)
                throw new ArgumentNullException("options");
        }

        /// <summary>
        /// Gets the tool options implemented as an <see cref="RoadReferenceToolOptions"/> object.
        /// </summary>
        public RoadReferenceToolOptions Options
        {
            // The cast holds because every constructor passes a RoadReferenceToolOptions to the
            // base.
            get { return (RoadReferenceToolOptions)base.Options; }
        }

        #region Initializing and storing

        /// <summary>
        /// Called when the tool is entered; sets the current model in the tool options.
        /// </summary>
        protected override void Enter()
        {
            base.Enter();
            // The model is read after base.Enter so the helper is set up by the base tool before
            // it is queried.
            this.Options.CurrentModel = this.Helper.GetCurrentModel();
        }

        /// <summary>
        /// Initializes with empty implementation.
        /// </summary>
        protected override void SetupSubTools(IList<ToolBase> subTools)
        {

        }

        /// <summary>
        /// Initializes the tool options with the parameters in the supplied <paramref name="taskSerializer"/>, 
        /// which is a <see cref="RoadReferencedTaskSerializerBase"/> task serializer.
        /// </summary>
        /// <param name="taskSerializer">
        /// The specified <see cref="RoadReferencedTaskSerializerBase"/> to read task parameters from.
        /// </param>
        /// <remarks>
        /// Does call base, so can be overridden and still re-use the implementation.
        /// </remarks>
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            RoadReferenceToolOptions options = this.Options;
            // Updates are batched between BeginUpdate and EndUpdate so the base options and the
            // road task id are applied as one change.
            options.BeginUpdate();
            base.InitializeOptions(taskSerializer);
            // The cast throws InvalidCastException if the serializer is not a
            // RoadReferencedTaskSerializerBase, so derived tools must pair with a road-referenced
            // serializer.
            RoadReferencedTaskSerializerBase serializer = (RoadReferencedTaskSerializerBase)taskSerializer;
            options.RoadTaskId = serializer.RoadTaskReference;
            options.EndUpdate();
        }
        #endregion

        #region Storing
        /// <summary>
        /// Stores the tool options in the <paramref name="serializer"/>.
        /// </summary>
        /// <param name="serializer">
        /// The specified <see cref="RoadReferencedTaskSerializerBase"/> to write task parameters to.
        /// </param>
        protected override void StoreOptions(DesignTaskSerializerBase serializer)
        {
            // The base options are stored first, then the road task reference is added to the same
            // serializer.
            base.StoreOptions(serializer);
            RoadReferenceToolOptions options = this.Options;
            // As in InitializeOptions, a serializer of another type makes this cast throw.
            RoadReferencedTaskSerializerBase concreteSerializer = (RoadReferencedTaskSerializerBase)serializer;
            concreteSerializer.RoadTaskReference = options.RoadTaskId;
        }
        #endregion

        /// <summary>
        /// Checks if the tool can confirm.
        /// </summary>
        /// <returns><see langword="true"/> if the tool can confirm; <see langword="false"/> if not.</returns>
        protected override bool CanConfirm()
        {
            // A road task id of zero means no road task has been chosen, so confirming stays
            // disabled until one is set.
            return base.CanConfirm() && this.Options.RoadTaskId != 0;
        }

    }
}
