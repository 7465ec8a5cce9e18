using System.Windows.Forms;

namespace Cyvovo.Novapoint.Extensions.EDS.Tools
{
}
