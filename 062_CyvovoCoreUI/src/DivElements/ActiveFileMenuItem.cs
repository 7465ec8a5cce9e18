/*
 * A menu item captioned with a dock window's text that brings that window to the front when
 * clicked.
 */
using System.Windows.Forms;
using TD.SandDock;

namespace Cyvovo.Core.UI.DivElements
{
	internal class ActiveFileMenuItem : MenuItem
	{
		#region Constructors

		/// <summary>
		/// The caption is copied once here, so later changes to the window's Text do not update the
		/// item.
		/// </summary>
		public ActiveFileMenuItem(DockControl window)
			: base(window.Text)
		{
			this.m_Window = window;
		}

		#endregion

		#region Events

		protected override void OnClick(System.EventArgs e)
		{
			m_Window.Activate();
		}

		#endregion

		#region Variables

		private readonly DockControl m_Window;

		#endregion
	}
}
