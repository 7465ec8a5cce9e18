/*
 * Empty argument object passed to the args overloads of SectionHandlerBase.Read.
 */
using System;

namespace Cyvovo.Core.Configuration
{
    public class SectionReadArgs : EventArgs
    {
        #region Construction
        public SectionReadArgs()
        {
        }
        #endregion
    }
}
