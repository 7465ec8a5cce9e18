/*
 * Sets up log4net's basic console logging through one static call.
 */
using log4net.Config;

internal class LogSetup
{
    public static void SetupLog()
    {
        BasicConfigurator.Configure();
    }
}
