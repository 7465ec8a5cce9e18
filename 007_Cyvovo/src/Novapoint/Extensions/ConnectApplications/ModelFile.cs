/*
 * Holds one settable integer array, Blob, with no behavior.
 */
namespace Cyvovo.Novapoint.Extensions.ConnectApplications
{
    class ModelFile
    {
        #region Properties

        public int[] Blob { get; set; }

        #endregion Properties
    }
}
