using System;

namespace Cyvovo.Core.IO
{
    /// <summary>
    /// Class to read/write a separator command to an xml document
    /// </summary>
    public class DelimitedSeparatorCommandXmlAdapter : FormatCommandXmlAdapterBase
    {
        #region Member variables
        const string TAG_TYPE = "Type";
        const string TAG_CHAR = "Char";
        #endregion
        #region Construction
        public DelimitedSeparatorCommandXmlAdapter()
        {
        }
        #endregion
        #region FileScriptCommandXmlAdapterBase overrides
        /// <summary>
        /// Reads a command from the xml node
        /// </summary>
        /// <param name="node">The xml node to read from</param>
        /// <returns>A <see cref="FormatCommandBase"/> read from the node or null if something went wrong</returns>
        public override FormatCommandBase Read(System.Xml.XmlNode node)
        {
            if (node == null)
                return null;

            DelimitedSeparatorCommand cmd = new DelimitedSeparatorCommand();

            foreach (System.Xml.XmlNode n in node.ChildNodes)
            {
                string localname = n.LocalName;
                switch (localname)
                {
                    case TAG_TYPE:
                        // Enum.Parse throws on an unknown or empty name, so a bad Type value fails
                        // the whole read rather than falling back to the default.
                        cmd.SeparatorType = (SeparatorType)Enum.Parse(typeof(SeparatorType), n.InnerText);
                        break;
                    case TAG_CHAR:
                        // Only the first character is kept; an empty element leaves the stored
                        // character unchanged.
                        if(n.InnerText.Length>0)
                            cmd.Separator = n.InnerText[0];
                        break;
                }
            }

            return cmd;
        }

        /// <summary>
        /// Writes a command to the xml document
        /// </summary>
        /// <param name="writer">The xml writer</param>
        /// <param name="command">The command to write</param>
        public override void Write(System.Xml.XmlWriter writer, FormatCommandBase command)
        {
            // Check the inputs...
            DelimitedSeparatorCommand cmd = command as DelimitedSeparatorCommand;
            if (cmd == null || writer == null)
                return;

            // Write
            writer.WriteStartElement(TAG_TYPE);
            // The enum name is written so Read can parse it back with Enum.Parse.
            writer.WriteString(cmd.SeparatorType.ToString());
            writer.WriteEndElement();
            writer.WriteStartElement(TAG_CHAR);
            // The resolved character is written even for non-Other types, so a reload stores it
            // while the type still decides what is used.
            writer.WriteString(cmd.Separator.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// The command type this adpater is able to handle
        /// </summary>
        public override Type CommandType
        {
            get { return typeof(DelimitedSeparatorCommand); }
        }
        #endregion
    }
}
