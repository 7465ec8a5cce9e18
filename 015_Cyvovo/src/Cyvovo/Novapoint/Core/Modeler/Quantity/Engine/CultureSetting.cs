using System;
using System.Globalization;
using System.Threading;

namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
	/// <summary>
	/// Switches the current thread to the English culture while numbers and formulas are written,
	/// and puts the previous culture back afterwards.
	/// </summary>
	public class CultureSetting : IDisposable
	{
		private CultureInfo m_previousCulture;

		public void SetEnglishCulture()
		{
			m_previousCulture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
		}

		public void RestoreCulture()
		{
			if (m_previousCulture != null)
				Thread.CurrentThread.CurrentCulture = m_previousCulture;
			m_previousCulture = null;
		}

		public void Dispose()
		{
			RestoreCulture();
		}
	}
}
