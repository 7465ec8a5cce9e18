/*
 * Context menu strip that calls startUnfilterMsg whenever it becomes visible, and removes its
 * Windows mouse and keyboard hooks when it is hidden or disposed. The two hook handles are static,
 * so all instances share them.
 */
namespace Cyvovo.Novapoint.Core.Network
{
#pragma warning disable 1591
using System;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

    public partial class UnfilterMouseMsgContextMenu : ContextMenuStrip
    {
        /// <summary>
        /// Null means no mouse hook is held; the keyboard handle below follows the same rule.
        /// </summary>
        private unsafe static global::HHOOK__* ms_MouseMsgHookHandle;
        private unsafe static global::HHOOK__* ms_KBMsgHookHandle;
        public UnfilterMouseMsgContextMenu()
        {
        // If subscribing to VisibleChanged throws, the finally block disposes the half-built menu
        // before the exception propagates.
        bool constructedSuccessfully = false;

            try
            {
                this.VisibleChanged += This_VisibleChanged;
                constructedSuccessfully = true;
            }
      finally
      {
          if (!constructedSuccessfully) 
          {
            Dispose();
          }
      }
    }

        private void ReleaseManaged()
        {
            this.ReleaseHooks();
        }

        private void ReleaseHooks()
        {
            this.stopUnfilterMsg();
        }

        protected void This_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                this.startUnfilterMsg();
            }
            else
            {
                this.stopUnfilterMsg();
            }
        }

        /// <summary>
        /// Each handle is reset to null only when UnhookWindowsHookEx returns nonzero, which means
        /// success; on failure the handle is kept so a later hide or dispose tries again. With both
        /// handles null it does nothing.
        /// </summary>
        private unsafe void stopUnfilterMsg()
        {
            if (ms_MouseMsgHookHandle != null && global::Module1.UnhookWindowsHookEx(ms_MouseMsgHookHandle) != 0)
            {
                ms_MouseMsgHookHandle = null;
            }
            if (ms_KBMsgHookHandle != null && global::Module1.UnhookWindowsHookEx(ms_KBMsgHookHandle) != 0)
            {
                ms_KBMsgHookHandle = null;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Both paths remove the hooks first and call the base Dispose in a finally block, so
            // the base is disposed even if unhooking throws.
            if (disposing)
            {
                try
                {
                    this.ReleaseManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    this.ReleaseHooks();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        static unsafe UnfilterMouseMsgContextMenu()
        {
            ms_MouseMsgHookHandle = null;
            ms_KBMsgHookHandle = null;
        }
  }
}
