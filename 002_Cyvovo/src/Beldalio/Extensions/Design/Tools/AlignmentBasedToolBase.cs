/*
 * Base for tools that work from design curves and a reference alignment. A FeatureQueryTool for
 * design curves is added as a sub tool and receives the current model on Enter. That query tool is
 * filled from an AlignmentBasedTaskSerializerBase and written back to it, along with the reference
 * alignment task id and reference line condition. InitializeOptions and StoreOptions mirror each
 * other, so a field added to one needs the matching step in the other.
 */
using log4net;
using Cyvovo.Core;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Core.Model;
using Cyvovo.Beldalio.Core.Modeler;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Core.Utils;
using System.Reflection;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core.Tools.Utilities;
using System.Collections.Generic;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Tools;
using Cyvovo.Core.Tools;

namespace Cyvovo.Beldalio.Extensions.Design.Tools
{
    /// <summary>
    /// Alignment based tool base.
    /// </summary>
    public abstract class AlignmentBasedToolBase : AttachedProjectAndConversionFileToolBase
    {
        private static readonly ILog m_Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Query sub tool that holds the design curve selection; its options carry both the model
        /// and the selection query.
        /// </summary>
        private readonly FeatureQueryTool m_DesignCurves = new FeatureQueryTool("DesignCurves");

        protected AlignmentBasedToolBase(AlignmentBasedToolOptions toolOptions): base(toolOptions)
        {
        }

        protected override void Enter()
        {
            base.Enter();

            var model = Helper.EnsureCurrentModel();
            // Keeps the query tool on the same model the tool works on each time the tool is
            // entered.
            m_DesignCurves.Options.CurrentModel = model;
        }

        protected override bool IsCalculationBasisProcessBased()
        {
            return true;
        }

        protected override void SetupSubTools(IList<ToolBase> subTools)
        {
            base.SetupSubTools(subTools);
            subTools.Add(m_DesignCurves);
        }

        /// <summary>
        /// Hides the base Options with a typed view; the cast relies on the constructor having been
        /// given AlignmentBasedToolOptions.
        /// </summary>
        public new AlignmentBasedToolOptions Options
        {
            get { return (AlignmentBasedToolOptions)base.Options; }
        }

        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            base.InitializeOptions(taskSerializer);

            var model = Helper.EnsureCurrentModel();
            // A serializer of any other kind makes this cast throw InvalidCastException, and the
            // same holds in StoreOptions.
            var alignmentBasedSerializer = (AlignmentBasedTaskSerializerBase)taskSerializer;
            SelectObjectsUtils.ApplyQueryToFeatureQueryToolOptions(alignmentBasedSerializer.DesignCurveSelection, m_DesignCurves.Options, model, Helper.CurrentTaskDefinition);
            Options.ReferenceAlignmentTaskId = alignmentBasedSerializer.ReferenceAlignmentTaskId;
            Options.ReferenceLineFeatureCondition = alignmentBasedSerializer.ReferenceLineCondition;
        }

        protected override void StoreOptions(DesignTaskSerializerBase serializer)
        {
            base.StoreOptions(serializer);

            var alignmentBasedTaskSerializer = (AlignmentBasedTaskSerializerBase)serializer;
            alignmentBasedTaskSerializer.DesignCurveSelection = m_DesignCurves.Options.SelectionQuery;
            alignmentBasedTaskSerializer.ReferenceAlignmentTaskId = Options.ReferenceAlignmentTaskId;
            alignmentBasedTaskSerializer.ReferenceLineCondition = Options.ReferenceLineFeatureCondition;
        }
    }
}
