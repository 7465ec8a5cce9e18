/*
 * A user control for writing an attribute value that may be a regular expression and testing it
 * against sample strings shown in a list view. Each sample row has an empty result column and an
 * empty group column, and a trailing placeholder row lets the user add new samples. Validating the
 * value box reruns the test. Choosing an edit method in the combo box detaches the previous method
 * and attaches the new one. The static SaveFields instance carries the boxes, the chosen method
 * and the added samples across instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using Cyvovo.Novapoint.Core.IO.ConversionFileDomain;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
	public partial class RegularExpControl : UserControl
	{
		/// <summary>
		/// Keeps the entered fields between uses of the control
		/// </summary>
		internal class SaveFields
		{
			public string CharacterField;
			public string DelimiterField;
			public string PositionField;
			/// <summary>
			/// Samples typed into the placeholder row; the TestValues setter appends them after the
			/// supplied values and then empties this list.
			/// </summary>
			public List<string> AddedValue = new List<string>();
			/// <summary>
			/// Index into m_cbMethods, restored by the constructor.
			/// </summary>
			public int SelectedMethod;
		}

		/// <summary>
		/// Static, so it is shared by every instance; it stays null until a control is left or a
		/// sample is added, and while null the constructor selects the first method.
		/// </summary>
		static SaveFields m_saveField;


		/// <summary>
		/// An edit method is hooked to a control by attach and unhooked by detach; ToString returns
		/// Name so the combo box shows that text.
		/// </summary>
		internal abstract class RegularExpEditMethod
		{
			public abstract string Name { get; }
			public override string ToString() { return Name; }
			public abstract void attach(RegularExpControl control);
			public abstract void detach();
		}

		/// <summary>
		/// Display the currently opened sub edit control
		/// </summary>
		RegularExpEditMethod m_curEditMethod;

		List<string> m_testValues;

		public RegularExpControl()
		{
			InitializeComponent();

			m_cbMethods.Items.Add(new RegExMatchSubstringMethod());
			m_cbMethods.Items.Add(new RegExSelectSubElementMethod());
			m_cbMethods.Items.Add(new RegExSelectSubElementMinusSomeChar());
			m_cbMethods.Items.Add(new RegExSelectSubElementMinusSomeCharOnRight());
			m_cbMethods.Items.Add(new RegExAdvancedEditMethod());
			if (m_saveField != null)
			{
				m_txtMinusChar.Text = m_saveField.CharacterField;
				m_txtDelimiter.Text = m_saveField.DelimiterField;
				m_txtPosition.Text = m_saveField.PositionField;
				// Setting SelectedIndex raises SelectedIndexChanged, so the restored method is
				// attached here, after the text boxes are filled.
				m_cbMethods.SelectedIndex = m_saveField.SelectedMethod;
			}
			else
			{
				m_cbMethods.SelectedIndex = 0;
			}
		}

		public List<string> TestValues
		{
			get { return m_testValues; }
			set
			{
				m_testValues = value;
				// Supplied and saved samples get two extra sub items; the placeholder added last
				// has only one, which is how ShowTestResult and the edit handlers tell it apart.
				m_results.Items.Clear();
				if (value != null)
				{
					// First set these value to be able to verify the syntax
					foreach (string val in value)
					{
						ListViewItem i = new ListViewItem(val);
						i.SubItems.Add(string.Empty);
						i.SubItems.Add(string.Empty);
						m_results.Items.Add(i);
					}
					// Then add the saved fields showing that regexp works there too...
					if (m_saveField != null)
					{
						foreach (string addedValue in m_saveField.AddedValue)
						{
							ListViewItem i = new ListViewItem(addedValue);
							i.SubItems.Add(string.Empty);
							i.SubItems.Add(string.Empty);
							m_results.Items.Add(i);
						}
						// And clear !
						m_saveField.AddedValue.Clear();
					}
					m_results.Items.Add(Properties.Resources.NewValue);
				}
			}
		}

		AttributeValue m_value;

		public AttributeValue Value
		{
			get
			{
				// Reads refresh m_value from the text box, so the Value setter must have run
				// first.
				m_value.Value = m_txtVal.Text;
				m_value.IsExpression = AttributeValue.IsRegEx(m_txtVal.Text, false);
				return m_value;
			}
			set
			{
				if (value == null)
				{
					m_value = new AttributeValue();
				}
				else
				{
					m_value = new AttributeValue(value);
				}

				m_txtVal.Text = m_value.Value;
			}
		}

		public string IsValid()
		{
			if (string.IsNullOrEmpty(Value.Value))
			{
				return null;
			}
			Regex exp = null;
			// Returns whatever string MakeExp gives back, or null for an empty value without
			// building anything.
			return Value.MakeExp(ref exp);
		}

		Regex MakeExp()
		{
			Regex exp = null;
			m_value.MakeExp(ref exp);
			return exp;
		}


		public void ShowTestResult()
		{
			m_results.SuspendLayout();
			m_value.Value = m_txtVal.Text;
			// If the value is not taken as a regex, or no Regex can be built from it, the
			// plain-equality loop below runs instead.
			bool testFixedValue = m_value.IsRegEx(false);
			if (testFixedValue)
			{
				Regex exp = MakeExp();
				// If the value can not be transformed we do a simple test by checking the values
				if (exp != null)
				{
					foreach (ListViewItem itm in m_results.Items)
					{
						// The last one is the new value
						if (itm.SubItems.Count >= 3)
						{
							string result = exp.IsMatch(itm.Text) ? Properties.Resources.TRUE : Properties.Resources.FALSE;
							itm.SubItems[1].Text = result;
							// Now we can extract values
							Match m = exp.Match(itm.Text);
							if (m.Success)
							{
								// Groups[1] is empty when the pattern has no capturing group.
								itm.SubItems[2].Text = m.Groups[1].Value;
							}
							else
							{
								itm.SubItems[2].Text = string.Empty;
							}
						}
					}
				}
				else
				{
					testFixedValue = false;
				}
			}

			if (!testFixedValue)
			{
				foreach (ListViewItem itm in m_results.Items)
				{
					// The last one is the new value
					if (itm.SubItems.Count >= 3)
					{
						// For example, with the value "abc", a row "abc" gets TRUE and a row
						// "abcd" gets FALSE.
						string result = itm.Text == m_value.Value ? Properties.Resources.TRUE : Properties.Resources.FALSE;
						itm.SubItems[1].Text = result;
						// No match !
						itm.SubItems[2].Text = string.Empty;
					}
				}
			}
			m_results.ResumeLayout();
		}

		void OnValidateValue(object sender, CancelEventArgs e)
		{
			ShowTestResult();
		}

		void OnAfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			// Only the last row, the placeholder, becomes a sample; a blank label cancels the
			// edit, so the placeholder stays.
			if (e.Item == m_results.Items.Count - 1)
			{
				if (string.IsNullOrWhiteSpace(e.Label))
				{
					e.CancelEdit = true;
					return;
				}

				ListViewItem itm = m_results.Items[e.Item];
				// The two sub items turn the edited placeholder into a test row, and a fresh
				// placeholder is appended below it.
				itm.SubItems.Add(string.Empty);
				itm.SubItems.Add(string.Empty);
				m_results.Items.Add(Properties.Resources.NewValue);
				if (m_saveField == null)
				{
					m_saveField = new SaveFields();
				}

				m_saveField.AddedValue.Add(e.Label);
			}
		}

		void OnClickOnResult(object sender, EventArgs e)
		{
			ListViewHitTestInfo i = m_results.HitTest(m_results.PointToClient(System.Windows.Forms.Cursor.Position));
			// Clicking opens only the placeholder row for editing.
			if ((i.Item != null) && (i.Item.Index == m_results.Items.Count - 1))
			{
				i.Item.BeginEdit();
			}
		}

		void OnEditMethodChanged(object sender, EventArgs e)
		{
			if (m_curEditMethod != null)
			{
				// Detach comes before attach, so only the newly selected method stays hooked to
				// this control.
				m_curEditMethod.detach();
			}
			m_curEditMethod = (RegularExpEditMethod)m_cbMethods.SelectedItem;
			m_curEditMethod.attach(this);
		}

		private void RegularExpControl_Leave(object sender, EventArgs e)
		{
			if (m_saveField == null)
			{
				m_saveField = new SaveFields();
			}

			// Leaving the control snapshots the method index and the three text boxes for the next
			// instance.
			m_saveField.SelectedMethod = m_cbMethods.SelectedIndex;
			m_saveField.CharacterField = m_txtMinusChar.Text;
			m_saveField.DelimiterField = m_txtDelimiter.Text;
			m_saveField.PositionField = m_txtPosition.Text;
		}
	}
}
