using System;

namespace Cyvovo.Novapoint.Core
{

    /// <summary>
    /// Task property enum value.
    /// </summary>
    public sealed class TaskPropertyEnumValue : IEquatable<TaskPropertyEnumValue>
    {
        /// <summary>
        /// Underlying value
        /// </summary>
        private int m_Value;

        /// <summary>
        /// The caption
        /// </summary>
        private string m_Caption;

        /// <summary>
        /// The description
        /// </summary>
        private string m_Description;

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskPropertyEnumValue"/> class.
        /// </summary>
        public TaskPropertyEnumValue(int value, string caption, string description)
        {
            // Fields are assigned before the caption check, but a null caption still throws, so no
            // instance ever exists with a null caption.
            m_Value = value;
            m_Caption = caption;
            m_Description = description;

            if (null == caption)
            {
                throw new ArgumentNullException("caption");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskPropertyEnumValue"/> class.
        /// </summary>
        public TaskPropertyEnumValue(int value, string caption)
        {
            // This overload leaves the description null. Equals and GetHashCode handle a null
            // description, and the XML writer then omits the Description element.
            m_Value = value;
            m_Caption = caption;

            if (null == caption)
            {
                throw new ArgumentNullException("caption");
            }
        }

        public int Value
        {
            get { return m_Value; }
        }

        public string Caption
        {
            get { return m_Caption; }
        }

        public string Description
        {
            get { return m_Description; }
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>A hash code for the current <see cref="System.Object"/>.</returns>
        public sealed override int GetHashCode()
        {
            // Combines value, caption and description with seed 391 and multiplier 23. For value
            // 2, the first step gives 2 + 391 = 393, and the caption hash is then added to 393 *
            // 23.
            int hash = m_Value.GetHashCode() + 391;
            hash = m_Caption.GetHashCode() + hash * 23;
            // A null description adds nothing, so values that differ only by null versus a
            // description still hash apart through the other fields. Equals treats null and empty
            // as different.
            if (null != m_Description)
            {
                hash = m_Description.GetHashCode() + hash * 23;
            }

            return hash;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to the current
        /// <see cref="System.Object"/>.
        /// </summary>
        /// <param name="other">The <see cref="System.Object"/> to compare with the current
        /// <see cref="System.Object"/>.</param>
        /// <returns>true, if the specified <see cref="System.Object"/> is equal to the current
        /// <see cref="System.Object"/>; otherwise, false.</returns>
        public bool Equals(TaskPropertyEnumValue other)
        {
            if (null == other)
            {
                return false;
            }

            if (m_Value != other.Value)
            {
                return false;
            }

            // Ordinal, case-sensitive comparison, so "Yes" and "yes" are different enum values.
            if (!string.Equals(m_Caption, other.Caption, StringComparison.Ordinal))
            {
                return false;
            }

            if (!string.Equals(m_Description, other.Description, StringComparison.Ordinal))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to the current
        /// <see cref="System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with the current
        /// <see cref="System.Object"/>.</param>
        /// <returns>true, if the specified <see cref="System.Object"/> is equal to the current
        /// <see cref="System.Object"/>; otherwise, false.</returns>
        public sealed override bool Equals(object obj)
        {
            // Inside an instance method this is never null, so control always reaches the typed
            // Equals below. An object of another type becomes null through the cast and compares
            // unequal.
            if (null == this)
            {
                return null == obj;
            }

            return Equals(obj as TaskPropertyEnumValue);
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the current
        /// <see cref="System.Object"/>.</returns>
        public sealed override string ToString()
        {
            // The caption doubles as the display text, which makes it usable directly as a list
            // item label.
            return m_Caption;
        }
    }
}
