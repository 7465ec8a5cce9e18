using System;
using log4net;
using Cyvovo.Core.Tools;
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Extensions.Design.Tools;
using Cyvovo.Beldalio.Core.IO;
using Cyvovo.Novapoint.Extensions.Design.Tools.UI;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Extensions.Design.Misc;
using Cyvovo.Novapoint.Extensions.Design.Tools;

namespace Cyvovo.Beldalio.Extensions.Design.Misc
{
    /// <summary>
    /// Defines a utility for upgrading a unique id of an existing instance of a
    /// 3d model task using a template file.
    /// </summary>
    public class ConversionFileUpgradeUtility : UpgradeFromTemplateUtilityBase
    {
        #region Private Member Variables

        /// <summary>
        /// The logger is named after the declaring type.
        /// </summary>
        private static readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private string m_ExistingFileToGetInput;
        private string m_ExistingFileToMakeResult;
        #endregion Private Member Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="ConversionFileUpgradeUtility"/>.
        /// </summary>
        /// <param name="toolOptions">The <see cref="ToolOptions"/> object to use during
        /// upgrade templates.
        /// <para>
        /// It is expected that this instance has a reference to a <see cref="ConversionFileToolOptions"/>
        /// object in it, that can also be initialized (through this instance) from a template.
        /// </para>
        /// </param>
        /// <param name="templateTaskSerializer">The <see cref="Cyvovo.Beldalio.Core.TaskSerializerBase"/> object.
        /// <para>
        /// It is expected that this instance has a reference to a <see cref="Cyvovo.Beldalio.Core.IO.IConversionFileSerializer"/>,
        /// so our tool options object can be initialized from a template file.
        /// </para>
        /// </param>
        /// <param name="model">The <see cref="Cyvovo.Novapoint.Core.QuadriModel"/> object.</param>
        /// <exception cref="ArgumentException">
        /// <para>
        /// <paramref name="templateTaskSerializer"/> doesn't implement the
        /// <see cref="Cyvovo.Beldalio.Core.IO.IConversionFileSerializer" />
        /// interface.
        /// </para>
        /// <para>-or -</para>
        /// <para>
        /// <paramref name="toolOptions"/> doesn't implement the
        /// <see cref="Cyvovo.Beldalio.Extensions.Design.Tools.IConversionFileContainer"/>
        /// interface.
        /// </para>
        /// </exception>
        public ConversionFileUpgradeUtility(
            ToolOptions toolOptions, TaskSerializerBase templateTaskSerializer, QuadriModel model) :
            base(toolOptions, templateTaskSerializer, model)
        {
            // Both checks run after the base constructor, so the base has already seen the
            // arguments when these throw.
            ConversionFileSerializer = templateTaskSerializer as IConversionFileSerializer;
            if (ConversionFileSerializer == null)
                throw new ArgumentException(
                    $@"Task Serializer doesn't implement the {nameof(IConversionFileSerializer)} interface.",
                    nameof(templateTaskSerializer));

            IConversionFileContainer container = toolOptions as IConversionFileContainer;
            if (container == null)
                throw new ArgumentException(
                    $@"ToolOptions doesn't implement the {nameof(IConversionFileContainer)} interface.",
                    nameof(toolOptions));

            // The container must supply non-null tool options, because every override below uses
            // them without a check.
            ConversionFileToolOptions = container.ConversionFileToolOptions;
            if (ConversionFileToolOptions == null)
                throw new ArgumentException(
                    $@"ToolOptions doesn't provide a {nameof(ConversionFileToolOptions)}.",
                    nameof(toolOptions));
        }
        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// The <see cref="ConversionFileToolOptions"/> used in the tool options object.
        /// </summary>
        public ConversionFileToolOptions ConversionFileToolOptions { get; }

        /// <summary>
        /// The <see cref="Cyvovo.Beldalio.Core.IO.IConversionFileSerializer"/> object that
        /// we will be retrieving template values.
        /// </summary>
        public IConversionFileSerializer ConversionFileSerializer { get; }
        #endregion Public Properties

        #region Protected Methods

        /// <inheritdoc cref="UpgradeFromTemplateUtilityBase.BackupExistingValues"/>
        protected override void BackupExistingValues()
        {
            // Keeps both file names so a failed template read can restore them.
            m_ExistingFileToGetInput = ConversionFileToolOptions.ConversionFileToGetInput;
            m_ExistingFileToMakeResult = ConversionFileToolOptions.ConversionFileToMakeResult;
            
        }

        /// <inheritdoc cref="UpgradeFromTemplateUtilityBase.RollbackExistingValues"/>
        protected override void RollbackExistingValues()
        {
            // Each update is wrapped in BeginUpdate and EndUpdate, and EndUpdate runs even if a
            // setter throws, so the two names change as one batch.
            ConversionFileToolOptions.BeginUpdate();
            try
            {
                ConversionFileToolOptions.ConversionFileToGetInput = m_ExistingFileToGetInput;
                ConversionFileToolOptions.ConversionFileToMakeResult = m_ExistingFileToMakeResult;
            }
            finally
            {
                ConversionFileToolOptions.EndUpdate();
            }
        }

        /// <inheritdoc cref="UpgradeFromTemplateUtilityBase.ReadFromTemplate"/>
        protected override void ReadFromTemplate()
        {
            ConversionFileToolOptions.BeginUpdate();
            try
            {
                // Both names are taken from the template as they are, including null or empty
                // values.
                ConversionFileToolOptions.ConversionFileToGetInput = ConversionFileSerializer.ConversionFileToGetInput;
                ConversionFileToolOptions.ConversionFileToMakeResult = ConversionFileSerializer.ConversionFileToMakeResult;

                m_Log.Info($"Conversion Files read from template [FileToMakeResult:'{ConversionFileToolOptions.ConversionFileToMakeResult}', "+
                    $"FileToGetInput:'{ConversionFileToolOptions.ConversionFileToGetInput}']");
            }
            finally
            {
                ConversionFileToolOptions.EndUpdate();
            }
        }
        #endregion Protected Methods
    }
}
