/*
 * Starts a sweep-solid run from a 2D cross-section sent with the command. The points are turned
 * into text, and the task named by SweepTaskGuid is found, or created from a CreateSolidSweepInbox
 * template. The text is then written into that task through its serializer, and the task is run.
 * The task's GUID is returned in the result so the caller can reuse the same task next time.
 */
using System;
using System.Linq;
using System.Text;
using System.Globalization;
using System.Reflection;
using Cyvovo.Core;
using Cyvovo.Novapoint;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using Cyvovo.Novapoint.Core.IO.ConvertObjects;
using Cyvovo.Core.Application;
using System.Windows.Forms;
using Cyvovo.Core.QuadriAPI;
using Cyvovo.Core.Model;
using HelperMethods = Cyvovo.Novapoint.HelperMethods;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using Cyvovo.Core.Modeler.Extrusion;
using Cyvovo.Beldalio.Service.Quadri;
using EN = Cyvovo.Core.EventNotification;
using WAITTOWIN = Cyvovo.Core.Forms;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public class SweepSolidCommandStrategy : ServerCommandInvokerStrategy
    {
        /// <summary>
        /// Returns 0 once the task has been started. It returns 1 if another tool is active, 2 if
        /// the cross-section is null or empty, and 3 if the task type or its registry is not
        /// available. Nothing is created or run in these failure cases.
        /// </summary>
        protected int RunSweepToolWithCrossSection(QuadriModel model, SweepSolidCommand cmd, SweepSolidCommandResult result)
        {
            if ( null != ApplicationBase.Instance.ToolManager.ActiveTool)
            {
                // sweep command cannot start if a tool is running
                return 1;
            }

            string crossSectionString = CrossSection2String(cmd);
            if (null == crossSectionString)
            {
                return 2;
            }
            QuadriTaskDefinition taskDef = HelperMethods.GetTaskDefinitionById(cmd.SweepTaskGuid, model);
            QuadriTaskExecution taskExe = null;

            if (null == taskDef)
            {
                IExtensionService service = ServiceManager.Instance.GetService(typeof(TaskPerformerRegistry));
                TaskPerformerRegistry registry = service as TaskPerformerRegistry;
                if (null == registry)
                {
                    return 3;
                }

                // Sweep solid task is not installed
                if (null == registry.FindTaskTypeDefinition("CreateSolidSweepInbox"))
                {
                    return 3;
                }

                // create a task
				GenericTaskCreator tc = CreateTaskCreator();
                Cyvovo.Novapoint.Tasks.TaskTemplateHelper helper = new Cyvovo.Novapoint.Tasks.TaskTemplateHelper(
                    tc, tc.DummyShowWizard);

                // Select the default template
                bool taskSuccssfullyCreated = helper.SelectInstalledDefaultTemplate();

                // Failed to select installed template as default: Use first template found
                if (!taskSuccssfullyCreated)
                {
                    helper.SelectDefaultTemplate();
                }


                // Set the folder
                tc.ParentTaskFolder = model.TaskRoot.Path;

                // Create executions
                taskExe = tc.CreateNewTaskExecutionFromTemplate();
                taskDef = taskExe.Definition;
            }
            else
            {
                taskExe = taskDef.LastExecution;
            }

            Cyvovo.Novapoint.Core.IO.CreateSolidSweepTaskSerializer euser = new Cyvovo.Novapoint.Core.IO.CreateSolidSweepTaskSerializer();
            // The property assignments below sit between Initialize and Uninitialize, which
            // bracket the serializer's work on taskExe. They have to stay inside that pair.
            euser.Initialize(taskExe);

            euser.SurfaceString = crossSectionString;
            euser.ShapeForm = 2;
            euser.IsHole = false;

            euser.Uninitialize();

            Guid sweepTaskGuid = taskDef.GUID;
            // The GUID is reported back even when a new task was created, so the caller's next
            // SweepSolidCommand can pass it and skip task creation.
            result.SweepTaskGuid = sweepTaskGuid;

            ITaskActions taskActions = Novapoint.TaskActions;
            taskActions.PerformTask(taskDef, TaskPerformerVerb.Run);

            return 0;
        }

        /// <summary>
        /// Writes one line per point in the form x;y. For example, (1.5, 2) and (3, -4) become
        /// "1.5;2\n3;-4\n". Invariant culture keeps the decimal point as '.' in every locale, so it
        /// cannot be confused with the separators. A null or empty list returns null.
        /// </summary>
        protected string CrossSection2String(SweepSolidCommand cmd)
        {
            if (null == cmd.CrossSection)
            {
                return null;
            }
            if (0 == cmd.CrossSection.Count)
            {
                return null;
            }
            StringBuilder result = new StringBuilder();

            CultureInfo ic = CultureInfo.InvariantCulture;
            foreach (SweepSolidCommand.Point2D regionPoint in cmd.CrossSection)
            {
                result.Append(regionPoint.x.ToString(ic));
                result.Append(';');
                result.Append(regionPoint.y.ToString(ic));
                result.Append('\n');
            }
            return result.ToString();
        }

		/// <summary>
		/// The creator's private m_Helper field is found by reflection. It is replaced with a
		/// TaskPerformerHelper built from the old helper's TaskSerializer and two true flags. If
		/// the field is not found, the creator is returned unchanged.
		/// </summary>
		protected GenericTaskCreator CreateTaskCreator()
		{
			// Create the GenericTaskCreator for the CreateSolidSweepInbox task
			GenericTaskCreator taskCreator = new GenericTaskCreator("CreateSolidSweepInbox");

			// Ugly hack to make helper->ExitOnError=true, Simulate->CreateGraphicsAllowed=false

			System.Reflection.FieldInfo fieldHelper = taskCreator.GetType().GetField("m_Helper",
				BindingFlags.Instance | BindingFlags.NonPublic);

			if (null != fieldHelper)
			{
				TaskPerformerHelper phelper = new TaskPerformerHelper(
					(fieldHelper.GetValue(taskCreator) as TaskPerformerHelper).TaskSerializer, true, true, //create image
					Cyvovo.Core.Application.ApplicationBase.DataManager);

				fieldHelper.SetValue(taskCreator, phelper);
			}

			return taskCreator;
		}

        protected log4net.ILog m_log = log4net.LogManager.GetLogger(typeof(SweepSolidCommandStrategy));
    }
}
