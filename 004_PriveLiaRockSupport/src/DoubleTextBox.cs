using System;
using System.Windows.Forms;

namespace PriveLia.RockSupport
{
	/// <summary>
	/// The number box of the rock support dialogs: the class library's box under the names these
	/// dialogs use, which also tells when the user pressed Enter in it (IsEnter, set before the
	/// text is reported changed; the dialog clears it).
	/// </summary>
	public class DoubleTextBox : PriveLiaClassLibrary.Controls.DoubleTextBox
	{
		public bool IsEnter { get; set; }

		public bool CanBeEmpty
		{
			get { return AcceptBlank; }
			set { AcceptBlank = value; }
		}

		/// <summary>
		/// The number of decimals the value is shown with; -1 as typed.
		/// </summary>
		public int Precision
		{
			get { return NumberOfDesimals; }
			set { NumberOfDesimals = value; }
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				IsEnter = true;
				OnTextChanged(EventArgs.Empty);
			}
			base.OnKeyDown(e);
		}
	}
}
