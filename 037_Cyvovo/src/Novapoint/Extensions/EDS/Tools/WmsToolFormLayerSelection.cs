using System.Windows.Forms;
using Cyvovo.Novapoint.Extensions.EDS.WmsCapabilitiesParser;
using Cyvovo.Core.Actions;
using Cyvovo.Core.UI;
using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
}
