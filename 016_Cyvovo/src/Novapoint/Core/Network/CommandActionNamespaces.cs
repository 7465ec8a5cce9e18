// The network editing states import these namespaces but use none of their types; declaring them keeps those imports valid.
namespace Cyvovo.Core.CmdAction
{
}

namespace Cyvovo.Core.CTMLights
{
}

namespace Cyvovo.Novapoint.Core.CmdAction
{
}
