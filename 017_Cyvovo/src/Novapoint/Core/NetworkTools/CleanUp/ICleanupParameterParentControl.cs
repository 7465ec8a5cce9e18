/*
 * Host that supplies the query options for the features to clean and shows editor controls.
 */
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.Tools;

namespace Cyvovo.Novapoint.Core.NetworkTools.CleanUp
{
    public interface ICleanupParameterParentControl
    {
        FeatureQueryToolOptions ObjectToCleanup { get; }
        void ShowParameterEditor(Control parameterEditor);
    }
}
