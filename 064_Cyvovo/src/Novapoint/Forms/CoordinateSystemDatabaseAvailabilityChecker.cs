using System.Windows.Forms;
using Cyvovo.Core.Application;
using Cyvovo.Core.CoordinateOperations;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Forms
{
    /// <summary>
    /// Helper class used to check the availability of the Brimeto Coordinate System Database on model change.
    /// An instance of this class must be kept during the duration of the program.
    /// </summary>
    class CoordinateSystemDatabaseAvailabilityChecker
    {
        public CoordinateSystemDatabaseAvailabilityChecker(IDataManager dataManager)
        {
            // The handler is never removed, so the data manager keeps this instance reachable.
            dataManager.ModelAdded += DataManager_ModelAdded;
        }

        private void DataManager_ModelAdded(object sender, ModelEventArgs e)
        {
            // Show link to Brimeto Coordinate System Database if needed
            QuadriModel model = e.Model as QuadriModel;          
            // Only models whose project coordinate system comes from the "TGL" library need the
            // database; any other model shows nothing.
            if (model != null && model.Project.CRS.Library == "TGL" && !CoordinateOperationsManager.IsTglAvailable())
            {
                MissingCoordinateSystemDatabaseForm form = new MissingCoordinateSystemDatabaseForm() { ModelName = model.FileName };
                form.ShowDialog(ApplicationBase.Instance.MainForm);
            }
        }
    }
}
