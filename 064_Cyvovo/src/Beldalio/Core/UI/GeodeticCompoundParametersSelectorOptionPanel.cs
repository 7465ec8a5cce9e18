/*
 * Embeds a geodetic parameter selector control, set to the compound parameter type, in an options
 * panel bound to the application's default settings. Each lifecycle override calls the child
 * control before the base class. Startup and reset refresh the control's display through UpdateUI,
 * and applying settings calls SaveOptions first.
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
    public class GeodeticCompoundParametersSelectorOptionPanel : Cyvovo.Core.UI.OptionsPanel
    {
        private System.ComponentModel.IContainer components;
        private GeodeticParametersSelectorUserControl geodeticParametersSelectorUserControl1;

        /// <summary>
        /// Применяется для установки единиц линейных измерений и типа проекции
        /// в панели Options
        /// </summary>
        public GeodeticCompoundParametersSelectorOptionPanel()
            : base(Cyvovo.Novapoint.Properties.Settings.Default)
        {
            // InitializeComponent must run first: it creates the selector control that every
            // lifecycle override calls.
            InitializeComponent();
            // The header, description and menu texts come from localized resources, so they change
            // with the UI culture.
            this.PopUpCandidate = true;
            this.ProxyDescription = Cyvovo.Novapoint.Properties.Resources.GeodeticCompoundParametersSelectorOptionPanel_Description;
            this.HeaderText = Cyvovo.Novapoint.Properties.Resources.GeodeticCompoundParametersSelectorOptionPanel_HeaderText;
            this.MenuText = Cyvovo.Novapoint.Properties.Resources.OptionsCategory_SpatialReferenceSystem;
        }

        /// <summary>
        /// Отображает параметры запуска
        /// </summary>
        /// <returns></returns>
        public override bool StartupInit()
        {
            // The control is refreshed from the stored options before the base startup logic runs,
            // and the base result is returned unchanged.
            geodeticParametersSelectorUserControl1.UpdateUI();

            return base.StartupInit();
        }

        /// <summary>
        /// Сбрасывает настройки
        /// </summary>
        /// <returns></returns>
        public override bool Reset()
        {
            // Reset only redraws the control from the stored options; the control discards no
            // options of its own here.
            geodeticParametersSelectorUserControl1.UpdateUI();

            return base.Reset();
        }

        /// <summary>
        /// Обновляет настройки
        /// </summary>
        /// <returns></returns>
        public override bool UpdateAppSettings()
        {
            // The control's selection is saved before the base class runs its own update and
            // supplies the return value.
            geodeticParametersSelectorUserControl1.SaveOptions();
            return base.UpdateAppSettings();
        }

        protected override void Dispose(bool disposing)
        {
            // The selector control sits in Controls, which the base Dispose releases; the
            // components container is disposed only on a managed dispose and only if it exists.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Cyvovo.Beldalio.Core.UI.GeodeticCompoundParametersSelectorOptionPanel));
            this.SuspendLayout();
            this.geodeticParametersSelectorUserControl1 = new GeodeticParametersSelectorUserControl();
            // 
            // geodeticParametersSelectorUserControl1
            // 
            this.geodeticParametersSelectorUserControl1.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.geodeticParametersSelectorUserControl1, "geodeticParametersSelectorUserControl1");
            this.geodeticParametersSelectorUserControl1.GeodeticParameterType = Quadri.GeodeticParameters.GeodeticParameterTypes.Compound;
            this.geodeticParametersSelectorUserControl1.Name = "geodeticParametersSelectorUserControl1";
            // 
            // GeodeticCompoundParametersSelectorOptionPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.geodeticParametersSelectorUserControl1);
            this.Name = "GeodeticCompoundParametersSelectorOptionPanel";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

        #endregion
    }
}
