/*
 * Bundles a model name, a file name and a progress event type into one record, which the static
 * factory fills in from its arguments.
 */
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Beldalio.Core
{
    public class BinderProgressArgs
    {
        public string ModelName { get; set; }

        public string FileName { get; set; }

        public BinderProgressEventType EventType { get; set; }

        /// <summary>
        /// Copies each argument unchanged into its settable property, with no checks, so null or
        /// empty names are stored as given.
        /// </summary>
        public static BinderProgressArgs Create(string modelName, string fileName, BinderProgressEventType eventType)
        {
            BinderProgressArgs args = new BinderProgressArgs();
            args.ModelName = modelName;
            args.FileName = fileName;
            args.EventType = eventType;

            return args;
        }
    }
}
