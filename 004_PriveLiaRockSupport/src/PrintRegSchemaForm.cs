/*
 * Dialog that collects two face chainages, a from/to chainage range and an interval of interest,
 * then closes with OK from the Print button so the caller can read the values through the
 * properties. When Face1 is entered or left, the other values are derived from it: From = Face1 −
 * (interval − 5)·step, and To = Face2 = Face1 + 5·step, where step is −1 when the blast direction
 * is inverted. The interval is stored in the selector's user project persistence under
 * "IntervalOfIntrest", starting at 25 if absent, and values below 15 are flagged. ValidateData
 * checks the four chainage boxes through GlobalData and drives the Print button. Load reads
 * persistence through ObjectTypeSelectorInstance, so that must be set before the form is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using PriveLiaClassLibrary.Source;

namespace PriveLia.RockSupport
{
	public class PrintRegSchemaForm : System.Windows.Forms.Form
	{
		private DoubleTextBox ebIntervalOfIntrest;
		private GlobalData m_globalData = null;
		private string m_DesimalSeparator = "";
		/// <summary>
		/// dTo is the fallback that btnPrint_Click uses for face boxes that are still empty.
		/// </summary>
		private double dFrom, dTo;
		/// <summary>
		/// While this is true, ValidateData skips every check and leaves the Print button as it is.
		/// It becomes false once an acceptable Face1 has produced the derived values, and true
		/// again each time the interval box is left.
		/// </summary>
		private bool IsFirstTimeStartup = true;

		private ObjectTypeSelector m_ObjectTypeSelector = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.GroupBox groupBox1;
		private DoubleTextBox ebToChainage;
		private DoubleTextBox ebFromChainage;
		private System.Windows.Forms.Label lblToChainage;
		private System.Windows.Forms.GroupBox groupBox2;
		private DoubleTextBox ebFace2;
		private DoubleTextBox ebFace1;
		private System.Windows.Forms.Label lblFace2;
		private System.Windows.Forms.Label lblFace1;
		private System.Windows.Forms.ErrorProvider MyErrorProvider;
		private System.Windows.Forms.CheckBox m_ChkSecondSheet;
		private System.Windows.Forms.Label lblFromChainage;
		private System.Windows.Forms.Label IntervalOfIntrestLabel;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;



		#region Properties

			/// <summary>
			/// These properties read and write the text boxes directly, so they are only meaningful
			/// after the dialog has been filled in.
			/// </summary>
			public double FromChainage
			{
				get
				{
					return ebFromChainage.Value;
				}
				set
				{
					ebFromChainage.Value = value;
				}
			}

			public double ToChainage
			{
				get
				{
					return ebToChainage.Value;
				}
				set
				{
					ebToChainage.Value = value;
				}
			}

			public double Face1
			{
				get
				{
					return ebFace1.Value;
				}
			}

			public double Face2
			{
				get
				{
					return ebFace2.Value;
				}
			}
			public bool AdditionalSheet
			{
				get
				{
					return m_ChkSecondSheet.Checked;
				}
			}
		#endregion

		/// <summary>
		/// The UI culture is set before InitializeComponent so that the resources load in that
		/// culture, and a culture name that cannot be parsed is ignored. dTo lies 25 beyond
		/// FromChainage in the blast direction: a FromChainage of 100 gives 125, or 75 when the
		/// direction is inverted.
		/// </summary>
		public PrintRegSchemaForm()
		{
			string strLanguage = Novapoint.Environment.Wrapper.NpEnviro.GetUICultureName();
			if (strLanguage != String.Empty)
			{
				try
				{
					System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(strLanguage);
				}
				catch (Exception e)
				{
                    e.GetType();
				}
			}

			InitializeComponent();
			m_globalData = GlobalData.GetSingleton();
			dFrom = m_globalData.FromChainage;
			dTo = m_globalData.FromChainage + 25 * (m_globalData.IsBlastDirectionInverted ? -1 : 1);
		}

		public ObjectTypeSelector ObjectTypeSelectorInstance
		{
			get { return m_ObjectTypeSelector; }
			set { m_ObjectTypeSelector = value; }
		}

		/// <summary>
		/// This overload keeps the current UI culture, adds the interval box created here, and sets
		/// the tab order: interval, faces, chainages, checkbox, Print, Cancel.
		/// </summary>
		public PrintRegSchemaForm(double from, double to, ObjectTypeSelector objectTypeSelectorInstance)
		{
			InitializeComponent();

			//alter form
			Width = 260;
			Height = 320;

			m_ChkSecondSheet.Top = 220; 

			IntervalOfIntrestLabel.Location = new Point(16,10);
			IntervalOfIntrestLabel.Size=new Size(59,13);

			ebIntervalOfIntrest = new DoubleTextBox();
			ebIntervalOfIntrest.AcceptsReturn = true;
			ebIntervalOfIntrest.AcceptsTab = true;
			ebIntervalOfIntrest.IsEnter = false;
			ebIntervalOfIntrest.Name = "ebIntervalOfIntrest";
			ebIntervalOfIntrest.TextChanged += new EventHandler(eb_TextChanged);
            ebIntervalOfIntrest.Location=new Point(140,10);
            ebIntervalOfIntrest.Margin = new Padding(4,4,4,4);
			ebIntervalOfIntrest.Size=new Size(136,40);
			ebIntervalOfIntrest.TabIndex = 0;
			ebIntervalOfIntrest.Leave += new EventHandler(ebIntervalOfIntrest_Leave);

			Controls.Add(ebIntervalOfIntrest);
			groupBox1.Location = new Point(16,80+57);
			groupBox2.Location = new Point(16,40);

			m_globalData = GlobalData.GetSingleton();

			ebFromChainage.Left = ebToChainage.Left = ebFace1.Left;
			ebFace2.Left = ebFace1.Left;

			ebToChainage.Top = ebFace1.Top;
			lblToChainage.Top = lblFace1.Top;

			ebFromChainage.Top = ebFace2.Top;
			lblFromChainage.Top = lblFace2.Top;

			m_ChkSecondSheet.Left = groupBox1.Left;

			// Stretches the interval box so its right edge lines up with groupBox1.
			ebIntervalOfIntrest.Width = (groupBox1.Left + groupBox1.Width) - ebIntervalOfIntrest.Left;

			groupBox2.TabIndex = 1;
			groupBox1.TabIndex = 2;
			ebFace1.TabIndex = 3;
			ebFace2.TabIndex = 4;
			ebToChainage.TabIndex = 5;
			ebFromChainage.TabIndex = 6;
			m_ChkSecondSheet.TabIndex = 7;
			btnPrint.TabIndex = 8;
			btnCancel.TabIndex = 9;

			dFrom = from;
			dTo = to;
			ObjectTypeSelectorInstance = objectTypeSelectorInstance;
		}

		/// <summary>
		/// All boxes start empty and only Face1 is enabled. The chainage boxes and Face2 are
		/// enabled by eb_TextChanged once Face1 holds an acceptable chainage.
		/// </summary>
		private void PrintRegSchemaForm_Load(object sender, EventArgs e)
		{
			ebFace1.CanBeEmpty = true;
			ebFace2.CanBeEmpty = true;
			ebFromChainage.CanBeEmpty = true;
			ebToChainage.CanBeEmpty = true;
			ebIntervalOfIntrest.Precision = -1;
			ebFromChainage.Precision = -1;
			ebToChainage.Precision = -1;
			ebFace1.Precision = -1;
			ebFace2.Precision = -1;

			ebFromChainage.Text = "";
			ebToChainage.Text = "";
			ebFace1.Text = "";
			ebFace2.Text = "";
			btnPrint.Enabled = false;
			ebFromChainage.Enabled = false;
			ebToChainage.Enabled = false;
			ebFace1.Enabled = true;
			ebFace2.Enabled = false;

			// The default "25" is written back to persistence, so a stored value always exists
			// after the first load.
			if(!ObjectTypeSelectorInstance.MyUserProjectPersistence.Exists("IntervalOfIntrest"))
			{
				ObjectTypeSelectorInstance.MyUserProjectPersistence.Set("IntervalOfIntrest","25");
			}
			ebIntervalOfIntrest.Text = ObjectTypeSelectorInstance.MyUserProjectPersistence.Get("IntervalOfIntrest").ToString();
			System.Globalization.NumberFormatInfo myNfi = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat;
			m_DesimalSeparator = myNfi.NumberDecimalSeparator;
		}

		/// <summary>
		/// Each failing box gets the error text from the error provider, and each passing box has
		/// it cleared. A failing From, Face1 or Face2 makes the result false and disables Print.
		/// During first-time startup the method returns true without checking anything.
		/// </summary>
		private bool ValidateData()
		{
			bool valid = true;
			bool onlyWarning = true;
			////Only validate if it is not the first time the form is loaded
			if(!IsFirstTimeStartup)
			{
				if (!m_globalData.IsAcceptableChainage(ebFromChainage.Value))
				{
					MyErrorProvider.SetError(ebFromChainage, Properties.Resource.strErrorChainageNotValid);
                    onlyWarning = false;
				}
				else
				{
					MyErrorProvider.SetError(ebFromChainage, "");
				}

				if (!m_globalData.IsAcceptableChainage(ebToChainage.Value))
				{
					MyErrorProvider.SetError(ebToChainage, Properties.Resource.strErrorChainageNotValid);
                    onlyWarning |= valid;
				}
				else
				{
					MyErrorProvider.SetError(ebToChainage, "");
				}

				if (!m_globalData.IsAcceptableChainage(ebFace1.Value))
				{
					MyErrorProvider.SetError(ebFace1, Properties.Resource.strErrorChainageNotValid);
                    onlyWarning = false;
				}
				else
				{
					MyErrorProvider.SetError(ebFace1, "");
				}

				if (!m_globalData.IsAcceptableChainage(ebFace2.Value))
				{
					MyErrorProvider.SetError(ebFace2, Properties.Resource.strErrorChainageNotValid);
                    onlyWarning = false;
				}
				else
				{
					MyErrorProvider.SetError(ebFace2, "");
				}

				btnPrint.Enabled = onlyWarning;
			}
			return onlyWarning;
		}

		/// <summary>
		/// Fills in empty faces from dTo before the OK result closes the dialog. With a dTo of 125,
		/// Face1 becomes 130 and Face2 becomes 125.
		/// </summary>
		private void btnPrint_Click(object sender, EventArgs e)
		{
            if (Double.IsNaN(ebFace1.Value))
            {
                ebFace1.Value = dTo + 5;
            }
            if (Double.IsNaN(ebFace2.Value))
            {
                ebFace2.Value = dTo;
            }
		}

		/// <summary>
		/// All five boxes share this handler, but derivation runs only when the Face1 or interval
		/// box has IsEnter set, and each branch clears that flag first. Example: Face1 100,
		/// interval 25, step 1 gives From 80, To 105 and Face2 105. With an inverted direction,
		/// From is 120 and To and Face2 are 95.
		/// </summary>
		private void eb_TextChanged(object sender, System.EventArgs e)
		{
			if (ebIntervalOfIntrest.IsEnter)
			{
				ebIntervalOfIntrest.IsEnter = false;
				while (-1 != ebIntervalOfIntrest.Text.IndexOf('~'))   //Validate Double
				{
					ebIntervalOfIntrest.Text = ebIntervalOfIntrest.Text.Remove(ebIntervalOfIntrest.Text.IndexOf('~'),1);
				}
				// The flag was already cleared above, so when the Leave handler calls back into
				// this method it does not re-enter this branch.
				this.ebIntervalOfIntrest_Leave(sender,e);
			}
			if (ebFace1.IsEnter)
			{
				ebFace1.IsEnter = false;
				while (-1 != ebFace1.Text.IndexOf('~'))   //Validate Double
				{
					ebFace1.Text = ebFace1.Text.Remove(ebFace1.Text.IndexOf('~'),1);
				}
				if (ebFace1.Text != "")
				{
					ebFace1.Value = this.RoundOfToFirstDigit(ebFace1.Text);
				}
				var step = 1.0;
				if (m_globalData.IsBlastDirectionInverted)
				{
					step = -1;
				}
                // The string comparison excludes a NaN value, which an empty or unparsable box can
                // hold.
                if (m_globalData.IsAcceptableChainage(ebFace1.Value) && ("NaN" != ebFace1.Value.ToString()))
				{
                    ebFromChainage.Value = ebFace1.Value - (ebIntervalOfIntrest.Value - 5) * step;
                    ebToChainage.Value = ebFace1.Value + 5 * step;
                    ebFace2.Value = ebFace1.Value + 5 * step;

                    IsFirstTimeStartup = false;
				}
				else
				{
                    if (ebFace1.Text != "")
                    {
					    MyErrorProvider.SetError(ebFace1, Properties.Resource.strErrorChainageNotValid);
                    }
				}
				if (ebFace1.Text != "")
				{
					ValidateData();
				}
				
			}
			else if (ebFace1.Text != "")
			{
				MyErrorProvider.SetError(ebFace1, "");
			}

			// Once Face1 is acceptable, the rest of the form is unlocked.
			if (ebFace1.Text != "" && m_globalData.IsAcceptableChainage(ebFace1.Value))
			{
				btnPrint.Enabled = true;
				ebFromChainage.Enabled = true;
				ebToChainage.Enabled = true;
				ebFace2.Enabled = true;
			}

			// The error for values below 15 is set in ebIntervalOfIntrest_Leave. Here it is only
			// cleared once the value is large enough.
			if (ebIntervalOfIntrest.Value >= 15)
			{
				MyErrorProvider.SetError(ebIntervalOfIntrest, "");
			}			
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Setting IsEnter forces eb_TextChanged to re-run the derivation from Face1 even when the
		/// text did not change.
		/// </summary>
		private void ebFace1_Leave(object sender, System.EventArgs e)
		{
			if (ebFace1.Text != "")
			{
				while (-1 != ebFace1.Text.IndexOf('~'))   //Validate Double
				{
					ebFace1.Text = ebFace1.Text.Remove(ebFace1.Text.IndexOf('~'),1);
				}
				ValidateData();
			}
			ebFace1.IsEnter = true;
			this.eb_TextChanged(sender,e);
		}

		/// <summary>
		/// The value is rounded, stored in persistence, and IsFirstTimeStartup is reset. Then
		/// ebFace1_Leave recomputes From for the new interval and runs validation again.
		/// </summary>
		private void ebIntervalOfIntrest_Leave(object sender, System.EventArgs e)
		{
			if (ebIntervalOfIntrest.Text != "")
			{
				ebIntervalOfIntrest.Value = this.RoundOfToFirstDigit(ebIntervalOfIntrest.Text);
				ValidateData();
			}
			if (ebIntervalOfIntrest.Value < 15)
			{
				MyErrorProvider.SetError(ebIntervalOfIntrest, Properties.Resource.strErrorIntrestAreaToSmall);
			}
			m_ObjectTypeSelector.MyUserProjectPersistence.Set("IntervalOfIntrest",ebIntervalOfIntrest.Value.ToString());
			IsFirstTimeStartup = true;
			ebFace1_Leave(sender, e);
		}
		private void ebFace2_Leave(object sender, System.EventArgs e)
		{
			if (ebFace2.Text != "")
			{
				ebFace2.Value = this.RoundOfToFirstDigit(ebFace2.Text);
				ValidateData();
			}
		}

		private void ebFromChainage_Leave(object sender, System.EventArgs e)
		{
			if (ebFromChainage.Text != "")
			{
				ebFromChainage.Value = this.RoundOfToFirstDigit(ebFromChainage.Text);
				ValidateData();
			}
		}

		private void ebToChainage_Leave(object sender, System.EventArgs e)
		{
			if (ebToChainage.Text != "")
			{
				ebToChainage.Value = this.RoundOfToFirstDigit(ebToChainage.Text);
				ValidateData();
			}
		}

		/// <summary>
		/// Rounds to one decimal, with halves going up: "12.37" gives iRetVal 123 and a remainder
		/// of about 0.7, which rounds up to 12.4, while "12.34" gives 12.3. The text is parsed with
		/// the current culture, and text that cannot be parsed returns 0.
		/// </summary>
		private double RoundOfToFirstDigit(string inputValue)
		{
			double retVal;
			try
			{
				double dInput;
				dInput = Convert.ToDouble(inputValue);
				int iRetVal = (int)(dInput *10);
				double dTmpVal = dInput * 10 - iRetVal;

				if (dTmpVal < 0.5)
				{
					dTmpVal = 0;
				}
				else
				{
					dTmpVal = 1;
				}
				retVal = (iRetVal + dTmpVal) / 10;
				return retVal;
			}
			catch (Exception ex)
			{
				string errMsg = ex.Message;
				return 0;
			}
		}

			/// <summary>
			/// Clean up any resources being used.
			/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// All four chainage boxes route TextChanged to eb_TextChanged and Leave to their own
		/// handlers. Sizes and positions come from the resource file, and the constructors may move
		/// controls afterwards.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintRegSchemaForm));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.IntervalOfIntrestLabel = new System.Windows.Forms.Label();
			this.ebIntervalOfIntrest = new PriveLia.RockSupport.DoubleTextBox();
			this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
			this.btnPrint = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.lblFace1 = new System.Windows.Forms.Label();
			this.lblFace2 = new System.Windows.Forms.Label();
			this.ebFace1 = new PriveLia.RockSupport.DoubleTextBox();
			this.ebFace2 = new PriveLia.RockSupport.DoubleTextBox();
			this.MyErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.lblToChainage = new System.Windows.Forms.Label();
			this.lblFromChainage = new System.Windows.Forms.Label();
			this.ebToChainage = new PriveLia.RockSupport.DoubleTextBox();
			this.ebFromChainage = new PriveLia.RockSupport.DoubleTextBox();
			this.m_ChkSecondSheet = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.MyErrorProvider)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.tableLayoutPanel5.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel5, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.m_ChkSecondSheet, 0, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// tableLayoutPanel3
			// 
			resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
			this.tableLayoutPanel3.Controls.Add(this.IntervalOfIntrestLabel, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.ebIntervalOfIntrest, 1, 0);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			// 
			// IntervalOfIntrestLabel
			// 
			resources.ApplyResources(this.IntervalOfIntrestLabel, "IntervalOfIntrestLabel");
			this.IntervalOfIntrestLabel.Name = "IntervalOfIntrestLabel";
			// 
			// ebIntervalOfIntrest
			// 
			resources.ApplyResources(this.ebIntervalOfIntrest, "ebIntervalOfIntrest");
			this.ebIntervalOfIntrest.Name = "ebIntervalOfIntrest";
			// 
			// tableLayoutPanel5
			// 
			resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
			this.tableLayoutPanel5.Controls.Add(this.btnPrint, 1, 0);
			this.tableLayoutPanel5.Controls.Add(this.btnCancel, 2, 0);
			this.tableLayoutPanel5.Name = "tableLayoutPanel5";
			// 
			// btnPrint
			// 
			resources.ApplyResources(this.btnPrint, "btnPrint");
			this.btnPrint.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.UseVisualStyleBackColor = true;
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// groupBox2
			// 
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this.tableLayoutPanel2);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.lblFace1, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.lblFace2, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.ebFace1, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.ebFace2, 1, 1);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// lblFace1
			// 
			resources.ApplyResources(this.lblFace1, "lblFace1");
			this.lblFace1.Name = "lblFace1";
			// 
			// lblFace2
			// 
			resources.ApplyResources(this.lblFace2, "lblFace2");
			this.lblFace2.Name = "lblFace2";
			// 
			// ebFace1
			// 
			this.ebFace1.AcceptsReturn = true;
			this.ebFace1.AcceptsTab = true;
			this.ebFace1.IsEnter = false;
			resources.ApplyResources(this.ebFace1, "ebFace1");
			this.ebFace1.Name = "ebFace1";
			this.ebFace1.Value = ((double)(0));
			this.ebFace1.TextChanged += new System.EventHandler(this.eb_TextChanged);
			this.ebFace1.Leave += new System.EventHandler(this.ebFace1_Leave);
			// 
			// ebFace2
			// 
			this.ebFace2.AcceptsReturn = true;
			this.ebFace2.AcceptsTab = true;
			this.ebFace2.IsEnter = false;
			resources.ApplyResources(this.ebFace2, "ebFace2");
			this.ebFace2.Name = "ebFace2";
			this.ebFace2.Value = ((double)(0));
			this.ebFace2.TextChanged += new System.EventHandler(this.eb_TextChanged);
			this.ebFace2.Leave += new System.EventHandler(this.ebFace2_Leave);
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.tableLayoutPanel4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// tableLayoutPanel4
			// 
			resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
			this.tableLayoutPanel4.Controls.Add(this.lblToChainage, 0, 0);
			this.tableLayoutPanel4.Controls.Add(this.lblFromChainage, 0, 1);
			this.tableLayoutPanel4.Controls.Add(this.ebToChainage, 1, 0);
			this.tableLayoutPanel4.Controls.Add(this.ebFromChainage, 1, 1);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			// 
			// lblToChainage
			// 
			resources.ApplyResources(this.lblToChainage, "lblToChainage");
			this.lblToChainage.Name = "lblToChainage";
			// 
			// lblFromChainage
			// 
			resources.ApplyResources(this.lblFromChainage, "lblFromChainage");
			this.lblFromChainage.Name = "lblFromChainage";
			// 
			// ebToChainage
			// 
			this.ebToChainage.AcceptsReturn = true;
			this.ebToChainage.AcceptsTab = true;
			this.ebToChainage.IsEnter = false;
			resources.ApplyResources(this.ebToChainage, "ebToChainage");
			this.ebToChainage.Name = "ebToChainage";
			this.ebToChainage.Value = ((double)(0));
			this.ebToChainage.TextChanged += new System.EventHandler(this.eb_TextChanged);
			this.ebToChainage.Leave += new System.EventHandler(this.ebToChainage_Leave);
			// 
			// ebFromChainage
			// 
			this.ebFromChainage.AcceptsReturn = true;
			this.ebFromChainage.AcceptsTab = true;
			this.ebFromChainage.IsEnter = false;
			resources.ApplyResources(this.ebFromChainage, "ebFromChainage");
			this.ebFromChainage.Name = "ebFromChainage";
			this.ebToChainage.Value = ((double)(0));
			this.ebFromChainage.TextChanged += new System.EventHandler(this.eb_TextChanged);
			this.ebFromChainage.Leave += new System.EventHandler(this.ebFromChainage_Leave);
			// 
			// MyErrorProvider
			// 
			this.MyErrorProvider.ContainerControl = this;
			// 
			// m_ChkSecondSheet
			// 
			resources.ApplyResources(this.m_ChkSecondSheet, "m_ChkSecondSheet");
			this.m_ChkSecondSheet.Name = "m_ChkSecondSheet";
			this.m_ChkSecondSheet.UseVisualStyleBackColor = true;
			// 
			// PrintRegSchemaForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "PrintRegSchemaForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Load += new System.EventHandler(this.PrintRegSchemaForm_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.tableLayoutPanel5.ResumeLayout(false);
			this.tableLayoutPanel5.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.MyErrorProvider)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}	
}
