/*
 * Opens the compiled help file for the current Novapoint language, optionally at a given topic.
 * The two-argument ShowHelp stores the topic in a field and calls the one-argument version, which
 * reads the field and always clears it afterwards.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Novapoint.Environment.Wrapper;
using structure;

namespace PriveLiaClassLibrary.Source
{
    public class CPriveLiaHelpDisplay : Interfaces.IPriveLiaHelpDisplay
    {
        private string m_ContextURL = "";
        private readonly string m_HelpFileName = "Novapoint_Tunnel_Help.chm";

        public void ShowHelp(Control owner, string ContextURL)
        {
            m_ContextURL = ContextURL;
            ShowHelp(owner);
        }

        public void ShowHelp(Control owner)
        {
            try
            {
                //Novapoint.Environment.Wrapper.NpEnviro.NpEnGetAppPath()gets the NovaPoint "App" catalog
                //This wasn't what we wanted in order to get the path for the "Help" catalog so we went for the Novapoint.Environment.Wrapper.NpEnviro.GetAppPath()
                string sApppath = structure.INovaPointEnviroment.GetInstance().NpEnGetAppPath();
                string sLanguageCode = structure.INovaPointEnviroment.GetInstance().NpEnGetLanguageCode();
                // The path is built as the application folder, then Help, then the language code,
                // then the help file name.
                string sFileAndPath = NpEnviro.GetAppPath() + @"\Help\" + sLanguageCode + @"\" + m_HelpFileName;
                // A missing file is reported to the user together with the full path that was
                // tried, and no help is opened.
                if (!File.Exists(sFileAndPath))
                {
                    MessageBox.Show(
                        owner,
                        global::PriveLiaClassLibrary.Properties.Resources.strCouldNotLocateThePriveLiaHelpFile + Environment.NewLine + sFileAndPath,
                        global::PriveLiaClassLibrary.Properties.Resources.strCouldNotLocateHelpFile, // caption
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information
                    );
                    return;
                }

                Help.ShowHelp(owner, sFileAndPath, HelpNavigator.Topic, m_ContextURL);
            }
            catch (Exception)
            {
                // Any failure while locating or opening help is swallowed, so help never raises an
                // exception to the caller.
                return;
            }
            finally
            {
                // The topic is reset even on early return or failure, so a later call without a
                // topic does not reuse an old one.
                m_ContextURL = "";
            }           
        }
    }
}
