/*
 * Opens railway tasks in the shared Road.exe design module, passing mode 4 as the first
 * command-line argument.
 */
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Extensions.Design.TaskPerformers
{
    public class RailwayOpener : VipsOpenerBase
    {
        private const int ROAD_APP_RAILWAY = 4;

        public RailwayOpener() : base(new RailwayTaskSerializer())
        {
        }
        
        protected override int GetRoadAppMode()
        {
            return ROAD_APP_RAILWAY;
        }
    }
}
