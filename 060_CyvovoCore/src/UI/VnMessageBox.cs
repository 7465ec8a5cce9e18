using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyvovo.Core.UI
{
    /// <summary>
    /// The application's message box: the standard one, owned by the main window where the caller
    /// gives no owner, with an optional further text under the message and an optional link that
    /// runs an action (e.g. "Show details").
    /// </summary>
    public static class VnMessageBox
    {
        public static DialogResult Show(string text)
        {
            return Show(null, text, string.Empty);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(null, text, caption, buttons);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(null, text, caption, buttons, icon);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, VnMessageBoxIcon icon)
        {
            return Show(null, text, caption, buttons, ToMessageBoxIcon(icon));
        }

        public static DialogResult Show(IWin32Window owner, string text)
        {
            return Show(owner, text, string.Empty);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return Show(owner, text, caption, MessageBoxButtons.OK);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return Show(owner, text, caption, buttons, MessageBoxIcon.None);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, VnMessageBoxIcon icon)
        {
            return Show(owner, text, caption, buttons, ToMessageBoxIcon(icon));
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // The single call into the standard box. A null owner becomes the main form when that
            // form can own a dialog; otherwise it stays null.
            return MessageBox.Show(OwnerOrMainForm(owner), text, caption, buttons, icon, defaultButton);
        }

        /// <summary>
        /// Shows the message with a further text under it.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, VnMessageBoxIcon icon, MessageBoxDefaultButton defaultButton, string furtherText)
        {
            // Null and empty further texts leave the message as it is. Otherwise a blank line
            // separates the two, e.g. "Saved." and "Restart needed." become "Saved.", an empty
            // line, then "Restart needed.".
            if (!string.IsNullOrEmpty(furtherText))
            {
                text = text + Environment.NewLine + Environment.NewLine + furtherText;
            }
            return Show(owner, text, caption, buttons, ToMessageBoxIcon(icon), defaultButton);
        }

        /// <summary>
        /// Shows the message with a link under it that runs <paramref name="linkAction"/> while the
        /// message stays open, and a further text under the link.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton, string linkText, Action linkAction, string furtherText)
        {
            // A form of its own is built because the standard box cannot hold a link. The using
            // block disposes it, with its controls, once ShowDialog returns.
            using (var form = new Form())
            {
                form.Text = caption;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.StartPosition = FormStartPosition.CenterParent;
                form.AutoSize = true;
                form.AutoSizeMode = AutoSizeMode.GrowAndShrink;

                var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12) };
                // A height of 0 in MaximumSize leaves the height free, so text longer than 480
                // pixels wraps onto more lines instead of widening the dialog.
                layout.Controls.Add(new Label { Text = text, AutoSize = true, MaximumSize = new Size(480, 0) });
                // The link appears only when it has both a text and an action. Clicking it runs
                // the action without closing the dialog.
                if (!string.IsNullOrEmpty(linkText) && linkAction != null)
                {
                    var link = new LinkLabel { Text = linkText, AutoSize = true };
                    link.LinkClicked += (s, e) => linkAction();
                    layout.Controls.Add(link);
                }
                if (!string.IsNullOrEmpty(furtherText))
                {
                    layout.Controls.Add(new Label { Text = furtherText, AutoSize = true, MaximumSize = new Size(480, 0) });
                }

                var buttonPanel = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom };
                Button[] shown = AddButtons(buttonPanel, buttons);
                layout.Controls.Add(buttonPanel);
                form.Controls.Add(layout);

                // Maps the default button to an index that is clamped below to the buttons
                // actually shown. For example, Button3 with YesNo gives Min(2, 1) = 1, so No
                // becomes the default.
                int defaultIndex = defaultButton == MessageBoxDefaultButton.Button3 ? 2 : defaultButton == MessageBoxDefaultButton.Button2 ? 1 : 0;
                form.AcceptButton = shown[System.Math.Min(defaultIndex, shown.Length - 1)];
                // Escape and the close box pick the last button: Cancel for OKCancel, No for
                // YesNo, and OK itself when OK is the only button.
                form.CancelButton = shown[shown.Length - 1];
                // Each button carries a DialogResult, so clicking one closes the modal form and
                // ShowDialog returns that button's result.
                return form.ShowDialog(OwnerOrMainForm(owner));
            }
        }

        /// <summary>
        /// Makes one button per result of the given set, in reading order. Any value not listed,
        /// including OK, gives a single OK button. Returns the buttons indexed in that order, so
        /// index 0 is the leftmost.
        /// </summary>
        private static Button[] AddButtons(FlowLayoutPanel panel, MessageBoxButtons buttons)
        {
            DialogResult[] results;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: results = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                case MessageBoxButtons.AbortRetryIgnore: results = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                case MessageBoxButtons.YesNo: results = new[] { DialogResult.Yes, DialogResult.No }; break;
                case MessageBoxButtons.RetryCancel: results = new[] { DialogResult.Retry, DialogResult.Cancel }; break;
                default: results = new[] { DialogResult.OK }; break;
            }
            var shown = new Button[results.Length];
            // Right to left: the last button is added first.
            for (int i = results.Length - 1; i >= 0; i--)
            {
                // The button's caption is the enum name, e.g. "Retry".
                shown[i] = new Button { Text = results[i].ToString(), DialogResult = results[i] };
                panel.Controls.Add(shown[i]);
            }
            return shown;
        }

        /// <summary>
        /// A given owner is used as it is. Otherwise the main form is used only if it exists, is
        /// not disposed and is visible. In every other case null is returned, so the dialog opens
        /// without an owner.
        /// </summary>
        private static IWin32Window OwnerOrMainForm(IWin32Window owner)
        {
            if (owner != null)
                return owner;
            var mainForm = Cyvovo.Core.Application.ApplicationBase.Instance?.MainForm;
            return mainForm != null && !mainForm.IsDisposed && mainForm.Visible ? mainForm : null;
        }

        /// <summary>
        /// None and any value not listed map to no icon.
        /// </summary>
        private static MessageBoxIcon ToMessageBoxIcon(VnMessageBoxIcon icon)
        {
            switch (icon)
            {
                case VnMessageBoxIcon.Error: return MessageBoxIcon.Error;
                case VnMessageBoxIcon.Warning: return MessageBoxIcon.Warning;
                case VnMessageBoxIcon.Exclamation: return MessageBoxIcon.Exclamation;
                case VnMessageBoxIcon.Information: return MessageBoxIcon.Information;
                case VnMessageBoxIcon.Question: return MessageBoxIcon.Question;
                default: return MessageBoxIcon.None;
            }
        }
    }
}
