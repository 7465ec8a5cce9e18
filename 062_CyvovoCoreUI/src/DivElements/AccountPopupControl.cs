using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Core.UI.DivElements
{
    /// <summary>
    /// The drop down of the account button of the ribbon: a link that opens the Account page of
    /// the backstage.
    /// </summary>
    public class AccountPopupControl : UserControl
    {
        private readonly Action m_OpenAccountPage;

        /// <param name="openAccountPage">Opens the backstage on its Account page.</param>
        public AccountPopupControl(Action openAccountPage)
        {
            m_OpenAccountPage = openAccountPage;
            var link = new LinkLabel { Text = "Account", AutoSize = true, Location = new Point(8, 8) };
            link.LinkClicked += (sender, e) => m_OpenAccountPage?.Invoke();
            Controls.Add(link);
            Size = new Size(160, 32);
        }
    }
}
