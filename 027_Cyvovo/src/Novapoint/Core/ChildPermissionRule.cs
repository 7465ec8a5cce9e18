using System;

namespace Cyvovo.Novapoint.Core
{

    /// <summary>
    /// Child permission rule.
    /// </summary>
    public sealed class ChildPermissionRule : IEquatable<ChildPermissionRule>
    {
        #region Constants

        /// <summary>
        /// ANY_TAG
        /// </summary>
        private const string ANY_TAG = "<Any>";
        #endregion

        #region Member Data

        /// <summary>
        /// The tag.
        /// </summary>
        private string m_Tag;

        /// <summary>
        /// The child permissions allowed.
        /// </summary>
        private ChildPermission m_ChildPermission;

        /// <summary>
        /// True only for rules built by CreateAnyChildPermissionRule. Such rules carry an empty Tag
        /// and print as "&lt;Any&gt;".
        /// </summary>
        private bool m_Any;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ChildPermissionRule"/> class.
        /// </summary>
        public ChildPermissionRule(string tag, ChildPermission childPermission)
        {
            if (null == tag)
            {
                throw new ArgumentNullException("tag");
            }

            m_Tag = tag;
            m_ChildPermission = childPermission;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents the current
        /// <see cref="System.Object"/>.</returns>
        public sealed override string ToString()
        {
            string tag = null;

            // The text form is "tag:permission", for example "<Any>:X" for an any-rule. Equals and
            // GetHashCode both depend on this string.
            if (m_Any)
            {
                tag = ANY_TAG;
            }
            else
            {
                tag = m_Tag;
            }

            return string.Format("{0}:{1}", tag, m_ChildPermission);
        }

        /// <summary>
        /// Creates the any child permission rule.
        /// </summary>
        /// <returns>a new instance of ChildPermissionRule with Any set to true</returns>
        /// <param name='childPermission'>
        /// Child permission.
        /// </param>
        public static ChildPermissionRule CreateAnyChildPermissionRule(ChildPermission childPermission)
        {
            // The empty tag passes the null check in the constructor. m_Any is then set
            // afterwards, since no constructor takes it.
            ChildPermissionRule rule = new ChildPermissionRule(string.Empty, childPermission);

            rule.m_Any = true;

            return rule;
        }
        #region Properties

        public string Tag
        {
            get { return m_Tag; }
        }

        public ChildPermission ChildPermissions
        {
            get { return m_ChildPermission; }
        }

        /// <summary>
        /// Gets a value indicating whether this rule applied to any tags
        /// </summary>
        public bool Any
        {
            get { return m_Any; }
        }
        #endregion

        #region Standard Object Methods

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>A hash code for the current <see cref="System.Object"/>.</returns>
        public sealed override int GetHashCode()
        {
            // Hashes the case-sensitive string while Equals ignores case, so "Road:X" and "road:X"
            // compare equal but may hash differently. Such rules can miss each other in hash-based
            // collections.
            return ToString().GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to the current
        /// <see cref="System.Object"/>.
        /// </summary>
        /// <param name="other">The <see cref="System.Object"/> to compare with the current
        /// <see cref="System.Object"/>.</param>
        /// <returns>true, if the specified <see cref="System.Object"/> is equal to the current
        /// <see cref="System.Object"/>; otherwise, false.</returns>
        public bool Equals(ChildPermissionRule other)
        {
            if (null == this)
            {
                return null == other;
            }

            if (null == other)
            {
                return false;
            }

            // Because comparison goes through ToString, a plain rule with tag "<any>" equals a
            // real any-rule with the same permission.
            return string.Equals(ToString(), other.ToString(), StringComparison.InvariantCultureIgnoreCase);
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
            if (null == this)
            {
                return null == obj;
            }

            ChildPermissionRule other = obj as ChildPermissionRule;

            if (null == other)
            {
                return false;
            }

            return Equals(other);
        }
        #endregion

        /// <summary>
        /// Parses the specified input
        /// </summary>
        /// <returns>
        /// A ChildPermissionRules
        /// </returns>
        /// <param name='input'>
        /// Input string.
        /// </param>
        /// <exception cref="ArgumentNullException">Thrown if 'input' is null</exception>
        /// <exception cref="ArgumentException">Thrown if 'input' is not a valid ChildPermissionRule string</exception>
        public static ChildPermissionRule Parse(string input)
        {
            ChildPermissionRule parsed = null;

            if (null == input)
            {
                throw new ArgumentNullException("input");
            }

            parsed = null;
            if (!TryParse(input, out parsed))
            {
                throw new ArgumentException(
                    string.Format("The string '{0}' is not a valid input for ChildPermissionRule.Parse", input), "input");
            }

            return parsed;
        }

        /// <summary>
        /// Attempts to Parse the specified input.
        /// </summary>
        /// <returns>
        /// True if OK; false otherwise
        /// </returns>
        /// <param name='input'>
        /// Input string.
        /// </param>
        /// <param name='result'>
        /// Result.
        /// </param>
        public static bool TryParse(string input, out ChildPermissionRule result)
        {
            result = null;

            if (null == input)
            {
                return false; // We return false and not throw an exception here due to compatibility with .Net style methods
            }

            // Exactly one colon is required. A tag that itself contains ':' splits into more than
            // two parts and fails to parse, so ToString output with such a tag does not
            // round-trip.
            string[] parts = input.Split(new[]
            {
                ':'
            });

            if (parts.Length != 2)
            {
                return false;
            }

            ChildPermission figured = default(ChildPermission);
            // Enum.TryParse is case-sensitive here and also accepts numeric strings or
            // comma-separated flag names, so "3" may parse even if it names no member.
            if (!Enum.TryParse(parts[1].Trim(), out figured))
            {
                return false;
            }

            ChildPermissionRule value = null;

            string tag = parts[0].Trim();
            // Matching is ordinal and case-sensitive after trimming. Only the exact text "<Any>"
            // yields an any-rule; "<any>" becomes an ordinary tag.
            if (string.Equals(ANY_TAG, tag))
            {
                value = CreateAnyChildPermissionRule(figured);
            }
            else
            {
                value = new ChildPermissionRule(tag, figured);
            }

            result = value;
            return true;
        }
    }
}
