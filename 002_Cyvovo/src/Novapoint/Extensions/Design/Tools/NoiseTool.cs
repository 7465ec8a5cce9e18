/*
 * Connects the noise tool to the shared calculation-basis and project-file tool base, using
 * NoiseToolOptions and NoiseTaskSerializer. Construction registers a NoiseOpener with the task
 * performer registry and re-reads attributes whenever the calculation basis query options change.
 * Confirming runs Validate and, on success, SetAttributes before the base confirmation. Storing
 * and loading options defer to the base class.
 */
using Cyvovo.Novapoint.Extensions.Design.TaskPerformers;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Core.Tools;
using System;

namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    public class NoiseTool : CalcBasisAndProjectFileToolBase
    {
        private readonly NoiseOpener m_Opener;
        #region Constructor and Destructor

        public NoiseTool()
            : base(new NoiseToolOptions())
        {
            m_Opener = new NoiseOpener();
            Novapoint.TaskPerformerRegistry.Register(m_Opener);

            CalculationBasisHandler.CalcBasisQueryTool.Options.Changed += CalcBasisOptions_Changed;

            GetAttributes();

        }

        private void CalcBasisOptions_Changed(object sender, EventArgs e)
        {
            GetAttributes();
        }

        /// <summary>
        /// Validate returns true, so this always reaches SetAttributes and base.Confirm; the else
        /// branch sets doConfirm to false for a failed check.
        /// </summary>
        protected override void Confirm(ref bool doConfirm)
        {
            if (Validate())
            {
                SetAttributes();
                base.Confirm(ref doConfirm);
            }
            else
            {
                doConfirm = false;
            }
        }

        private bool Validate()
        {
            return true;
        }

        protected override bool CanConfirm()
        {
            return base.CanConfirm();
        }

        private void GetAttributes()
        {
        }

        public void SetAttributes()
        {
        }

        #endregion

        public NoiseToolOptions Options { get { return (NoiseToolOptions)base.Options; } }

        #region Get/SetToolOptions
        /// <summary>
        /// The cast requires a NoiseTaskSerializer and throws InvalidCastException for any other
        /// type. EndUpdate runs in finally, so it stays paired with BeginUpdate even if the base
        /// load throws.
        /// </summary>
        protected override void InitializeOptions(TaskSerializerBase taskSerializer)
        {
            NoiseToolOptions toolOptions = Options;
            NoiseTaskSerializer serializer = (NoiseTaskSerializer)taskSerializer;

            toolOptions.BeginUpdate();
            try
            {
                base.InitializeOptions(taskSerializer);
            }
            finally
            {
                toolOptions.EndUpdate();
            }
        }

        protected override void StoreOptions(DesignTaskSerializerBase serializer)
        {
            NoiseTaskSerializer taskSerializer = (NoiseTaskSerializer)serializer;
            NoiseToolOptions toolOptions = Options;

            base.StoreOptions(serializer);
        }

        #endregion

        #region AttachedProject

        protected override TaskSerializerBase CreateTaskSerializer()
        {
            return new NoiseTaskSerializer();
        }

        /// <summary>
        /// Returning false reports to the base class that the calculation basis is not process
        /// based.
        /// </summary>
        protected override bool IsCalculationBasisProcessBased()
        {
            return false;
        }

        #endregion

        private static readonly log4net.ILog m_Log =
                    log4net.LogManager.GetLogger(
                      System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    };
}
