/*
 * Shows the EasyAccess project and map chosen in the tool options as ribbon labels, together with
 * a thumbnail preview of the map. Both assigning options and any later change to them run
 * ReadValuesFromOptions, so the labels follow the current options. The connect handler opens a
 * modal map selection dialog if the user is signed in, and otherwise only starts sign-in.
 */
using Novapoint.Core.Configuration;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core;
using Cyvovo.Core.Application;
using Cyvovo.Core.Misc;
using Cyvovo.Core.Tools;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Extensions.EDS.Client;
using Cyvovo.Novapoint.Extensions.EDS.Formats.Base;
using Cyvovo.Novapoint.Extensions.EDS.Formats.EasyAccess;
using Cyvovo.Novapoint.Extensions.EDS.Properties;
using Cyvovo.Novapoint.Extensions.EDS.Tools;

namespace Cyvovo.Novapoint.Extensions.EDS.Controls
{
    public class TmsSettingsRibbonControl : RibbonToolOptionsControl
    {
        private UiRibbonLabel m_PreviewMapLabel;
        private UiRibbonButton m_SelectMapButton;

        private readonly UiRibbonLabel m_MapLabel;       
        private readonly UiRibbonLabel m_EasyAccessProjectLabel;       
        private readonly UiRibbonLabel m_EasyAccessMapLabel;

        /// <summary>
        /// Created on the first signed-in click and reused afterwards, so it stays bound to the
        /// options object that was current at that moment.
        /// </summary>
        private EasyAccessMapSelectionForm m_EasyAccessMapSelectionForm;

        /// <summary>
        /// The base call comes first so that Options already holds the new value when the labels
        /// are re-read.
        /// </summary>
        protected override void OnOptionsSet(ToolOptions options)
        {
            base.OnOptionsSet(options);
            ReadValuesFromOptions();
        }

        protected override void Options_Changed(object sender, EventArgs e)
        {
            base.Options_Changed(sender, e);
            ReadValuesFromOptions();
        }

        /// <summary>
        /// If Options is null or not a TmsToolOptions, only the preview is hidden, and the project
        /// and map labels keep their previous text.
        /// </summary>
        private void ReadValuesFromOptions()
        {
            if (Options == null)
            {
                m_PreviewMapLabel.Visible = false;
                return;
            }
            TmsToolOptions _TmsToolOptions = Options as TmsToolOptions;
            if (_TmsToolOptions == null)
            {
                m_PreviewMapLabel.Visible = false;
                return;
            }
            if (_TmsToolOptions.EasyAccessProject == null)
            {
                m_EasyAccessProjectLabel.Text = Resources.TmsSettingsProjectLabelNoProjectSelected;
            }
            else
            {
                m_EasyAccessProjectLabel.Text = _TmsToolOptions.EasyAccessProject?.Name;
            }
            if (_TmsToolOptions.EasyAccessMap == null)
            {
                m_EasyAccessMapLabel.Text = Resources.TmsSettingsMapLabelNoMapSelected;
                m_PreviewMapLabel.Visible = false;

            }
            else
            {
                m_EasyAccessMapLabel.Text = _TmsToolOptions.EasyAccessMap?.Name;
                // The first 23 characters of the thumbnail are dropped and the rest is decoded as
                // base64; a thumbnail shorter than 23 characters makes Substring throw.
                string _StringPreviewImage = _TmsToolOptions.EasyAccessMap?.Thumbnail.Substring(23);

                //Get buffer from the string
                using (var stream = new MemoryStream(Convert.FromBase64String(_StringPreviewImage)))
                {
                    // Display Image
                    System.Drawing.Bitmap bmp = new System.Drawing.Bitmap((Bitmap)Image.FromStream(stream));
                    // The Bitmap constructor copies the decoded image, so bmp stays usable after
                    // the stream is disposed at the end of the using block.
                    m_PreviewMapLabel.Image = bmp;
                    m_PreviewMapLabel.Visible = true;
                }
            }

        }

        private void m_ConnectButton_Clicked(object sender, EventArgs e)
        {
            if (ApplicationBase.AccessManager.IsSignedIn)
            {
                if (m_EasyAccessMapSelectionForm == null)
                {
                    // The cast gives null when Options is not a TmsToolOptions.
                    m_EasyAccessMapSelectionForm = new EasyAccessMapSelectionForm(Options as TmsToolOptions);
                }
                m_EasyAccessMapSelectionForm.ShowDialog(Novapoint.Instance.MainForm);
            }
            else
            {
                // The dialog is not opened after sign-in, so the user has to click again once
                // signed in.
                ApplicationBase.AccessManager.SignIn();
            }
        }
    }
}
