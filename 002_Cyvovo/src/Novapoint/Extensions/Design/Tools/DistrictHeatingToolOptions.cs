/*
 * Adds an XML document of existing district heating project info to the attached project and
 * conversion file options; Reset clears it after the base reset, all within one more
 * BeginUpdate/EndUpdate pair.
 */
using System.Xml;
using Cyvovo.Core.Tools;
using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Extensions.Design.TaskPerformers;


namespace Cyvovo.Novapoint.Extensions.Design.Tools
{
    /// <summary>
    /// Summary description for DistrictHeatingToolOptions.
    /// </summary>
    public class DistrictHeatingToolOptions : AttachedProjectAndConversionFileToolOptions
    {
        #region properties

        public XmlDocument ExistinDHProjectInfo { get; set; }

        #endregion

        #region methods

        public override void Reset()
        {
            BeginUpdate();

            base.Reset();

            ExistinDHProjectInfo = null; 

            EndUpdate();
        }

        #endregion

    }
}
