/*
 * Declares the handler signatures for a retriever's completion and progress events, each given the
 * sender and its matching argument type.
 */
using Cyvovo.Core.Actions;
using Cyvovo.Core.AccessManagement;
using System.Windows.Forms;
using Cyvovo.Beldalio.Extensions.EDS.WmsCapabilitiesParser;

namespace Cyvovo.Novapoint.Extensions.EDS.WmsCapabilitiesParser
{
    public delegate void RetrieverDoneEventHandler(object sender, RetrieverDoneArgs ea);
    
    public delegate void RetrieverProgressEventHandler(object sender, RetrieverProgressArgs ea);
}
