namespace Cyvovo.Novapoint.Core
{
    using System;
    using Cyvovo.Core.Model;

    /// <summary>
    /// <see cref="QuadriBaseCondition"/> for a <see cref="TemporaryLockObject"/>.
    /// </summary>
    public class TemporaryLockCondition : QuadriBaseCondition
    {
        /// <summary>
        /// Items are matched when their InConflict flag equals this value, so false selects locks
        /// that are free of conflict.
        /// </summary>
        private bool m_ConflictState;

        /// <summary>
        /// Builds a <see cref="QuadriBaseCondition"/> based on a <see cref="TemporaryLockObject"/>.
        /// </summary>
        public TemporaryLockCondition(bool conflictState) : base()
        {
            this.m_ConflictState = conflictState;
        }

        /// <summary>
        /// Builds a <see cref="QuadriBaseCondition"/> based on a <see cref="TemporaryLockObject"/>.
        /// </summary>
        public TemporaryLockCondition() : base()
        {
            this.m_ConflictState = false;
        }

        /// <summary>
        /// Accessor for <c>m_ConflictState</c>.
        /// </summary>
        public bool ConflictState
        {
            get { return this.m_ConflictState; }
            set
            {
                // Raises the change notification only on a real change, so setting the same value
                // does not trigger a rule refresh.
                if (value != this.m_ConflictState)
                {
                    this.m_ConflictState = value;
                    this.OnChanged(RuleChangeFlags.ChangeFlag1);
                }
            }
        }

        /// <summary>
        /// Check if an item is matched by the condition. Items are matched if the item is
        /// a <see cref="TemporaryLockObject"/> and the conflict state is equals to condition.
        /// </summary>
        public override bool Match(object item)
        {
            bool match = false;

            TemporaryLockObject otherItem = item as TemporaryLockObject;
            if (otherItem != null)
            {
                // Any item that is not a TemporaryLockObject, including null, never matches,
                // whatever the conflict state.
                match = otherItem.InConflict == this.m_ConflictState;
            }

            return match;
        }

        /// <summary>
        /// Description property for the condition.
        /// </summary>
        public override string Description
        {
            get
            {
                // The resource string receives the state as argument {0}, formatted as True or
                // False.
                return string.Format(QuadriBaseCondition.ResourceManager.GetString("TemporaryLockCondition"), this.m_ConflictState);
            }
        }

        /// <summary>
        /// Method for storage of created condition.
        /// </summary>
        public override void WriteToXML(System.Xml.XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("InConflict");
            // Writes the flag as True or False, which bool.TryParse in ReadFromXML reads back.
            xmlWriter.WriteString(Convert.ToString(this.m_ConflictState));
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Method for loading an saved condition
        /// </summary>
        public override void ReadFromXML(System.Xml.XmlNode xmlNode)
        {
            try
            {
                // TryParse does not throw on bad text; on failure it leaves the state false, so an
                // unreadable value loads as "not in conflict".
                bool.TryParse(xmlNode.InnerText, out this.m_ConflictState);
            }
            catch (System.ArgumentException argex)
            {
                log4net.LogManager.GetLogger(this.ToString()).Error(string.Format("Invalid Conflict State ({0}) in XML", xmlNode.InnerText), argex);
            }
        }
    }
}
