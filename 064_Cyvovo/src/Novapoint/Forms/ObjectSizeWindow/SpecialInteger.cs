/*
 * Holds an integer that can carry a text label in its place; instances order by the number alone.
 */
using DevExpress.XtraEditors.Repository;
using System;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.Forms.ObjectSizeWindow
{
	public class SpecialInteger : IComparable<SpecialInteger>, IComparable
	{
		public SpecialInteger (string specialValue)
		{
			// A labelled instance gets int.MinValue, so it sorts before any ordinary number in
			// ascending order.
			Value = int.MinValue;
			SpecialValue = specialValue;
		}
		public SpecialInteger (int value)
		{
			Value = value;
		}

		public int Value { get; set; }
		public string SpecialValue { get; set; }
		public int CompareTo (object obj) {
			var p = (SpecialInteger)obj;
			return Value.CompareTo(p.Value);
		}
		public int CompareTo (SpecialInteger other) {
			return Value.CompareTo(other.Value);
		}

        /// <summary>
        /// A set label is shown in place of the number.
        /// </summary>
        public override string ToString () => SpecialValue ?? Value.ToString();
	}
}
