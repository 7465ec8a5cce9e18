/*
 * Carries a chosen file's id, name, revision, external path list and local file path. It holds
 * data only and has no behavior.
 */
using System;
using System.Collections.Generic;

namespace Cyvovo.Core.IO.ConnectionModel
{
    public class SelectedFileInfo
    {
        public String Id { get; set; }
        public String Name { get; set; }
        public String Revision { get; set; }
        public List<ConnectedPath> ExternalPath { get; set; }
        public String FilePath { get; set; }
    }
}
