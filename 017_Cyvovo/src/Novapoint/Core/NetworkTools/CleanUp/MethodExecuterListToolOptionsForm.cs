/*
 * Declares UpdateModel, an internal delegate type taking no arguments and returning nothing.
 */
namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp
{
    internal delegate void UpdateModel();
}
