using System;

namespace Cyvovo.Core.Model
{
    /// <summary>
    /// Base of the metadata a model carries about where it comes from (an import, an export, a
    /// conversion); a change of the metadata is reported.
    /// </summary>
    public abstract class MetaDataBase
    {
        /// <summary>Occurs when the metadata changed.</summary>
        public event EventHandler Changed;

        /// <summary>Reports that the metadata changed.</summary>
        protected void NotifyChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
