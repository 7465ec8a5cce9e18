/*
 * Calls the stored setter with a fixed value on Dispose, so a using block can set a flag back on
 * exit; that value is false unless given.
 */
using System;

namespace Cyvovo.Novapoint.Core.IO.ConversionFileUI
{
    internal class AutoResetFlag : IDisposable
    {
        private bool m_resetValue;
        private Action<bool> m_setter;

        public AutoResetFlag(Action<bool> setter, bool resetValue)
        {
            m_setter = setter;
            m_resetValue = resetValue;
        }

        public AutoResetFlag(Action<bool> setter)
            : this(setter, false)
        { }

        public void Dispose()
        {
            m_setter(m_resetValue);
        }
    }
}
