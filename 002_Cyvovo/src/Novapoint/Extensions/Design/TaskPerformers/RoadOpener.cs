/*
 * Opens road tasks in the shared Road.exe design module, passing mode 2 as the first command-line
 * argument.
 */
using Cyvovo.Novapoint.Core.IO;

namespace Cyvovo.Novapoint.Extensions.Design.TaskPerformers
{
    public class RoadOpener : VipsOpenerBase
    {
        private const int ROAD_APP_ENTERPRISE = 2;

        public RoadOpener() : base(new RoadTaskSerializer())
        {
        }

        protected override int GetRoadAppMode()
        {
            return ROAD_APP_ENTERPRISE;
        }
    }
}
