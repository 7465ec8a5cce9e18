using System.Windows.Forms;
using Cyvovo.Novapoint.Extensions.EDS.WmsCapabilitiesParser;
using Cyvovo.Core.Actions;
using Cyvovo.Core.UI;
using Cyvovo.Core.Application;
using Cyvovo.Core.Controls;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
}
