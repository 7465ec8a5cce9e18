using System;
using System.Xml;

namespace Cyvovo.Core.IO
{
    /// <summary>
    /// Class to read/write a fixed with command to an xml document
    /// </summary>
    public class DelimitedFixedWidthCommandXmlAdapter : FormatCommandXmlAdapterBase
    {
        #region Member variables
        const string TAG_WIDTH = "Width";
        #endregion
        #region Construction
        public DelimitedFixedWidthCommandXmlAdapter()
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

            DelimitedFixedWidthCommand cmd = new DelimitedFixedWidthCommand();

            foreach (System.Xml.XmlNode n in node.ChildNodes)
            {
                // Unknown child elements are ignored, so the command keeps its default width of 10
                // if the Width element is absent.
                string localname = n.LocalName;
                if(localname==TAG_WIDTH)
                {
                    int width = 0;
                    // Non-numeric text leaves the default width; negative or zero values are
                    // accepted as they parse.
                    if(int.TryParse(n.InnerText, out width))
                    {
                        cmd.Width = width;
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
        public override void Write(System.Xml.XmlWriter writer, FormatCommandBase command)
        {
            // Check the inputs...
            DelimitedFixedWidthCommand cmd = command as DelimitedFixedWidthCommand;
            // A command of another type or a null writer writes nothing and raises no error.
            if (cmd == null || writer == null)
                return;

            // Write
            writer.WriteStartElement(TAG_WIDTH);
            // Written with the current culture; plain integers carry no group separators here, so
            // Read parses them back.
            writer.WriteString(cmd.Width.ToString());
            writer.WriteEndElement();
        }

        /// <summary>
        /// The command type this adpater is able to handle
        /// </summary>
        public override Type CommandType
        {
            get { return typeof(DelimitedFixedWidthCommand); }
        }
        #endregion
    }
}
