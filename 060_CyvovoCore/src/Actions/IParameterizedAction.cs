using System.Collections.Generic;

namespace Cyvovo.Core.Actions
{
    /// <summary>
    /// Implemented by actions that accept named parameters.
    /// </summary>
    public interface IParameterizedAction
    {
        /// <summary>
        /// Sets the parameter with the given name from a string value.
        /// </summary>
        void SetParameter(string name, string value);

        /// <summary>
        /// Sets the parameter with the given name.
        /// </summary>
        void SetParameter(string name, object value);

        /// <summary>
        /// The parameters of the action by name.
        /// </summary>
        IDictionary<string, ActionParameter> Parameters { get; }
    }
}
