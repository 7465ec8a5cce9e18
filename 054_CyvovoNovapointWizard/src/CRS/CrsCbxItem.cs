/*
 * Wraps an integer key and its text as one item whose display string joins them with a colon, e.g.
 * key 3 and text "A" show as "3: A".
 */
using System.Collections.Generic;

namespace Cyvovo.Novapoint.Wizard.CRS
{
	class CrsCbxItem
	{
		public int Key { get; private set; }
		public string Text { get; private set; }

		internal CrsCbxItem(int value, string name) : this(new KeyValuePair<int, string>(value, name))
		{
		}

		public CrsCbxItem(KeyValuePair<int, string> value)
		{
			Key = value.Key;
			Text = value.Value;
		}

		public override string ToString()
		{
			return string.Format("{0}: {1}", Key, Text);
		}
	}
}
