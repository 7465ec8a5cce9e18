using System;
using System.Drawing;
using System.Windows.Forms;

using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Beldalio.Core.UI
{
	/// <summary>
	/// Form for selecting tasks.
	/// </summary>
	public class TasksSelectionForm : Form
	{
		private QuadriModel m_Model = null;
		private QuadriSelection m_Selection = null;
		private System.ComponentModel.IContainer components = null;
		private TaskQueryControl m_QueryControl;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public TasksSelectionForm()
		{
			InitializeComponent();

			// No active page is default.
			m_QueryControl.ActivePage = QueryControlBase.TabPages.Undefined;

			// Enter and Escape both trigger the same close button, so either key closes the form.
			AcceptButton = m_QueryControl.buttonClose;
			CancelButton = m_QueryControl.buttonClose;
		}

		/// <summary>
		/// Initializes location of the form.
		/// </summary>
		/// <param name="windowOwner">Control to which to ensure the form is visible within bounds of.</param>
		/// <param name="location">Desired location of the form.</param>
		public void InitializeLocation( Control windowOwner, Point location )
		{	
			Location = location;

			// Ensure visibility in owner control screen.
			System.Drawing.Rectangle screenBounds = Screen.FromControl( windowOwner ).WorkingArea;
			// Read after Location is set, so the moved rectangle is the one fitted to the working
			// area of the owner's screen.
			System.Drawing.Rectangle bounds = DesktopBounds;
			QueryControlBase.EnsureRectInside( ref bounds, screenBounds );
			DesktopBounds = bounds;
		}
		
		/// <summary>
		/// Initializes selection.
		/// </summary>
		/// <param name="model">Model for which to select tasks.</param>
		/// <param name="selection">Initial selection.</param>
		public void InitializeSelection( QuadriModel model, QuadriSelection selection )
		{		
			if( model == null )
				throw new ArgumentNullException( "model" );
			
			if( selection == null )
				throw new ArgumentNullException( "selection" );
		
			m_Model = model;
			m_Selection = selection;
		
			m_QueryControl.InitializeTaskSelection( model, selection );
		}

		/// <summary>
		/// Gets the task selection.
		/// </summary>
		public QuadriSelection TaskSelection
		{
			// The same object passed to InitializeSelection, or null if that was never called.
			get { return m_Selection; }
		}
		
		/// <summary>
		/// Cleanup code.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TasksSelectionForm));
			this.m_QueryControl = new TaskQueryControl();
			this.SuspendLayout();
			// 
			// m_QueryControl
			// 
			resources.ApplyResources(this.m_QueryControl, "m_QueryControl");
			this.m_QueryControl.BackColor = System.Drawing.Color.Transparent;
			this.m_QueryControl.Name = "m_QueryControl";
			this.m_QueryControl.TabStop = false;
			// 
			// TasksSelectionForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_QueryControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "TasksSelectionForm";
			this.ShowIcon = false;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
