namespace Cyvovo.Core.UI
{
    /// <summary>
    /// Determines the hint for the framework on which components should be used
    /// and how on application start-up
    /// </summary>
    public enum StartupHint
    {
        //modeless dialogs trigger the framework to use a different mode to hide/show windows
        //beware that this might have influence on the RunFlow and/or search sequence jobs
        NONE = 0x00,
        /// <summary>
        /// Values are single bits, so hints can be combined, as 0x01 | 0x02 = 0x03 for a modeless
        /// start with a splash screen.
        /// </summary>
        MODELESS = 0x01,

        //the splash screen is then initialized at the earliest moment of the vluisap 
        USE_SPLASH_SCREEN = 0x02,

        //a global static call is made to initialize the CRT 
        USE_CRT_INITIALIZE = 0x04,
    }
}
