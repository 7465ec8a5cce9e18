/*
 * Shows a dialog that lists factory-default presets of geodetic parameters, either all of them or
 * only those visible for the current country code, and applies the one the user picks. Load sets
 * the title and calls FillList, and toggling the radio buttons refills the list. Selecting an
 * entry resolves the compound, projected and vertical parameter ids it references into a readable
 * description. OK applies the selected preset through GeodeticParameterManager, raises the static
 * ValuesAreReset event and closes the dialog with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Cyvovo.Core.Configuration;

namespace Cyvovo.Novapoint.GeodeticParameters
{
	/// <summary>
	/// Aktuatorform för att välja i listan med GP vilka som skall sättas till fabriksinställningar
	/// </summary>
	public class ResetFactoryDefaults : Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButtonAllFactoryDefaults;
		private System.Windows.Forms.RadioButton radioButtonShowForCurrentConfigOnly;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.ListBox listBoxPreSelections;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.TextBox labelDescription;

		internal delegate void EventValuesAreReset();
        /// <summary>
        /// Static, so subscribers are notified of a reset from any instance of this dialog; it is
        /// raised only after the manager has applied the preset.
        /// </summary>
        internal static event EventValuesAreReset ValuesAreReset;

		public ResetFactoryDefaults()
		{
			InitializeComponent();
		}

		private void ResetFactoryDefaults_Load(object sender, System.EventArgs e)
		{
			this.Text = Cyvovo.Novapoint.Properties.Resources.GeodeticParametersSelectorUserControl_buttonReset_Tooltip;

			FillList();
		}

		private void FillList()
		{
			// Stays 0 when no listed preset's DefaultToConfiguration matches the country code, so
			// the first entry is selected; if several match, the last one listed wins.
			int selectedIndex = 0;
			listBoxPreSelections.Items.Clear();
			foreach(Quadri.GeodeticParameters.PreSelectedParametersDefinition preSelectedParametersDefinition in Quadri.GeodeticParameters.GeodeticParameterManager.FactoryDefaultsDefinitions)
			{
				// Both comparisons are case-insensitive through ToLower; with "all" checked, every
				// definition is listed regardless of its configuration.
				if(radioButtonAllFactoryDefaults.Checked || preSelectedParametersDefinition.VisibleInConfiguration.ToLower() == Cyvovo.Core.Application.ApplicationBase.Instance.Environment.CountryCode.ToLower())
				{
					int newIndex = listBoxPreSelections.Items.Add(new ListItem(preSelectedParametersDefinition));

					if(preSelectedParametersDefinition.DefaultToConfiguration.ToLower() == Cyvovo.Core.Application.ApplicationBase.Instance.Environment.CountryCode.ToLower())
					{
						selectedIndex = newIndex;
					}
				}
			}

			// Fallback when the country code matches no preset: switch to "all", hide the filter
			// group and refill. The recursive FillList stops because the "all" button is now
			// checked. Setting Checked can also raise CheckedChanged, which refills the list as
			// well.
			if(listBoxPreSelections.Items.Count == 0 && !radioButtonAllFactoryDefaults.Checked)
			{
				// Hittar inget URVAL för den aktuella konfigurationen => byt till URVAL för alla konfigurationer och dölj panelen med konfigurationsspecifika URVAL
				radioButtonShowForCurrentConfigOnly.Checked = false;
				radioButtonAllFactoryDefaults.Checked = true;
				groupBox1.Visible = false;
				// Grows the split container upward into the hidden group's space while keeping its
				// bottom edge: group Top 10, split Top 60, Height 200 becomes Top 10, Height 250,
				// bottom still at 260.
				if(splitContainer1.Top > groupBox1.Top)
				{
					splitContainer1.Height += splitContainer1.Top - groupBox1.Top;
					splitContainer1.Top = groupBox1.Top;
				}
				FillList();
				return;
			}


			// Setting SelectedIndex to 0 on an empty ListBox throws ArgumentOutOfRangeException.
			if(listBoxPreSelections.Items.Count > 0)
			{
				listBoxPreSelections.SelectedIndex = selectedIndex;
			}
		}

		/// <summary>
		/// Wired only to radioButtonShowForCurrentConfigOnly; because both buttons share the group,
		/// checking either one changes its state and fires this.
		/// </summary>
		private void radioButton1_CheckedChanged(object sender, System.EventArgs e)
		{
			FillList();
		}

		private void listBoxPreSelections_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Built with "\n" and turned into "\r\n" at the end, since a multiline TextBox only
			// breaks lines on CRLF.
			string description = "";
			ListItem selected = listBoxPreSelections.SelectedItem as ListItem;

			if(selected != null)
			{
				description = selected.m_PreSelectedParametersDefinition.Description + "\n";
				// A container holding all parameters is created on each selection change, only to
				// resolve ids into display text.
				Quadri.GeodeticParameters.GeodeticParametersContainer gpc = Quadri.GeodeticParameters.GeodeticParametersContainer.Create(Quadri.GeodeticParameters.GeodeticParametersContainer.CreateOptions.All);


				if(selected.m_PreSelectedParametersDefinition.CompoundGeodeticParameterValuesToShow.Count == 0)
				{
					description += "\nNo compound values defined.\n";
				}
				else
				{
					description += "\nCompound values:\n";
					// Ids that cannot be resolved are still listed, shown as "id (undefined)".
					// Projected and vertical ids are looked up under "EPSG", compound ids by id
					// alone.
					foreach(int id in selected.m_PreSelectedParametersDefinition.CompoundGeodeticParameterValuesToShow)
					{
						Quadri.GeodeticParameters.GeodeticParameter_Compound geodeticParameter = gpc.FindCompoundGeodeticParameter(id, false);
						if(geodeticParameter == null)
						{
							description += "   " + id.ToString() + " (undefined)\n";
						}
						else
						{
							description += "   " + geodeticParameter + "\n";
						}
					}
				}

				if(selected.m_PreSelectedParametersDefinition.ProjectedGeodeticParameterValuesToShow.Count == 0)
				{
					description += "\nNo projected values defined.\n";
				}
				else
				{
					description += "\nProjected values:\n";
					foreach(int id in selected.m_PreSelectedParametersDefinition.ProjectedGeodeticParameterValuesToShow)
					{
						Quadri.GeodeticParameters.GeodeticParameter_Projected geodeticParameter = gpc.FindProjectedGeodeticParameter("EPSG", id, false);
						if(geodeticParameter == null)
						{
							description += "   " + id.ToString() + " (undefined)\n";
						}
						else
						{
							description += "   " + geodeticParameter + "\n";
						}
					}
				}

				if(selected.m_PreSelectedParametersDefinition.VerticalGeodeticParameterValuesToShow.Count == 0)
				{
					description += "\nNo vertical values defined.\n";
				}
				else
				{
					description += "\nVertical values:\n";
					foreach(int id in selected.m_PreSelectedParametersDefinition.VerticalGeodeticParameterValuesToShow)
					{
						Quadri.GeodeticParameters.GeodeticParameter_Vertical geodeticParameter = gpc.FindVerticalGeodeticParameter("EPSG", id, false);
						if(geodeticParameter == null)
						{
							description += "   " + id.ToString() + " (undefined)\n";
						}
						else
						{
							description += "   " + geodeticParameter + "\n";
						}
					}
				}

				// When nothing is selected, the previous description text is left in place.
				labelDescription.Text = description.Replace("\n", "\r\n");
			}
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			ListItem selected = listBoxPreSelections.SelectedItem as ListItem;
			// With no selection, OK does nothing and the dialog stays open; assigning DialogResult
			// closes a modal dialog.
			if(selected != null)
			{
				Quadri.GeodeticParameters.GeodeticParameterManager.SetFactoryDefaultsToGeodeticParameterValues(selected.m_PreSelectedParametersDefinition);

                ValuesAreReset();

				DialogResult = System.Windows.Forms.DialogResult.OK;
			}
		}

		public string ContextHelpID
		{
			get
			{
				return this.GetType().FullName;
			}
		}

		protected override void OnHelpButtonClicked(CancelEventArgs e)
		{
			// Cancelling before calling base stops the form from entering its built-in help mode,
			// so HelpUtility handles the request instead.
			e.Cancel = true;
			base.OnHelpButtonClicked(e);
			HelpUtility.ProcessHelpRequest(this);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResetFactoryDefaults));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButtonAllFactoryDefaults = new System.Windows.Forms.RadioButton();
			this.radioButtonShowForCurrentConfigOnly = new System.Windows.Forms.RadioButton();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.listBoxPreSelections = new System.Windows.Forms.ListBox();
			this.labelDescription = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButtonAllFactoryDefaults);
			this.groupBox1.Controls.Add(this.radioButtonShowForCurrentConfigOnly);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// radioButtonAllFactoryDefaults
			// 
			resources.ApplyResources(this.radioButtonAllFactoryDefaults, "radioButtonAllFactoryDefaults");
			this.radioButtonAllFactoryDefaults.Name = "radioButtonAllFactoryDefaults";
			this.radioButtonAllFactoryDefaults.UseVisualStyleBackColor = true;
			// 
			// radioButtonShowForCurrentConfigOnly
			// 
			resources.ApplyResources(this.radioButtonShowForCurrentConfigOnly, "radioButtonShowForCurrentConfigOnly");
			this.radioButtonShowForCurrentConfigOnly.Checked = true;
			this.radioButtonShowForCurrentConfigOnly.Name = "radioButtonShowForCurrentConfigOnly";
			this.radioButtonShowForCurrentConfigOnly.TabStop = true;
			this.radioButtonShowForCurrentConfigOnly.UseVisualStyleBackColor = true;
			this.radioButtonShowForCurrentConfigOnly.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.listBoxPreSelections);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.labelDescription);
			// 
			// listBoxPreSelections
			// 
			this.listBoxPreSelections.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.listBoxPreSelections, "listBoxPreSelections");
			this.listBoxPreSelections.FormattingEnabled = true;
			this.listBoxPreSelections.Name = "listBoxPreSelections";
			this.listBoxPreSelections.SelectedIndexChanged += new System.EventHandler(this.listBoxPreSelections_SelectedIndexChanged);
			// 
			// labelDescription
			// 
			resources.ApplyResources(this.labelDescription, "labelDescription");
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.ReadOnly = true;
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// ResetFactoryDefaults
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.groupBox1);
			this.HelpButton = true;
			this.MinimizeBox = false;
			this.Name = "ResetFactoryDefaults";
			this.ShowIcon = false;
			this.Load += new System.EventHandler(this.ResetFactoryDefaults_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Wraps a definition so the list box shows its Name through ToString, while the definition
		/// itself stays available for the description and for OK.
		/// </summary>
		private class ListItem
		{
			internal readonly Quadri.GeodeticParameters.PreSelectedParametersDefinition m_PreSelectedParametersDefinition;

			internal ListItem(Quadri.GeodeticParameters.PreSelectedParametersDefinition preSelectedParametersDefinition)
			{
				m_PreSelectedParametersDefinition = preSelectedParametersDefinition;
			}

			public override string ToString()
			{
				return m_PreSelectedParametersDefinition.Name;
			}
		}
	}
}
