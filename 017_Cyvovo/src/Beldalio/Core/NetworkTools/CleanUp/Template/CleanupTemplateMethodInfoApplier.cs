/*
 * Replaces the factory methods of a NetworkCleanupTool with the methods read from a cleanup
 * template, pairing each with its DetaultParameterEditor. Data or a receiver of the wrong type, or
 * missing options, leave the tool unchanged.
 */
namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp.Template
{
    using Cyvovo.Core.Configuration;
    using Cyvovo.Core.Templates;

    public class CleanupTemplateMethodInfoApplier : DataApplier
    {
        public override void Apply(object data, object receiver)
        {
            CleanupTemplateMethodsInfo methodsInfo = data as CleanupTemplateMethodsInfo;
            NetworkCleanupTool cleanUpTask = receiver as NetworkCleanupTool;

            if (methodsInfo == null || cleanUpTask == null)
            {
                return;
            }

            NetworkCleanupToolOptions options = cleanUpTask.Options as NetworkCleanupToolOptions;
            if (options == null)
            {
                return;
            }

            // Clearing first means that an empty template leaves the factory with no methods at
            // all.
            options.Factory.Methods.Clear();

            foreach (MethodExecuter method in methodsInfo.Methods)
            {
                options.Factory.Methods.Add(new CleanupMethodInfo(method.DetaultParameterEditor, method));
            }
        }
    }
}
