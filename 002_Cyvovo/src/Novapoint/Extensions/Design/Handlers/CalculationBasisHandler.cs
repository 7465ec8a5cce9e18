/*
 * Keeps two feature query tools, one for the calculation basis and one for illustration objects,
 * and moves their selection queries between a serializer and the tools' options. The owner adds
 * both tools to its sub-tool list with SetupSubTools, points them at a model with InitializeModel,
 * loads saved queries into their options with InitializeOptions and writes the current queries
 * back with StoreOptions. Every method handles both tools together, calculation basis first.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using Cyvovo.Novapoint.Core.PresentAs;
using TaskPerformerHelper = Cyvovo.Novapoint.Core.TaskPerformerHelper;

namespace Cyvovo.Novapoint.Extensions.Design.Handlers
{
    internal class CalculationBasisHandler
    {
        public CalculationBasisHandler(bool processedBaseCalcBasis)
        {
            // The constructor flag picks the task property type of the calculation-basis query:
            // ProcessedBase when true, DesignSolution otherwise. The illustration query is built
            // from its name alone.
            CalcBasisQueryTool = new FeatureQueryTool("CalcBasis", false, processedBaseCalcBasis ? TaskPropertyType.ProcessedBase : TaskPropertyType.DesignSolution);
            IllustrationObjectsQueryTool = new FeatureQueryTool("IllustrationObjects");
        }

        public FeatureQueryTool CalcBasisQueryTool { get; }

        public FeatureQueryTool IllustrationObjectsQueryTool { get; }

        public void SetupSubTools(IList<ToolBase> subToolList)
        {
            if (subToolList == null) throw new ArgumentNullException(nameof(subToolList));

            // Both tools are appended to the caller's list, so calling this twice adds each tool
            // twice.
            subToolList.Add(CalcBasisQueryTool);
            subToolList.Add(IllustrationObjectsQueryTool);
        }
        
        public void InitializeModel(QuadriModel model, bool readOnly)
        {
            // Model and read-only flag are set identically on both option sets so the two queries
            // work against the same model.
            CalcBasisQueryTool.Options.CurrentModel = model;
            CalcBasisQueryTool.Options.ReadOnly = readOnly;
            IllustrationObjectsQueryTool.Options.CurrentModel = model;
            IllustrationObjectsQueryTool.Options.ReadOnly = readOnly;
        }
        
        public void InitializeOptions(ICalculationBasisSerializer serializer, TaskPerformerHelper helper)
        {
            if (serializer == null) throw new ArgumentNullException(nameof(serializer));
            if (helper == null) throw new ArgumentNullException(nameof(helper));

            // Each saved query is applied against the model returned by EnsureCurrentModel and the
            // helper's current task definition.
            SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(serializer.CalculationBasisSelection, CalcBasisQueryTool.Options,
                helper.EnsureCurrentModel(), helper.CurrentTaskDefinition);
            SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(serializer.IllustrationObjectSelection, IllustrationObjectsQueryTool.Options,
                helper.EnsureCurrentModel(), helper.CurrentTaskDefinition);
        }

        public void StoreOptions(ICalculationBasisSerializer serializer)
        {
            if (serializer == null) throw new ArgumentNullException(nameof(serializer));

            // Reverse of InitializeOptions: each tool's current selection query is copied back
            // onto the serializer.
            serializer.CalculationBasisSelection = CalcBasisQueryTool.Options.SelectionQuery;
            serializer.IllustrationObjectSelection = IllustrationObjectsQueryTool.Options.SelectionQuery;
        }
    }
}
