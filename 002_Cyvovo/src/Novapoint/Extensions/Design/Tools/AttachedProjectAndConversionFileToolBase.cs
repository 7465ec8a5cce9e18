/*
 * Adds conversion-file handling on top of the calculation-basis and project-file tool base. A
 * ConversionFileHandler is built from the options' ConversionFiles in the constructor. It loads
 * its options after the base classes on initialize, and stores them after the base classes on
 * store. Both steps cast the serializer to IConversionFileSerializer, so a derived tool's
 * serializer must implement that interface.
 */
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Handlers;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public abstract class AttachedProjectAndConversionFileToolBase : CalcBasisAndProjectFileToolBase
    {
        readonly ConversionFileHandler m_ConversionFileHandler;

        protected AttachedProjectAndConversionFileToolBase(AttachedProjectAndConversionFileToolOptions toolOptions,
            bool useCompositeTaskDefinitions)
            : base(toolOptions, useCompositeTaskDefinitions)
        {
            // The handler is built once, from the ConversionFiles the options object holds at
            // construction time.
            m_ConversionFileHandler = new ConversionFileHandler(toolOptions.ConversionFiles);
        }

        /// <summary>
        /// Defaults to no composite task definitions.
        /// </summary>
        protected AttachedProjectAndConversionFileToolBase(AttachedProjectAndConversionFileToolOptions toolOptions)
            : this(toolOptions, false)
        { }

        public new AttachedProjectAndConversionFileToolOptions Options { get { return ((AttachedProjectAndConversionFileToolOptions)(base.Options)); } }

        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            // Base loading and conversion-file loading share one BeginUpdate/EndUpdate bracket on
            // the options.
            Options.BeginUpdate();
            base.InitializeOptions(taskSerializer);
            m_ConversionFileHandler.InitializeOptions((IConversionFileSerializer)taskSerializer);
            Options.EndUpdate();
        }

        protected override void StoreOptions(DesignTaskSerializerBase serializer)
        {
            base.StoreOptions(serializer);
            m_ConversionFileHandler.StoreOptions((IConversionFileSerializer)serializer);
        }
    }
}
