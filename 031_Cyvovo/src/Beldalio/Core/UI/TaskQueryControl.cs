using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;


namespace Cyvovo.Beldalio.Core.UI
{
	/// <summary>
	/// Control used to select tasks.
	/// </summary>
	public class TaskQueryControl : QueryControlBase
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public TaskQueryControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Initializes the controller for selection of tasks in a model.
		/// </summary>
		/// <param name="quadriModel">The model for which to select tasks</param>
		/// <param name="selectionQuery">Initial selection</param>
		public void InitializeTaskSelection( QuadriModel quadriModel, QuadriSelection selectionQuery )
		{			
			// Every setup argument is null or false, so plain task selection reuses the general
			// initializer.
			FeatureQuerySetupArgs setup = new FeatureQuerySetupArgs( null, null, false, false, null );
			InitializeSingleModelSelection( quadriModel, selectionQuery, setup );
		}

		/// <summary>
		/// Initializes the controller for selection of one of more tasks in a model.
		/// </summary>
		/// <param name="quadriModel">The model for which to select tasks</param>
		/// <param name="selectionQuery">Initial selection</param>
		/// <param name="setupArgs">Setup arguments, used for initial query settings</param>
		public void InitializeSingleModelSelection( QuadriModel quadriModel, QuadriSelection selectionQuery, FeatureQuerySetupArgs setupArgs )
		{
			// All three arguments are required, and setupArgs is read below without further
			// checks.
			if( quadriModel == null )
				throw new ArgumentNullException( "quadriModel" );
			if( selectionQuery == null )
				throw new ArgumentNullException( "selectionQuery" );
			if( setupArgs == null )
				throw new ArgumentNullException( "setupArgs" );

			ClearGridSetups();
			MakeAllRadioButtonsVisible( false );

			m_QueryController = new SingleModelTaskSelectionController( quadriModel, selectionQuery, setupArgs.UseProcessBasedSelection, setupArgs.ReadOnlyMode );

			ModelQueryPair[] setups = new ModelQueryPair[] {new ModelQueryPair( quadriModel, selectionQuery, true )};

			FeatureQueryControlSettings settings = FeatureQueryControlSettings.Default;

			m_TaskGridSetup = new TaskTypeGridSetup( GridSelection, 
													 m_QueryController, 
													 setups,
													 setupArgs.ExcludedTaskTypes,
													 setupArgs.ExcludedTasks );


			// Content is loaded before the grouping, sorting and view settings are applied.
			m_TaskGridSetup.LoadContent();


			// Apply grid settings.
			ApplyGridSettings( m_TaskGridSetup,
							   settings.TaskGrouping, 
							   settings.TaskGroupAscending,
							   settings.TaskSorting, 
							   settings.TaskViewMode,
							   settings.TaskHideEmpty );

			// The setup goes on the stack only after it has been loaded and configured.
			m_TaskGridSetupStack.Push( m_TaskGridSetup );

			ActivePage = TabPages.Tasks;

			UpdateEnabledStates();
			UpdateSelectButtonsVisibleStates( false );

			// Sync query setup with controller.
			m_QueryController.Changed += new EventHandler( QueryControllerChanged );

			// Checking runs after the Changed handler is attached, so any change it raises reaches
			// QueryControllerChanged. The grid starts with every task checked.
			if( m_TaskGridSetup != null )
				m_TaskGridSetup.CheckAll( true );
		}	
	
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = AutoScaleMode.Font;
		}

		/// <summary>
		/// Disposes all resources
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}
	}
}
