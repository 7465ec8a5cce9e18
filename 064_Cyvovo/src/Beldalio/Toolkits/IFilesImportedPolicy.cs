/*
 * Policy that reports whether files were already imported for a task definition; the verified file
 * collection is passed by ref.
 */
using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Tools;
using System.Collections.ObjectModel;
using QuadriTaskDefinition = Cyvovo.Novapoint.Core.QuadriTaskDefinition;

namespace Cyvovo.Beldalio.Toolkits
{
    public interface IFilesImportedPolicy
    {
        bool FilesAlreadyImported(ref Collection<string> filesVerified, QuadriTaskDefinition taskDefinition);
    }
}
