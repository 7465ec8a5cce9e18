using System;
using System.Xml;

namespace Cyvovo.Core.IO
{
    public class RemoveColumnCommandXmlAdapter : FormatCommandXmlAdapterBase
    {
        #region Member variables
        const string TAG_COLUMN = "Column";
        #endregion
        #region Construction
        public RemoveColumnCommandXmlAdapter()
        {
        }
        #endregion
        #region FileScriptCommandXmlAdapterBase overrides
        /// <summary>
        /// Reads a command from the xml node
        /// </summary>
        /// <param name="node">The xml node to read from</param>
        /// <returns>A <see cref="FormatCommandBase"/> read from the node or null if something went wrong</returns>
        public override FormatCommandBase Read(XmlNode node)
        {
            if (node == null)
                return null;

            RemoveColumnCommand cmd = new RemoveColumnCommand();

            foreach (XmlNode n in node.ChildNodes)
            {
                string localname = n.LocalName;
                if (localname == TAG_COLUMN)
                {
                    int column = 0;
                    // Non-numeric text leaves column 0, which would remove the first column.
                    if (int.TryParse(n.InnerText, out column) == true)
                    {
                        cmd.Column = column;
                    }
                }
            }

            return cmd;
        }

        /// <summary>
        /// Writes a command to the xml document
        /// </summary>
        /// <param name="writer">The xml writer</param>
        /// <param name="command">The command to write</param>
        public override void Write(XmlWriter writer, FormatCommandBase command)
        {
            // Check the inputs...
            RemoveColumnCommand cmd = command as RemoveColumnCommand;
            if (cmd == null || writer == null)
                return;

            // Write
            writer.WriteStartElement(TAG_COLUMN);
            // The clamped value is written, so a stored negative column is saved as 0.
            writer.WriteString(cmd.Column.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// The command type this adpater is able to handle
        /// </summary>
        public override Type CommandType
        {
            get { return typeof(RemoveColumnCommand); }
        }
        #endregion
    }
}
