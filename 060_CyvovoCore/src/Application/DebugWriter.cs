/*
 * Takes Console text when a debugger is attached; Write and WriteLine both call base WriteLine, so
 * each string ends its own line; reports UTF-16 encoding.
 */
using System.IO;
using System.Text;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Configuration;

namespace Cyvovo.Core.Application
{
    internal class DebugWriter : TextWriter
    {
        public override void WriteLine(string value)
        {
            base.WriteLine(value);
        }

        public override void Write(string value)
        {
            base.WriteLine(value);
        }

        public override Encoding Encoding
        {
            get { return Encoding.Unicode; }
        }
    }
}
