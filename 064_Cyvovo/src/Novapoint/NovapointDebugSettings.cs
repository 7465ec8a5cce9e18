using Cyvovo.Core.Application;

namespace Cyvovo.Novapoint
{
    /// <summary>
    /// The debug settings of the program, read from its command line and feature toggles.
    /// </summary>
    public class NovapointDebugSettings : DebugSettingsBase
    {
        public NovapointDebugSettings(NovapointCommandLineInterpreter commandLine, FeatureToggles featureToggles)
            : base(commandLine, featureToggles)
        {
        }
    }
}
