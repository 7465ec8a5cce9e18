using System;

namespace Cyvovo.Core.Interaction
{
    /// <summary>
    /// A value one command of a composite makes when it executes and a later command of it reads:
    /// the later command is made before the value exists.
    /// </summary>
    /// <typeparam name="T">The type of the value.</typeparam>
    public class Future<T>
    {
        private T m_Value;
        private bool m_HasValue;

        /// <summary>
        /// Gets or sets the value; reading it before it is set throws <see cref="InvalidOperationException"/>.
        /// </summary>
        public T Value
        {
            get
            {
                if (!m_HasValue)
                    throw new InvalidOperationException("The value is not made yet");
                return m_Value;
            }
            set
            {
                m_Value = value;
                m_HasValue = true;
            }
        }
    }
}
