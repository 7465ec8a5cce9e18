/*
 * Holds the outcome of a delete operation: the deleted size, the number of files removed, and
 * whether any access problems occurred, all as public fields.
 */
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using log4net;
using Microsoft.SqlServer.Server;
using Cyvovo.Core.Actions;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using File = System.IO.File;
using FileInfo = System.IO.FileInfo;

namespace Cyvovo.Novapoint.Extensions.EDS
{
    public struct DeleteResult
    {
        public int DeletedSize;
        public bool HasAccessProblems;
        public int NumDeletedFiles;
    }
}
