/*
 * Read-only row for one model object in the object size window, pairing the object with its memory
 * size and naming details; as ITextFilterable it can be matched by text.
 */
using System.Diagnostics.CodeAnalysis;
using Cyvovo.Core.Model;
using Cyvovo.Core.UI.Collections;
using Cyvovo.Novapoint.Forms.ObjectSizeWindow;

namespace Cyvovo.Beldalio.Forms.ObjectSizeWindow {
    public interface IObjectSizeItem : ITextFilterable {

        string CategoryName {
            get;
        }

        SpecialInteger Id {
            get;
        }

        string Name {
            get;
        }

        MemorySize Size {
            get;
        }

        /// <summary>
        /// Keeps the code analysis rule against type names in identifiers from flagging this
        /// property.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "type")]
        string TypeName {
            get;
        }

        string Status {
            get;
        }

        IObjectBase Object{
            get;
        }
    }
}
