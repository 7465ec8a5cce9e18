/*
 * Embeds a geodetic parameter selector control in an options panel bound to the application's
 * default settings, as the compound panel does. Unlike that panel, it leaves the control's
 * GeodeticParameterType unset, so the control keeps its default type. Startup and reset refresh
 * the control through UpdateUI, and applying settings calls SaveOptions before the base class
 * update.
 */
using System.ComponentModel;
using Cyvovo.Novapoint.Core.UI;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Quadri.GeodeticParameters;
using Cyvovo.Core;
using Cyvovo.Core.IO.Quadri.ConversionFileHandler;

namespace Cyvovo.Beldalio.Core.UI
{
    public class GeodeticProjectedParametersSelectorOptionPanel : Cyvovo.Core.UI.OptionsPanel
    {
        private System.ComponentModel.IContainer components;
        private GeodeticParametersSelectorUserControl geodeticParametersSelectorUserControl1;

        /// <summary>
        /// Применяется для установки единиц линейных измерений и типа проекции
        /// в панели Options
        /// </summary>
        public GeodeticProjectedParametersSelectorOptionPanel()
            : base(Cyvovo.Novapoint.Properties.Settings.Default)
        {
            // InitializeComponent sets literal header and menu texts. The resource values assigned
            // just after it replace them, so the constructor's values are what the panel shows.
            InitializeComponent();
            this.PopUpCandidate = true;
            this.ProxyDescription = Cyvovo.Novapoint.Properties.Resources.GeodeticProjectedParametersSelectorOptionPanel_Description;
            this.HeaderText = Cyvovo.Novapoint.Properties.Resources.GeodeticProjectedParametersSelectorOptionPanel_HeaderText;
            this.MenuText = Cyvovo.Novapoint.Properties.Resources.OptionsCategory_SpatialReferenceSystem;
        }

        /// <summary>
        /// Отображает параметры запуска
        /// </summary>
        /// <returns></returns>
        public override bool StartupInit()
        {
            // The control is refreshed from the stored options before the base startup logic runs,
            // and the base result is passed back to the caller.
            geodeticParametersSelectorUserControl1.UpdateUI();

            return base.StartupInit();
        }

        /// <summary>
        /// Сбрасывает настройки
        /// </summary>
        /// <returns></returns>
        public override bool Reset()
        {
            // Reset redraws the control from the stored options and then runs the base reset.
            geodeticParametersSelectorUserControl1.UpdateUI();

            return base.Reset();
        }

        /// <summary>
        /// Обновляет настройки
        /// </summary>
        /// <returns></returns>
        public override bool UpdateAppSettings()
        {
            // The order matters: the control writes its selection before the base update runs and
            // decides the return value.
            geodeticParametersSelectorUserControl1.SaveOptions();
            return base.UpdateAppSettings();
        }

        protected override void Dispose(bool disposing)
        {
            // Child controls, including the selector, are released by the base Dispose. The
            // components container is disposed only on a managed dispose and when it is non-null.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Cyvovo.Beldalio.Core.UI.GeodeticProjectedParametersSelectorOptionPanel));
            this.SuspendLayout();
            this.geodeticParametersSelectorUserControl1 = new GeodeticParametersSelectorUserControl();
            // 
            // geodeticParametersSelectorUserControl1
            // 
            this.geodeticParametersSelectorUserControl1.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.geodeticParametersSelectorUserControl1, "geodeticParametersSelectorUserControl1");
            this.geodeticParametersSelectorUserControl1.Name = "geodeticParametersSelectorUserControl1";
            // 
            // GeodeticProjectedParametersSelectorOptionPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.geodeticParametersSelectorUserControl1);
            this.HeaderText = "Projected CRS";
            this.MenuText = "Spatial reference system";
            this.Name = "GeodeticProjectedParametersSelectorOptionPanel";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        #endregion
    }
}
