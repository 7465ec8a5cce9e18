/*
 * Holds the alignment task settings read from a template, so that an existing alignment task can
 * be upgraded from it. Both constructors lead to one initializer, which requires an
 * AlignmentTaskSerializer and wraps it in a creator and a TaskTemplateHelper. The apply methods
 * snapshot the current settings, ask the helper to select a template, and restore the snapshot if
 * selection fails. ReadFromTemplate copies the serializer's values into the working fields, which
 * the public properties expose. The working fields and the backup fields are shared by the read,
 * backup and rollback steps.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Tasks;
using Cyvovo.Novapoint.Properties;
using Cyvovo.Core.Templates;
using Cyvovo.Core.Application;
using Cyvovo.Core.Log;
using Cyvovo.Beldalio.TaskUpgrading;

namespace Cyvovo.Novapoint.TaskUpgrading
{
    /// <summary>
    /// Summary description for AlignmentTaskUpgradeFromTemplateUtil.
    /// Responsible for creating the temporary task controler using the information from template file.
    /// </summary>
    internal class AlignmentTaskUpgradeFromTemplateUtil : TaskUpgradeFromTemplateUtil
    {
        #region Local Vars

        //TemplateTaskSerializer
        private string m_ExistingFeatureTemplateFile;
        /// <summary>
        /// Each m_Existing* field is the backup of the matching working field, written by
        /// BackupExistingValues and read back by RollbackExistingValues.
        /// </summary>
        private int[] m_ExistingPossibleFeatureTypeIds;
        private int m_ExistingOutFeatureTypeId;
        private AlignmentTaskSerializer.CreationModes m_ExistingCreationMode;
        private string m_ExistingPhase;
        private string m_ExistingQuadriXmlTemplateFile;
        /// <summary>
        /// Working values, filled by ReadFromTemplate from the template serializer.
        /// </summary>
        private string m_FeatureTemplateFile;
        private int[] m_PossibleFeatureTypeIds;
        private int m_OutFeatureTypeID;
        private AlignmentTaskSerializer.CreationModes m_CreationMode;
        private string m_Phase;
        private string m_QuadriXmlTemplateFile;
        //IConversionFileSerializer
        private string m_ExistingFileToGetInput;
        private string m_ExistingFileToMakeResult;
        private string m_ConversionFileToGetInput;
        private string m_ConversionFileToMakeResult;

        /// <summary>
        /// Both references point to the same serializer object, cast once to each type during
        /// initialization.
        /// </summary>
        private IConversionFileSerializer m_ConversionFileSerializer;
        public AlignmentTaskSerializer m_TemplateTaskSerializer;
        private TaskTemplateHelper m_TaskTemplateHelper;

        #endregion Local Vars

        #region Log

        /// <summary>
        /// Static logger named after the declaring type, shared by all instances.
        /// </summary>
        private static readonly log4net.ILog m_Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Log

		#region c'tors

		/// <summary>
		/// Create new TaskUpgradeFromTemplateUtil
		/// </summary>
		/// <param name="templateTaskSerializer"></param>
        /// <param name="model"></param>
		public AlignmentTaskUpgradeFromTemplateUtil(TaskSerializerBase templateTaskSerializer, QuadriModel model)
		{
			// The serializer must be an AlignmentTaskSerializer, or initialization throws
			// ArgumentException.
			InitializeAlignmentTaskUpgradeFromTemplateUtil(templateTaskSerializer, model);
		}

		/// <summary>
		/// Create new TaskUpgradeFromTemplateUtil
		/// </summary>
		/// <param name="alignmentTaskDefinition"></param>
		public AlignmentTaskUpgradeFromTemplateUtil(QuadriTaskDefinition alignmentTaskDefinition)
		{
			// Builds a temporary alignment serializer from the task's last execution and uses it
			// as the template serializer.
			QuadriModel model = alignmentTaskDefinition.Model;
			AlignmentTaskSerializer alignmentTaskSerializer = new AlignmentTaskSerializer();
			alignmentTaskSerializer.InitializeTemporary(alignmentTaskDefinition.LastExecution);

			InitializeAlignmentTaskUpgradeFromTemplateUtil(alignmentTaskSerializer, model);
		}

		/// <summary>
		/// Called by both constructors; until it runs, every field, including m_TaskTemplateHelper,
		/// is null.
		/// </summary>
		public void InitializeAlignmentTaskUpgradeFromTemplateUtil(TaskSerializerBase templateTaskSerializer, QuadriModel model)
		{
			// The type check runs before any field is set, so a wrong serializer type leaves the
			// object unconfigured.
			if (templateTaskSerializer is AlignmentTaskSerializer == false)
				throw new ArgumentException("Template Task Serializer is not of type AlignmentTaskSerializer", "templateTaskSerializer");

			// The as cast yields null if the serializer does not implement
			// IConversionFileSerializer; the ConversionFile* properties and ReadFromTemplate then
			// dereference it.
			m_ConversionFileSerializer = templateTaskSerializer as IConversionFileSerializer;
	        m_TemplateTaskSerializer = templateTaskSerializer as AlignmentTaskSerializer;

            // The creator receives the model, the serializer and this utility itself.
            UpgradeFromTemplateTaskCreator creator = new UpgradeFromTemplateTaskCreator(
				model,
				m_TemplateTaskSerializer,
				this
				);

			// The filter delegate passed to the helper returns false for every template it is
			// given.
			m_TaskTemplateHelper = new TaskTemplateHelper(creator, delegate(Template template) { return false;});
		}

		#endregion

        /// <summary>
        /// Takes the backup before selection, so that if SelectDefaultTemplate returns false the
        /// working fields go back to their values from before the call.
        /// </summary>
        public bool ApplyFromDefaultTemplate()
        {
            BackupExistingValues();
            if (m_TaskTemplateHelper.SelectDefaultTemplate())
                return true;
            RollbackExistingValues();

            return false;
        }

        /// <summary>
        /// Works like ApplyFromDefaultTemplate but with an explicit template; null throws before
        /// any state is touched.
        /// </summary>
        public bool ApplyFromTemplate(Template taskTemplate)
        {
            if (taskTemplate == null)
                throw new ArgumentNullException("taskTemplate");

             BackupExistingValues();
            if (m_TaskTemplateHelper.SelectTemplate(taskTemplate))
                return true;
            RollbackExistingValues();

            return false;
        }

        #region TaskUpgradeFromTemplateUtil

        /// <summary>
        /// Explicit interface implementation, so it can be called only through a
        /// TaskUpgradeFromTemplateUtil reference.
        /// </summary>
        void TaskUpgradeFromTemplateUtil.ReadFromTemplate()
        {
            AlignmentTaskSerializer templTaskSerializer = this.TemplateTaskSerializer;

            m_ConversionFileToGetInput = ConversionFileSerializer.ConversionFileToGetInput;
            m_ConversionFileToMakeResult = ConversionFileSerializer.ConversionFileToMakeResult;

            m_FeatureTemplateFile = templTaskSerializer.QuadriXmlTemplateFile;
            // ToArray gives the utility its own array, so later changes to the serializer's
            // collection do not reach it; a null collection stays null.
            m_PossibleFeatureTypeIds = (templTaskSerializer.PossibleFeatureTypeIds == null) ? null : templTaskSerializer.PossibleFeatureTypeIds.ToArray();
            m_OutFeatureTypeID = templTaskSerializer.OutputFeatureTypeId;
            m_CreationMode = templTaskSerializer.CreationMode;
            m_Phase = templTaskSerializer.Phase;
            m_QuadriXmlTemplateFile = templTaskSerializer.QuadriXmlTemplateFile;
        }

        /// <summary>
        /// Copies references only; the arrays are shared with the working fields, not duplicated.
        /// </summary>
        protected void BackupExistingValues()
        {
            m_ExistingFileToGetInput = m_ConversionFileToGetInput;
            m_ExistingFileToMakeResult = m_ConversionFileToMakeResult;
            m_ExistingFeatureTemplateFile = m_FeatureTemplateFile;
            m_ExistingOutFeatureTypeId = m_OutFeatureTypeID;
            m_ExistingPossibleFeatureTypeIds = m_PossibleFeatureTypeIds;
            m_ExistingCreationMode = m_CreationMode;
            m_ExistingPhase = m_Phase;
            m_ExistingQuadriXmlTemplateFile = m_QuadriXmlTemplateFile;
        }

        /// <summary>
        /// Reverses BackupExistingValues field for field; called after BackupExistingValues, it
        /// restores the values from before the failed selection.
        /// </summary>
        protected void RollbackExistingValues()
        {
            m_ConversionFileToGetInput = m_ExistingFileToGetInput;
            m_ConversionFileToMakeResult = m_ExistingFileToMakeResult;
            m_FeatureTemplateFile = m_ExistingFeatureTemplateFile;
            m_OutFeatureTypeID = m_ExistingOutFeatureTypeId;
            m_PossibleFeatureTypeIds = m_ExistingPossibleFeatureTypeIds;
            m_CreationMode = m_ExistingCreationMode;
            m_Phase = m_ExistingPhase;
            m_QuadriXmlTemplateFile = m_ExistingQuadriXmlTemplateFile;
        }

        #endregion TaskUpgradeFromTemplateUtil

        #region Public Properties

        /// <summary>
        /// Gets the Template Manager.
        /// </summary>
        public TemplateManager TemplateManager
        {
            get
            {
                // Fails if the helper is null, which happens only when initialization did not
                // complete.
                return m_TaskTemplateHelper.TemplateManager;
            }
        }

        /// <summary>
        /// Gets The ConversionFile Serializer.
        /// </summary>
        private IConversionFileSerializer ConversionFileSerializer
        {
            get
            {
                return m_ConversionFileSerializer;
            }
        }

        /// <summary>
        /// Gets The Task Serializer associated with the temaplate for the task.
        /// </summary>
        public AlignmentTaskSerializer TemplateTaskSerializer
        {
            get
            {
                return m_TemplateTaskSerializer;
            }
        }

        /// <summary>
        /// Gets the Creation Mode
        /// </summary>
        public AlignmentTaskSerializer.CreationModes CreationMode
        {
            get
            {
                return m_CreationMode;
            }
        }

        /// <summary>
        /// Gets the Feature Template File
        /// </summary>
        public string FeatureTemplateFile
        {
            get
            {
                return m_FeatureTemplateFile;
            }
        }

        /// <summary>
        /// Gets the OUT Feature Type ID
        /// </summary>
        public int OutFeatureTypeID
        {
            get
            {
                return m_OutFeatureTypeID;
            }
        }

        /// <summary>
        /// Gets the Phase.
        /// </summary>
        public string Phase
        {
            get
            {
                return m_Phase;
            }
        }

        /// <summary>
        /// Gets the Quadri Xml Template File.
        /// </summary>
        public string QuadriXmlTemplateFile
        {
            get
            {
                return m_QuadriXmlTemplateFile;
            }
        }


        /// <summary>
        /// Gets the File path to the file containing input from the template.
        /// </summary>
        public string ConversionFileToGetInput
        {
            get
            {
                // Reads the serializer on every access rather than m_ConversionFileToGetInput, so
                // rollback does not affect what this property returns.
                return ConversionFileSerializer.ConversionFileToGetInput;
            }
        }

        /// <summary>
        /// Gets the File path to the file containing result from the template.
        /// </summary>
        public string ConversionFileToMakeResult
        {
            get
            {
                return ConversionFileSerializer.ConversionFileToMakeResult;
            }
        }

        #endregion
    }
}
