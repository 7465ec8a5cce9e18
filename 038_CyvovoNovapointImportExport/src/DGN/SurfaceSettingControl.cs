/*
 * Binds a DgnImportOptionsWrapper to radio buttons and a checkbox. InitForm copies the
 * polyline-to-surface flag, the read surface method and the rule element flag into the controls,
 * and UpdateToOptions copies them back. The rule element checkbox is enabled only while an explode
 * method is chosen.
 */
using System;
using System.Windows.Forms;

namespace Cyvovo.Novapoint.ImportExport.DGN
{
    public partial class SurfaceSettingControl : UserControl
    {
        private DgnImportOptionsWrapper m_options;

        public SurfaceSettingControl(DgnImportOptionsWrapper options)
        {
            InitializeComponent();

            // Assigned before InitForm, which reads it.
            m_options = options;

            InitForm();
        }

        protected void InitForm()
        {
            m_SurfaceRadioButtonYes.Checked = m_options.ConvertClosedPolylineToSurface;
            m_SurfaceRadioButtonNo.Checked = !m_options.ConvertClosedPolylineToSurface;

            m_ReadSurfaceMethodRadioButtonTriangulate.Checked = m_options.ReadSurfaceMethod == DgnImportOptionsWrapper.tagReadSurfaceMethod.READ_TRIANGULATE;
            m_ReadSurfaceMethodRadioButtonExplode.Checked = m_options.ReadSurfaceMethod == DgnImportOptionsWrapper.tagReadSurfaceMethod.READ_EXPLODE;
            m_ReadSurfaceMethodRadioButtonTriangulateAndExplode.Checked = m_options.ReadSurfaceMethod == DgnImportOptionsWrapper.tagReadSurfaceMethod.READ_TRIANGULATE_AND_EXPLODE;

            m_chkIncludeRuleElement.Checked = m_options.IncludeRuleElement;

            // Called directly so the checkbox's enabled state is set even when no Checked value
            // changed and so no CheckedChanged event fired.
            OnReadSurfaceMethodChanged( null, EventArgs.Empty );
        }

        public void UpdateToOptions()
        {
            m_options.ConvertClosedPolylineToSurface = m_SurfaceRadioButtonYes.Checked;

            // If no method button is checked, as when the stored method matched none of the three,
            // the else branch stores READ_TRIANGULATE_AND_EXPLODE.
            if( m_ReadSurfaceMethodRadioButtonTriangulate.Checked )
                m_options.ReadSurfaceMethod = DgnImportOptionsWrapper.tagReadSurfaceMethod.READ_TRIANGULATE;

            else if( m_ReadSurfaceMethodRadioButtonExplode.Checked )
                m_options.ReadSurfaceMethod = DgnImportOptionsWrapper.tagReadSurfaceMethod.READ_EXPLODE;

            else
                m_options.ReadSurfaceMethod = DgnImportOptionsWrapper.tagReadSurfaceMethod.READ_TRIANGULATE_AND_EXPLODE;

            // Written even when the checkbox is disabled, so a disabled checkbox still passes on
            // its last Checked value.
            m_options.IncludeRuleElement = m_chkIncludeRuleElement.Checked;
        }

        private void OnReadSurfaceMethodChanged(object sender, EventArgs e)
        {
            if (m_ReadSurfaceMethodRadioButtonExplode.Checked || m_ReadSurfaceMethodRadioButtonTriangulateAndExplode.Checked)
            {
                m_chkIncludeRuleElement.Enabled = true;
            }
            else
            {
                m_chkIncludeRuleElement.Enabled = false;
            }
        }
    }
}
