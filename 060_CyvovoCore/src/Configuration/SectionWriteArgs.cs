/*
 * Empty argument object passed to the args overloads of SectionHandlerBase.Write.
 */
using System;

namespace Cyvovo.Core.Configuration
{
    public class SectionWriteArgs : EventArgs
    {

        #region Construction
        public SectionWriteArgs()
        {
        }
        #endregion
    }
}
