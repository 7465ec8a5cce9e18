using System;
using System.Collections;
using System.Globalization;
using System.Runtime.InteropServices;
using CyvoVo.Novapoint.DomainSupport.Structure;

namespace structure
{
	/// <summary>
	/// Wraps one native cross connection of a cross connection group: where it leaves the tunnel
	/// (its chainage and side), the cross connection profile it is cut with, whether it is closed and
	/// its O value. Its values are read and written by their keys, as the cross connection grid
	/// lists them.
	/// </summary>
	public class BaseCrossConnection
	{
		/// <summary>
		/// The keys of the connection's values, in the order GetData lists them.
		/// </summary>
		public static readonly string[] Keys = { "Chainage", "Profile", "Side", "Closed", "O" };

		private unsafe CBaseCrossConnection* m_native;

		private bool m_deleteNative;

		public unsafe BaseCrossConnection(CBaseCrossConnection* native, [MarshalAs(UnmanagedType.U1)] bool deleteNative)
		{
			m_native = native;
			m_deleteNative = deleteNative;
		}

		public unsafe double Chainage
		{
			get { return NativeRecord.Get<double>(m_native, "Chainage"); }
		}

		/// <summary>
		/// Adds to the lists each value of the connection (as text; the chainage in the user's
		/// number format) and its key.
		/// </summary>
		public unsafe void GetData(ArrayList values, ArrayList keys)
		{
			foreach (string key in Keys)
			{
				keys.Add(key);
				values.Add(key == "Chainage" ? Chainage.ToString(CultureInfo.CurrentCulture) : NativeRecord.Get<string>(m_native, key) ?? "");
			}
		}

		/// <summary>
		/// Sets the value of a key; the chainage must be a number in the user's format.
		/// </summary>
		public unsafe void SetData(string key, string value)
		{
			if (Array.IndexOf(Keys, key) < 0)
				throw new ArgumentException("A cross connection has no value " + key + ".", "key");
			if (key == "Chainage")
				NativeRecord.Set(m_native, key, double.Parse(value, NumberStyles.Float, CultureInfo.CurrentCulture));
			else
				NativeRecord.Set(m_native, key, value ?? "");
		}
	}
}
