// The network editing parts import these namespaces but use none of their types; declaring them keeps those imports valid.
namespace Cyvovo.Core.Appearance
{
}

namespace Cyvovo.Core.CTMLights
{
}

namespace Cyvovo.Novapoint.Core.CmdAction
{
}

namespace Cyvovo.Novapoint.Core.LinearReferenceSystem
{
}

namespace Cyvovo.Novapoint.Core.Network.Commands
{
}

namespace Cyvovo.Novapoint.Core.Modeler.TopologyNetwork.SnappingFilter
{
}

namespace Cyvovo.Novapoint.Core.NvdbTools.FSMShared
{
}

namespace Cyvovo.Novapoint.Core.NvdbTools.Templates
{
}

namespace Novapoint.Core.NvdbTools.FSM
{
}

namespace Novapoint.Core.NvdbTools.FSMShared
{
}

namespace Novapoint.Core.NvdbTools.Historical
{
}

namespace Novapoint.Core.NvdbTools.VGOStatusHandler
{
}

namespace Cyvovo.Beldalio.Core.Modeler.NvdbTools
{
}

namespace Cyvovo.Beldalio.Modeler.Network.Commands
{
}

namespace Cyvovo.Beldalio.Modeler.Network.Editing
{
}

namespace Cyvovo.Beldalio.Modeler.Network.Objects
{
}
