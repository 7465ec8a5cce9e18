/*
 * Opens waterway tasks in the shared Road.exe design module, passing mode 32 as the first
 * command-line argument.
 */
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Extensions.Design.TaskPerformers
{
    public class WaterwayOpener : VipsOpenerBase
    {
        private const int ROAD_APP_WATERWAY = 32;

        public WaterwayOpener() : base(new WaterwayTaskSerializer())
        {
        }
        
        protected override int GetRoadAppMode()
        {
            return ROAD_APP_WATERWAY;
        }
    }
}
