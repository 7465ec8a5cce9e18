using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;
using QuadriBIMClientAPI.Model;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    /// <summary>
    /// Receives what was shared to a workset's project since the workset last received: the change sets, each
    /// with when, by whom and what it changed. With a preview the change sets received are shown, and OK writes
    /// them to the user log.
    /// </summary>
    public class QuadriDCMReceiveDialog : Form
    {
        private static readonly ILog m_Log = LogManager.GetLogger(typeof(QuadriDCMReceiveDialog));

        private readonly QuadriModel m_Model;

        /// <summary>
        /// For a receive without preview (<see cref="RunReceiveWithoutPreview"/>).
        /// </summary>
        public QuadriDCMReceiveDialog(QuadriModel model)
        {
            m_Model = model;
        }

        /// <summary>
        /// Shows the change sets received.
        /// </summary>
        /// <param name="model">The workset.</param>
        /// <param name="serverUpdates">The change sets received.</param>
        /// <param name="userName">The user logged on to the server.</param>
        public QuadriDCMReceiveDialog(QuadriModel model, ServerUpdates serverUpdates, string userName)
            : this(model)
        {
            CurrentServerUpdates = serverUpdates;
            Text = model.Name + " - " + userName;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 320);

            var list = new ListView
            {
                View = View.Details,
                FullRowSelect = true,
                Location = new Point(12, 12),
                Size = new Size(536, 260),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
            };
            list.Columns.Add("Shared", 130);
            list.Columns.Add("By", 90);
            list.Columns.Add("Description", 150);
            list.Columns.Add("Changes", 160);
            foreach (Transaction transaction in serverUpdates.TransactionList)
            {
                var item = new ListViewItem(transaction.TransactionDate);
                item.SubItems.Add(transaction.UserName);
                item.SubItems.Add(transaction.TaskDescription);
                item.SubItems.Add(string.Join(", ", transaction.TaskTypeList.Select(task => task.Name + " (" + task.ChangeType + ")")
                    .Concat(transaction.FeatureTypeList.Select(type => type.Name + " (" + type.FeatureList.Count + ")"))
                    .Concat(transaction.NetElementTypeList.Select(type => type.Name + " (" + type.NetElementList.Count + ")"))));
                list.Items.Add(item);
            }
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(473, 285), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            okButton.Click += (sender, e) => ServerUI.SendTransactionLogToUserLog(m_Model, CurrentServerUpdates);
            Controls.AddRange(new Control[] { list, okButton });
            AcceptButton = okButton;
        }

        /// <summary>
        /// The change sets received; null before a receive.
        /// </summary>
        public ServerUpdates CurrentServerUpdates { get; private set; }

        /// <summary>
        /// Logs on to the workset's server (asking for the user's password if need be) and receives; false when the
        /// log on fails or is cancelled, or the server refuses.
        /// </summary>
        public bool RunReceiveWithoutPreview()
        {
            string quadriModelName = Utilities.GetQuadriModelNameFromQuadriModel(m_Model);
            bool loginCancelled;
            if (!ServerUI.QuadriDCMConnect(quadriModelName, out loginCancelled))
            {
                m_Log.WarnFormat("No receive to {0}: {1}", quadriModelName, loginCancelled ? "the log on was cancelled" : "the log on failed");
                return false;
            }

            ServerUpdates serverUpdates;
            ServerOperationStatusCodeEnum status = ServerManagerFactory.Instance().getTransactionLog(quadriModelName, Utilities.getWorksetProperties(quadriModelName), out serverUpdates);
            if (!Utilities.CheckErrorCode(status, quadriModelName))
            {
                return false;
            }
            CurrentServerUpdates = serverUpdates;
            return true;
        }
    }
}
