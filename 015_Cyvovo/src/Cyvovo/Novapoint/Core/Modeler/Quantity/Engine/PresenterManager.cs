using System;
using System.Collections.Generic;
namespace Cyvovo.Novapoint.Core.Modeler.Quantity.Engine
{
    /// <summary>
    /// Runs the presenter plug-in selected by id and returns the file name that the plug-in
    /// reports. Disposing this manager calls PluginUtil.Clear.
    /// </summary>
    public class PresenterManager : IDisposable
    {
        List<MessageHandler> messageHandlers;

        public void SetWarningMessages(List<MessageHandler> messages)
        {
            messageHandlers = messages;
        }

        public string Run(string id, Model.QuantityResultModel model, string templateFilePath, string taskName)
        {
            IPresenterPlugin presenterPlugin = null;
            string fileName = null;

            presenterPlugin = PluginUtil.Instance().GetPresenterPlugin(id) as IPresenterPlugin;
            // The handlers are set before Run so the plug-in already has them when it produces the
            // report. They are null if SetWarningMessages was never called.
            presenterPlugin.SetWarningMessage(messageHandlers);
            fileName = presenterPlugin.Run(model, templateFilePath, taskName);
            // The empty using block disposes the plug-in right away. If the plug-in does not
            // implement IDisposable, the as-cast yields null and using skips it.
            using (presenterPlugin as IDisposable) { }
            return fileName;
        }
        public string Run(string id, Model.QuantityResultModel model, string templateFilePath)
        {
            IPresenterPlugin presenterPlugin = null;
            string fileName = null;
            presenterPlugin = PluginUtil.Instance().GetPresenterPlugin(id) as IPresenterPlugin;
            presenterPlugin.SetWarningMessage(messageHandlers);
            fileName = presenterPlugin.Run(model, templateFilePath);
            using (presenterPlugin as IDisposable) { }
            return fileName;
        }

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            // PluginUtil.Clear runs only on an explicit Dispose, because this class has no
            // finalizer.
            if (disposing)
            {
                // Release the managed resources you added in  
                // this derived class here.  
                PluginUtil.Clear();
            }
        }

        public void Dispose()
        {
            // Dispose(bool disposing) executes in two distinct scenarios.  
            // If disposing equals true, the method has been called directly  
            // or indirectly by a user's code. Managed and unmanaged resources  
            // can be disposed.  
            // If disposing equals false, the method has been called by the  
            // runtime from inside the finalizer and you should not reference  
            // other objects. Only unmanaged resources can be disposed.  
            Dispose(true);
            // This object will be cleaned up by the Dispose method.  
            // Therefore, you should call GC.SupressFinalize to  
            // take this object off the finalization queue  
            // and prevent finalization code for this object  
            // from executing a second time.  
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
