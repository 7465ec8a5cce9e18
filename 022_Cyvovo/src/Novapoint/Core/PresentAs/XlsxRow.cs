/*
 * Holds one row's ColName2StringIndex, a dictionary from int keys to int values that each new
 * instance starts empty.
 */
namespace Cyvovo.Novapoint.Core.PresentAs
{
	using log4net;
    using Microsoft.Win32;
    using Cyvovo.Novapoint.Core.IO.TaskSerializers;
    using System.Collections.Generic;
    using System.Timers;
    using System.Windows.Forms;
    using Cyvovo.Core.Application;
    using Cyvovo.Core.IO;
    using Cyvovo.Core.Math;
    using Cyvovo.Core.UI;
    using Cyvovo.Core.UI.Progress;
    using Cyvovo.Novapoint;

    class XlsxRow
    {
        public Dictionary<int, int> ColName2StringIndex = new Dictionary<int, int>();
    }    
}
