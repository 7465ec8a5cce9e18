using Cyvovo.Beldalio.Core;
using Cyvovo.Beldalio.Core.IO;
using ObjectCodeIndexWrapper = Cyvovo.Novapoint.Core.IO.ObjectCodeIndexWrapper;

namespace Cyvovo.Beldalio.ImExBeldalio
{
    /// <summary>
    /// Sets and gets the FieldCodeIndex object.
    /// </summary>
    public interface IFieldCodeOptions
    {
        /// <summary>
        /// Provides FieldCodeIndex of origin (unmodified).
        /// 
        /// In extraordinary cases one seeked to modified it by adding others - via file. Not
        /// yet implemented anywhere else. Implemented in DWG-2-Survey.
        /// </summary>
        ObjectCodeIndexWrapper FieldCodeIndex { get; }
    }
}
