/*
 * Shows a dialog for listing, adding, removing and changing the user roles of one private feature
 * catalog standard through a QuadriConfigurationClient. When the form is shown it fetches the
 * roles into m_UserRoles, and the virtual-mode grid reads that array through CellValueNeeded. A
 * successful add appends to the array, while a successful delete or role change refetches it. Each
 * server call is wrapped in SetBusy(true) and SetBusy(false), which set m_Busy, swap the cursor
 * and recompute whether the add button is enabled. The "..." button column opens a context menu
 * whose handlers act on m_CurrentUserRole, the row captured when the button was clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cyvovo.Core.UI;
using static Cyvovo.Novapoint.Tools.QuadriConfiguration.QuadriConfigurationClient;

namespace Cyvovo.Novapoint.Forms
{
    public partial class QcPrivateFeatureCatalogSharingForm : Form
    {
        /// <summary>
        /// Wraps a Roles value so the combo box and the grid show its enum name, and so
        /// btnAddUser_Click can pattern-match the selected combo item.
        /// </summary>
        private class RoleItem
        {
            public RoleItem(Roles role)
            {
                Role = role;
            }
            public Roles Role { get; }

            public override string ToString()
            {
                return Role.ToString();
            }
        }

        private readonly QuadriConfigurationClient m_QcClient;
        private readonly string m_StandardId;
        private UserRole[] m_UserRoles;
        private UserRole m_CurrentUserRole;
        /// <summary>
        /// Holds the source for the add call in flight; btnAddUser_Click clears it in its finally
        /// only if it still holds that call's own source.
        /// </summary>
        private CancellationTokenSource m_Cancellation;

        private bool m_Busy; // Set to true while we are talking to the server (i.e. awaiting a Task)

        public QcPrivateFeatureCatalogSharingForm(QuadriConfigurationClient qcClient, string standardId)
        {
            m_QcClient = qcClient ?? throw new ArgumentNullException(nameof(qcClient));
            m_StandardId = standardId ?? throw new ArgumentNullException(nameof(standardId));
            InitializeComponent();
            // Only Viewer and Editor are offered, so a new user can never be added as Owner;
            // selecting index 0 (Viewer) means UpdateEnabledStatus finds a RoleItem from the
            // start.
            cbxRole.Items.AddRange(new object[]
            {
                new RoleItem(Roles.Viewer),
                new RoleItem(Roles.Editor),
            });
            cbxRole.SelectedIndex = 0;
        }

        /// <summary>
        /// The first fetch runs after the form is visible, so the wait cursor and any error message
        /// appear on screen.
        /// </summary>
        private async void QcPrivateFeatureCatalogSharingForm_Shown(object sender, EventArgs e)
        {
            await RefreshUserRoles();
        }

        private void dgrUserRoles_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // Rows can be asked for before the first fetch or after the array shrinks, so
            // out-of-range requests leave the value null; the button column shows "..." from its
            // column text.
            if(m_UserRoles != null && e.RowIndex < m_UserRoles.Length)
            {
                switch(e.ColumnIndex)
                {
                case 0:
                    e.Value = m_UserRoles[e.RowIndex].EMail;
                    break;
                case 1:
                    e.Value = new RoleItem(m_UserRoles[e.RowIndex].Role).ToString();
                    break;
                default:
                    // Keep value null
                    break;
                }
            }
        }

        private void tbxEmail_TextChanged(object sender, EventArgs e)
        {
            UpdateEnabledStatus();
        }

        private async void btnAddUser_Click(object sender, EventArgs e)
        {
            var email = tbxEmail.Text.Trim();
            // The button is enabled only when a RoleItem is selected, and the list is drop-down
            // only with index 0 preselected, so this throw guards an unreachable state.
            if(cbxRole.SelectedItem is not RoleItem role) throw new InvalidOperationException("No RoleItem selected in Role combobox");

            using var cancellation = new CancellationTokenSource();
            m_Cancellation = cancellation;
            SetBusy(true);

            try
            {
                var result = await m_QcClient.CreateUserRoleForPrivateFeatureCatalogStandard(m_StandardId, email, role.Role, cancellation.Token);
                if(result.IsSuccess)
                {
                    // Appends locally instead of refetching; with 3 rows the grid becomes 4, and
                    // with no earlier fetch it becomes a one-element array.
                    var userRoles = m_UserRoles?.Append(result.Value).ToArray() ?? new[] { result.Value };
                    UpdateUserRolesGrid(userRoles);
                    
                    lblInfoMsg.Text = $"User Role for {result.Value.Role} {result.Value.EMail} created successfully";
                    // Clearing the text fires TextChanged, and the empty address then disables the
                    // add button.
                    tbxEmail.Text = string.Empty; // Clear after adding
                }
                else
                {
                    lblInfoMsg.Text = "Unable to create user role. " + result.ProblemDetails?.Detail;
                }
            }
            finally
            {
                // The comparison keeps a source stored by a later call from being cleared by an
                // earlier one.
                if(m_Cancellation == cancellation) m_Cancellation = null;
                SetBusy(false);
            }
        }

        private void dgrUserRoles_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores header clicks (row -1), clicks outside the "..." column, rows beyond the
            // array and clicks while a call is running, so the menu cannot start a second server
            // call.
            if (m_UserRoles == null || e.RowIndex < 0 || e.ColumnIndex != colMoreButton.Index
                || e.RowIndex >= m_UserRoles.Length || m_Busy)
                return;

            m_CurrentUserRole = m_UserRoles[e.RowIndex];
            
            // For an Owner row, delete is hidden and every role item is disabled; the Owner item
            // is always disabled, so the menu can never assign Owner.
            var isNotOwner = m_CurrentUserRole.Role != Roles.Owner;
            deleteToolStripMenuItem.Visible = isNotOwner;
            ownerToolStripMenuItem.Checked = m_CurrentUserRole.Role == Roles.Owner;
            ownerToolStripMenuItem.Enabled = false;
            editorToolStripMenuItem.Checked = m_CurrentUserRole.Role == Roles.Editor;
            viewerToolStripMenuItem.Checked = m_CurrentUserRole.Role == Roles.Viewer;
            editorToolStripMenuItem.Enabled = isNotOwner;
            viewerToolStripMenuItem.Enabled = isNotOwner;

            ctmUserRoleThreeDots.Show(Cursor.Position);
        }

        private async void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The role is checked again because the menu item only hides delete; an Owner row is
            // never deleted here.
            if (m_CurrentUserRole == null || m_CurrentUserRole.Role == Roles.Owner) return;
            var result = VnMessageBox.Show(this,
                "Are you sure you wish to remove the user role?",
                "Remove User Role", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (result != DialogResult.Yes) return;

            SetBusy(true);
            try
            {
                var userRoleEmail = m_CurrentUserRole.EMail;
                var response = await m_QcClient.DeleteStandardUserRole(m_StandardId, userRoleEmail);

                if(response.IsSuccess)
                {
                    lblInfoMsg.Text = $"User role {userRoleEmail} removed successfully";
                    // RefreshUserRoles sets busy false in its own finally, so the busy state ends
                    // when the refresh ends, before this finally runs.
                    await RefreshUserRoles();
                }
                else
                {
                    lblInfoMsg.Text = $"Unable to remove user role {userRoleEmail}";
                }
            }
            finally
            {
                SetBusy(false);
            }
        }

        private async void editorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Acts only on a Viewer, and the viewer handler only on an Editor, so choosing the
            // role already checked does nothing.
            if (m_CurrentUserRole == null || m_CurrentUserRole.Role != Roles.Viewer) return;

            var result = VnMessageBox.Show(this,
                "Are you sure you want to change the user role?", "Change User Role",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (result != DialogResult.Yes) return;

            await ChangeUserRoleAsync(m_CurrentUserRole.EMail, Roles.Editor);
        }

        private async void viewerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_CurrentUserRole == null || m_CurrentUserRole.Role != Roles.Editor) return;

            var result = VnMessageBox.Show(this,
                "Are you sure you want to change the user role?", "Change User Role",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (result != DialogResult.Yes) return;

            await ChangeUserRoleAsync(m_CurrentUserRole.EMail, Roles.Viewer);
        }

        /// <summary>
        /// On failure no message is written, so lblInfoMsg keeps its previous text.
        /// </summary>
        private async Task ChangeUserRoleAsync(string userRoleEmail, Roles newRole)
        {
            SetBusy(true);
            try
            {
                var response = await m_QcClient.ChangeStandardUserRole(m_StandardId, userRoleEmail, newRole);
                if(response.IsSuccess)
                {
                    // A null Value leaves the role part of the message empty.
                    lblInfoMsg.Text = $"Role changed to {response.Value?.Role} successfully for user {userRoleEmail}";
                    await RefreshUserRoles();
                }
            }
            finally
            {
                SetBusy(false);
            }
        }

        /// <summary>
        /// Returns the new row count, or -1 on failure, in which case the grid and m_UserRoles stay
        /// unchanged.
        /// </summary>
        private async Task<int> RefreshUserRoles()
        {
            SetBusy(true);
            try
            {
                var result = await m_QcClient.GetStandardUserRoles(m_StandardId);
                if(result.IsSuccess)
                {
                    return UpdateUserRolesGrid(result.Value);
                }
                else
                {
                    lblInfoMsg.Text = "Unable to retrieve user roles. " + result.ProblemDetails?.ToStringDetailed();
                    return -1; // Indicate error
                }
            }
            finally
            {
                SetBusy(false);
            }
        }

        private int UpdateUserRolesGrid(UserRole[] userRoles)
        {
            var len = userRoles != null ? userRoles.Length : 0;
            // The array is stored before RowCount changes because resizing makes the grid request
            // cell values at once; Invalidate repaints rows when the count stays the same. A null
            // array gives zero rows.
            m_UserRoles = userRoles;
            dgrUserRoles.RowCount = len;
            dgrUserRoles.Invalidate();
            return len;
        }

        private bool ValidateEMail(string email)
        {
            if(string.IsNullOrWhiteSpace(email)) return false;

            var posAt = email.IndexOf('@');
            if (posAt < 1 || posAt != email.LastIndexOf('@')) return false;

            return posAt <= email.LastIndexOf('.');
        }

        private void UpdateEnabledStatus()
        {
            var email = tbxEmail.Text?.Trim();
            // Adding is blocked while busy as well as for an invalid address or a missing role.
            btnAddUser.Enabled = !m_Busy && ValidateEMail(email) && cbxRole.SelectedItem is RoleItem;
        }

        /// <summary>
        /// Called on entering and leaving every server call; it recomputes the add button each
        /// time, so the button stays disabled while a call is running.
        /// </summary>
        private void SetBusy(bool busy)
        {
            m_Busy = busy;
            this.Cursor = busy ? Cursors.WaitCursor : Cursors.Default;
            UpdateEnabledStatus();
        }
    }
}
