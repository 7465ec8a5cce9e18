/*
 * Edits a GUID conversion format string in a dialog. The constructor parses the incoming string
 * into CurrentFormat, LoadFormat copies its fields into the controls, and each radio button's
 * CheckedChanged handler writes its choice back into CurrentFormat. OK copies the prefix, the
 * postfix and, when selected, a validated custom namespace, then serializes CurrentFormat into
 * Format, which the caller reads after DialogResult.OK. A featureGUID destination forces 32-digit
 * output with the quadri namespace and locks the other namespace and output choices.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;
using Cyvovo.Novapoint.Core.IO.ConversionFileUI;

namespace Cyvovo.Beldalio.Core.IO.ConversionFileUI
{
    public partial class GUIDFormatForm : Form
    {
        /// <summary>
        /// Holds the caller's string until OK succeeds; after Cancel it is still the constructor
        /// argument.
        /// </summary>
        public string Format { get; set; }

        /// <summary>
        /// Anchored 8-4-4-4-12 pattern that accepts only the decimal digits 0-9, so
        /// "12345678-1234-1234-1234-123456789012" matches but a group containing "a" fails.
        /// </summary>
        public static string Regex32Digits = "^[0-9]{8}-[0-9]{4}-[0-9]{4}-[0-9]{4}-[0-9]{12}$";

        public enum SourceFormat
        {
            /// <summary>
            /// The zero member is the enum default; LoadFormat shows it as the Any source, the Oid
            /// namespace and Base64 output.
            /// </summary>
            nullstr = 0,
            any,
            uuid,
            base64
        }
        public enum DestinationFormat
        {
            nullstr = 0,
            f32digits,
            base64
        }
        public enum NameSpaceFormat
        {
            nullstr = 0,
            oid,
            dns,
            url,
            x500dn,
            microsoft,
            quadri,
            customFormat
        }
        private StringGUIDFormat CurrentFormat { get; set; }


        /// <summary>
        /// InitializeComponent runs while CurrentFormat is still null, so CheckedChanged must not
        /// fire inside it; the designer sets Checked on each default radio before attaching its
        /// handler.
        /// </summary>
        public GUIDFormatForm(DestinationValueType sourceShapeType, DestinationValueType destinationShapetype,string _format)
        {
            InitializeComponent();
            Format = _format;
            CurrentFormat = new StringGUIDFormat(Format);
            LoadFormat();
            // These settings come after LoadFormat so they override the loaded values; setting
            // Checked raises the handlers that store f32digits and quadri in CurrentFormat.
            if(destinationShapetype == DestinationValueType.featureGUID)
            {
                m_rdo32Digits.Checked = true;
                m_rdoQuadri.Checked = true;
                EnableOptionForOtherNamespace(false);
            }
            else
            {
                EnableOptionForOtherNamespace(true);
            }           
        }

        /// <summary>
        /// Setting Checked raises the matching handler, which writes the same value back into
        /// CurrentFormat and disables the custom text box; a radio that is already checked raises
        /// no event.
        /// </summary>
        public void LoadFormat()
        {
            switch (CurrentFormat.SourceFormat)
            {
                case SourceFormat.uuid:
                    m_rdoUuid.Checked = true;
                    break;
                case SourceFormat.base64:
                    m_rdoBase64_Src.Checked = true;
                    break;
                default:
                    m_rdoAny.Checked = true;
                    break;
            }
            m_txtPrefix.Text = CurrentFormat.Prefix;
            m_txtPostFix.Text = CurrentFormat.Postfix;
            switch (CurrentFormat.Namespace)
            {
                case NameSpaceFormat.dns:
                    m_rdoDns.Checked = true;
                    break;
                case NameSpaceFormat.microsoft:
                    m_rdoMicrosoft.Checked = true;
                    break;
                case NameSpaceFormat.quadri:
                    m_rdoQuadri.Checked = true;
                    break;
                case NameSpaceFormat.url:
                    m_rdoUrl.Checked = true;
                    break;
                case NameSpaceFormat.x500dn:
                    m_rdox500dn.Checked = true;
                    break;
                case NameSpaceFormat.customFormat:
                    m_rdoCustomNamespace.Checked = true;
                    // Loaded only here, so the text box stays empty for the other namespaces.
                    m_txtCustomNamespace.Text = CurrentFormat.CustomNameSpace;
                    break;
                default:
                    m_rdoOid.Checked = true;
                    break;
            }
            if (CurrentFormat.DestinationFormat == DestinationFormat.f32digits)
            {
                m_rdo32Digits.Checked = true;
            }
            else
            {
                m_rdoBase64_Des.Checked = true;
            }
        }

        private bool ValidateCustomNamespace()
        {
              // Fails on empty text and on any surrounding whitespace, because the pattern is
              // anchored at both ends.
              return Regex.Match(m_txtCustomNamespace.Text,Regex32Digits).Success ? true : false;

        }
        /// <summary>
        /// Locks every namespace radio except quadri, plus base64 output; the quadri radio,
        /// 32-digit output and the source radios stay enabled.
        /// </summary>
        private void EnableOptionForOtherNamespace(bool enable = true)
        {
            if (!enable)
            {
                m_rdoBase64_Des.Enabled = false;
                m_rdoUrl.Enabled = false;
                m_rdoOid.Enabled = false;
                m_rdox500dn.Enabled = false;
                m_rdoMicrosoft.Enabled = false;
                m_rdoCustomNamespace.Enabled = false;
                m_rdoDns.Enabled = false;
            }
            else
            {
                m_rdoBase64_Des.Enabled = true;
                m_rdoUrl.Enabled = true;
                m_rdoOid.Enabled = true;
                m_rdox500dn.Enabled = true;
                m_rdoMicrosoft.Enabled = true;
                m_rdoCustomNamespace.Enabled = true;
                m_rdoDns.Enabled = true;
            }
        }
        /// <summary>
        /// Disables the custom namespace box and hides any earlier error. Every handler except the
        /// custom one calls this, including the source and destination handlers.
        /// </summary>
        private void VisibleCustomNamespace()
        {
            m_txtCustomNamespace.Enabled = false;
            m_errorMsg.Visible = false;
        }
        private void btnOk_Click(object sender, EventArgs e)
        {
            // The custom namespace reaches CurrentFormat only here; its CheckedChanged handler
            // just enables the text box.
            if (m_rdoCustomNamespace.Checked)
            {
                if (ValidateCustomNamespace())
                {
                    CurrentFormat.CustomNameSpace = m_txtCustomNamespace.Text;
                    CurrentFormat.Namespace = NameSpaceFormat.customFormat;
                }
                else
                {
                    m_errorMsg.Text = "Namespace is not 32 digit format. Please try again";
                    m_errorMsg.Visible = true;
                    // Returning without setting DialogResult keeps the modal dialog open, so the
                    // user can correct the text and press OK again.
                    return;
                }
            }
            CurrentFormat.Prefix = m_txtPrefix.Text;
            CurrentFormat.Postfix = m_txtPostFix.Text;
            // Prefix and postfix are copied from the text boxes just before serializing, so their
            // handlers never need to track typing.
            Format = CurrentFormat.ToString();
            // Setting DialogResult on a modal form closes it and returns OK from ShowDialog.
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The designer also assigns Cancel to this button's DialogResult, and it is the form's
            // CancelButton, so Escape has the same effect.
            DialogResult = DialogResult.Cancel;
        }

        #region Events
        /// <summary>
        /// Unchecking this radio does nothing here; the handler of the newly checked radio disables
        /// the box.
        /// </summary>
        private void m_rdoCustomNamespace_CheckedChanged(object sender, EventArgs e)
        {
            if (m_rdoCustomNamespace.Checked)
            {
                m_txtCustomNamespace.Enabled = true;
            }
        }

        /// <summary>
        /// Each handler acts only when its radio becomes checked, because unchecking the previous
        /// radio in the group also raises CheckedChanged.
        /// </summary>
        private void m_rdoAny_CheckedChanged(object sender, EventArgs e)
        {
            if (m_rdoAny.Checked)
            {
                CurrentFormat.SourceFormat = SourceFormat.any;
                VisibleCustomNamespace();
            }
        }
        private void m_rdoUuid_CheckedChanged(object sender, EventArgs e)
        {
            if (m_rdoUuid.Checked)
            {
                CurrentFormat.SourceFormat = SourceFormat.uuid;
                VisibleCustomNamespace();
            }
        }

        private void m_rdoBase64_Src_CheckedChanged(object sender, EventArgs e)
        {
            if (m_rdoBase64_Src.Checked)
            {
                CurrentFormat.SourceFormat = SourceFormat.base64;
                VisibleCustomNamespace();
            }
        }

        private void m_rdoOid_CheckedChanged(object sender, EventArgs e)
        {
            if (m_rdoOid.Checked)
            {
                CurrentFormat.Namespace = NameSpaceFormat.oid;
                VisibleCustomNamespace();
            }
        }

        private void m_rdox500dn_CheckedChanged(object sender, EventArgs e)
        {
            if (m_rdox500dn.Checked)
            {
                CurrentFormat.Namespace = NameSpaceFormat.x500dn;
                VisibleCustomNamespace();
            }
        }

        private void m_rdoQuadri_CheckedChanged(object sender, EventArgs e)
        {
            if (m_rdoQuadri.Checked)
            {
                CurrentFormat.Namespace = NameSpaceFormat.quadri;
                VisibleCustomNamespace();
            }
        }

        private void m_rdoUrl_CheckedChanged(object sender, EventArgs e)
        {
            if (m_rdoUrl.Checked)
            {
                CurrentFormat.Namespace = NameSpaceFormat.url;
                VisibleCustomNamespace();
            }
        }

        private void m_rdoMicrosoft_CheckedChanged(object sender, EventArgs e)
        {
            if (m_rdoMicrosoft.Checked)
            {
                CurrentFormat.Namespace = NameSpaceFormat.microsoft;
                VisibleCustomNamespace();
            }
        }

        private void m_rdoDns_CheckedChanged(object sender, EventArgs e)
        {
            if (m_rdoDns.Checked)
            {
                CurrentFormat.Namespace = NameSpaceFormat.dns;
                VisibleCustomNamespace();
            }
        }

        private void m_rdoBase64_Des_CheckedChanged(object sender, EventArgs e)
        {
            if (m_rdoBase64_Des.Checked)
            {
                CurrentFormat.DestinationFormat = DestinationFormat.base64;
                VisibleCustomNamespace();
            }
        }

        /// <summary>
        /// With a featureGUID destination this is the only output choice left enabled.
        /// </summary>
        private void m_rdo32Digits_CheckedChanged(object sender, EventArgs e)
        {
            if (m_rdo32Digits.Checked)
            {
                CurrentFormat.DestinationFormat = DestinationFormat.f32digits;
                VisibleCustomNamespace();
            }
        }
        #endregion
    }

}
