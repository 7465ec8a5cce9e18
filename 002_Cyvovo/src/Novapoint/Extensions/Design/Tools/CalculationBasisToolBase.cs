/*
 * Two tool bases share calculation-basis handling through a CalculationBasisHandler.
 * CalcBasisAndProjectFileToolBase layers it on attached project-file handling, while
 * CalculationBasisToolBase uses it alone on DesignToolBase. In both, the handler is null until
 * SetupSubTools creates it, and Enter, InitializeOptions and StoreOptions all call it. Subclasses
 * pick the handler's mode through IsCalculationBasisProcessBased. Serializers are cast to
 * ICalculationBasisSerializer, so the task serializer must implement that interface.
 */
using System.Collections.Generic;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Handlers;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public abstract class CalcBasisAndProjectFileToolBase : AttachedProjectFileToolBase
    {
        /// <summary>
        /// The returned value is passed to the handler's constructor in SetupSubTools.
        /// </summary>
        protected abstract bool IsCalculationBasisProcessBased();

        protected CalcBasisAndProjectFileToolBase(AttachedProjectFileToolOptions toolOptions, bool useCompositeTaskDefinitions) 
            : base(toolOptions, useCompositeTaskDefinitions)
        { }

        protected CalcBasisAndProjectFileToolBase(AttachedProjectFileToolOptions toolOptions) : base(toolOptions)
        { }

        protected override void Enter()
        {
            base.Enter();
            // The flag is true only when activation arguments exist and carry RedoOnly; a null
            // CurrentActivationArgs yields false.
            CalculationBasisHandler.InitializeModel(Helper.EnsureCurrentModel(), CurrentActivationArgs?.SpecialModes.HasFlag(SpecialModes.RedoOnly) == true);
        }
        
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            // Project-file options load first, then calculation-basis options.
            base.InitializeOptions(taskSerializer);

            CalculationBasisHandler.InitializeOptions((ICalculationBasisSerializer)taskSerializer, Helper);
        }

        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            // A new handler is created on each call and hands the subtool list to its own
            // SetupSubTools.
            CalculationBasisHandler = new CalculationBasisHandler(IsCalculationBasisProcessBased());
            CalculationBasisHandler.SetupSubTools(subTools);
        }

        protected override void StoreOptions(DesignTaskSerializerBase serializer)
        {
            // Project-file options are stored before calculation-basis options, mirroring the load
            // order.
            base.StoreOptions(serializer);
            CalculationBasisHandler.StoreOptions((ICalculationBasisSerializer)serializer);
        }

        /// <summary>
        /// Null until SetupSubTools runs.
        /// </summary>
        internal CalculationBasisHandler CalculationBasisHandler { get; private set; }
    }

    public abstract class CalculationBasisToolBase : DesignToolBase
    {
        /// <summary>
        /// Null until SetupSubTools runs.
        /// </summary>
        internal CalculationBasisHandler m_CalculationBasisHandler;

        protected abstract bool IsCalculationBasisProcessBased();

        protected CalculationBasisToolBase()
        {
        }

        protected CalculationBasisToolBase(ToolOptions options) : base(options)
        { }

        protected CalculationBasisToolBase(ToolOptions toolOptions, bool useCompositeTaskDefinitions) : base(toolOptions, useCompositeTaskDefinitions)
        { }

        protected override void Enter()
        {
            base.Enter();
            m_CalculationBasisHandler.InitializeModel(Helper.EnsureCurrentModel(), CurrentActivationArgs?.SpecialModes.HasFlag(SpecialModes.RedoOnly) == true);
        }

        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            if (taskSerializer == null) throw new System.ArgumentNullException("taskSerializer");
            // Options come only from the calculation-basis serializer here.
            m_CalculationBasisHandler.InitializeOptions((ICalculationBasisSerializer)taskSerializer, Helper);
        }

        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            m_CalculationBasisHandler = new CalculationBasisHandler(IsCalculationBasisProcessBased());
            m_CalculationBasisHandler.SetupSubTools(subTools);
        }

        protected override void StoreOptions(DesignTaskSerializerBase serializer)
        {
            if (serializer == null) throw new System.ArgumentNullException("serializer");
            // Null is rejected before the cast, so a missing serializer throws
            // ArgumentNullException rather than a null reference.
            m_CalculationBasisHandler.StoreOptions((ICalculationBasisSerializer)serializer);        
        }
    }
}
