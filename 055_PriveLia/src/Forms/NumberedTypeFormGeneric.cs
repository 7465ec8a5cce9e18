using System;
using System.Drawing;
using System.Windows.Forms;

namespace PriveLia.Forms
{
	/// <summary>
	/// The dialog the structure's numbered types are defined in (niche types, cross connection
	/// profiles): the list of types ("number name"), a number and a name to add one with, and the
	/// selected one removed. Subclasses reach their collection.
	/// </summary>
	public abstract class NumberedTypeFormGeneric : Form
	{
		private readonly ListBox m_list = new ListBox();
		private readonly NumericUpDown m_no = new NumericUpDown();
		private readonly TextBox m_name = new TextBox();

		protected NumberedTypeFormGeneric(string title)
		{
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 300);
			m_list.SetBounds(10, 10, 340, 200);
			m_no.SetBounds(10, 220, 70, 22);
			m_no.Maximum = 9999;
			m_name.SetBounds(90, 220, 260, 22);
			Button add = new Button { Text = "Add", Bounds = new Rectangle(10, 260, 100, 28) };
			Button remove = new Button { Text = "Remove", Bounds = new Rectangle(120, 260, 100, 28) };
			Button close = new Button { Text = "Close", Bounds = new Rectangle(250, 260, 100, 28), DialogResult = DialogResult.OK };
			add.Click += delegate { AddType(); };
			remove.Click += delegate { RemoveSelectedType(); };
			Controls.AddRange(new Control[] { m_list, m_no, m_name, add, remove, close });
			AcceptButton = add;
			CancelButton = close;
			Load += delegate { FillList(); };
		}

		protected abstract int Count { get; }

		protected abstract string TypeAt(int index);

		protected abstract bool Add(int no, string name);

		protected abstract void RemoveAt(int index);

		private void FillList()
		{
			m_list.Items.Clear();
			for (int i = 0; i < Count; i++)
				m_list.Items.Add(TypeAt(i));
		}

		/// <summary>
		/// Adds the number and name typed; a type needs a name and a number no other type has.
		/// </summary>
		public bool AddType()
		{
			string name = m_name.Text.Trim();
			if (name == "" || !Add((int)m_no.Value, name))
			{
				MessageBox.Show(this, "A type needs a name and a number no other type has.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			FillList();
			m_name.Text = "";
			return true;
		}

		private void RemoveSelectedType()
		{
			if (m_list.SelectedIndex < 0)
				return;
			RemoveAt(m_list.SelectedIndex);
			FillList();
		}
	}
}
