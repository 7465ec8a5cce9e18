using System;
using System.Collections.ObjectModel;
namespace Cyvovo.Core.IO
{
    /// <summary>
    /// Defines the methods and properties for a class the has the responsibility to manage FormatCommand based objects.
    /// </summary>
    public interface IFormatCommandManager
    {
        /// <summary>
        /// Clears complete command system model.
        /// </summary>
        void Clear();

        /// <summary>
        /// Finds a FormatCommand from its type.
        /// </summary>
        /// <param name="commandType">Type of command.</param>
        /// <returns>Found command or null if not found.</returns>
        FormatCommandBase FindCommandFromType(String commandType);
        /// <summary>
        /// Finds a FormatCommand from its type.
        /// </summary>
        /// <param name="commandType">type of command.</param>
        /// <returns>Found command or null if not found.</returns>
        FormatCommandBase FindCommandFromType(Type commandType);

        /// <summary>
        /// Returns if a certain FormatCommand is supported.
        /// </summary>
        /// <param name="commandType">Type of FormatCommand.</param>
        /// <returns>If the FormatCommand is supported.</returns>
        bool SupportsCommandType(String commandType);
        /// <summary>
        /// Returns if a certain type is supported.
        /// </summary>
        /// <param name="commandType">Type of FormatCommand.</param>
        /// <returns>If the FormatCommand is supported.</returns>
        bool SupportsCommandType(Type commandType);

        /// <summary>
        /// Finds a FormatCommandXmlAdapter for a FormatCommand type.
        /// </summary>
        /// <param name="commandType">FormatCommand type to find adapter for.</param>
        /// <returns>FormatCommandXmlAdapter found, null if none found.</returns>
        FormatCommandXmlAdapterBase FindAdapterForCommandType(String commandType);
        /// <summary>
        /// Finds a FormatCommandXmlAdapter for a FormatCommand type.
        /// </summary>
        /// <param name="commandType">FormatCommand type to find adapter for.</param>
        /// <returns>FormatCommandXmlAdapter found, null if none found.</returns>
        FormatCommandXmlAdapterBase FindAdapterForCommandType(Type commandType);
        /// <summary>
        /// Finds a FormatCommandXmlAdapter for a FormatCommand.
        /// </summary>
        /// <param name="command">FormatCommand to find adapter for.</param>
        /// <returns>FormatCommandXmlAdapter found, null if none found.</returns>
        FormatCommandXmlAdapterBase FindAdapterForCommand(FormatCommandBase command);
        
        /// <summary>
        /// Find a FormatCommandControl for a FormatCommand type.
        /// </summary>
        /// <param name="commandType">FormatCommand type to find control for.</param>
        /// <returns>FormatCommandControl found, null if none found.</returns>
        FormatCommandControl FindControlForCommandType(String commandType);
        /// <summary>
        /// Find a FormatCommandControl for a FormatCommand type.
        /// </summary>
        /// <param name="commandType">FormatCommand type to find control for.</param>
        /// <returns>FormatCommandControl found, null if none found.</returns>
        FormatCommandControl FindControlForCommandType(Type commandType);
        /// <summary>
        /// Find a FormatCommandControl for a FormatCommand.
        /// </summary>
        /// <param name="command">FormatCommand to find control for.</param>
        /// <returns>FormatCommandControl found, null if none found.</returns>
        FormatCommandControl FindControlForCommand(FormatCommandBase command);
        
        /// <summary>
        /// Collection of FormatCommands (communicates / wraps)
        /// </summary>
        FormatCommandCollection Commands { get; }
        /// <summary>
        /// Collection of FormatCommandXmlAdapters
        /// </summary>
        Collection<FormatCommandXmlAdapterBase> Adapters { get; }
        /// <summary>
        /// Collection of FormatCommandControls
        /// </summary>
        Collection<FormatCommandControl> Controls { get; }
    }
}
