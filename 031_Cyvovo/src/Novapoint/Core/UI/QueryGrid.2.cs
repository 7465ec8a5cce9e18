/*
 * Declares a callback type taking a parent setup and a sub-grid setup.
 */
using System.Diagnostics.CodeAnalysis;


namespace Cyvovo.Novapoint.Core.UI
{
    internal delegate void PushSubGridSetup(QueryGridSetupBase parentSetup, QueryGridSetupBase subSetup);
}
