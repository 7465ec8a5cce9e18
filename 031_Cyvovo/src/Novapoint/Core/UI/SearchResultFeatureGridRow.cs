/*
 * Shows one search-result feature as a grid row in a location grid. The row draws its own icon and
 * text, and when double-clicked it turns the feature into location shapes on the query controller.
 * ApplyRow stops if the controller is read-only. Otherwise it splits the feature into ref-link
 * sections and adds each one inside a BeginUpdate/EndUpdate pair, or adds the whole feature as a
 * single shape when there are no sections.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Divelements.SandGrid;
using Divelements.SandGrid.Rendering;
using log4net;
using Cyvovo.Core.Selection;
using Cyvovo.Novapoint.Core.UI.Properties;

namespace Cyvovo.Novapoint.Core.UI
{
    internal class SearchResultFeatureGridRow : QueryGridRowBase
    {
        #region Fields

        /// <summary>
        /// Logger named after this class, kept per instance.
        /// </summary>
        private readonly ILog m_Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private static System.Drawing.Image m_FeatureIconDefault;

        #endregion

        #region Constructors

        public SearchResultFeatureGridRow(ModelQuerySetup setup, QuadriFeatureItem featureItem)
            : base(setup)
        {
            if (featureItem == null) throw new ArgumentNullException("featureItem");

            FeatureItem = featureItem;
        }

        #endregion

        #region Methods

        /// <inheritdoc/>
        public override void ApplyFilter(string filterText, GridColumn groupColumn, bool showEmptyRows)
        {
        }

        /// <summary>
        /// Gets the controller through the row's setup, then adds location shapes, or only logs and
        /// returns when the controller is read-only.
        /// </summary>
        public void ApplyRow()
        {
            QueryControllerBase queryController = Setup.GridSetup.QueryController;

            if (queryController.ReadOnly)
            {
                m_Log.Info($"{nameof(ApplyRow)} aborted due to read-only Query Controller");
                return;
            }

            var sections = QuadriLocationRefLinkSection.CreateMultipleFromFeature(FeatureItem);
            m_Log.Debug($"Creating ref link sections from feature '{FeatureItem}': {sections.Count} Sections");
            if (sections.Count > 0)
            {
                // Groups the per-section additions between BeginUpdate and EndUpdate. The finally
                // block makes sure EndUpdate runs even if one of the additions throws.
                queryController.BeginUpdate();
                try
                {
                    foreach (QuadriLocationRefLinkSection section in sections)
                    {
                        queryController.AddLocationShape(section);
                    }
                }
                finally
                {
                    queryController.EndUpdate();
                }
            }
            else
            {
                // A feature that yields no ref-link sections is still added, as one shape for the
                // whole feature.
                queryController.AddLocationShape(new QuadriLocationFeatureShape(FeatureItem));
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            ApplyRow();
        }

        #endregion

        #region Properties

        /// <inheritdoc/>
        public override bool AllowEditing
        {
            get => false;
            // Any attempt to turn editing on is ignored, so the row is never editable.
            set { }
        }

        public QuadriFeatureItem FeatureItem { get; }

        /// <summary>
        /// Throws InvalidCastException unless the setup's grid setup is a LocationGridSetup.
        /// </summary>
        private LocationGridSetup GridSetup => (LocationGridSetup)Setup.GridSetup;

        #endregion

        /// <summary>
        /// Draws over the full row bounds, not per column: a 16x16 icon and the feature text in the
        /// first text format. For example, with bounds X=0 and Height=20, the icon sits at X=4 with
        /// Y offset (20-16)/2=2, and the text starts at X=24.
        /// </summary>
        protected override void DrawRowForeground(RenderingContext context, System.Drawing.Rectangle bounds, GridColumn[] columns, TextFormattingInformation[] textFormats)
        {
            System.Drawing.Rectangle textBounds = bounds;
            textBounds.X += 24;
            textBounds.Width -= 24;

            System.Drawing.Rectangle imageBounds = bounds;
            imageBounds.X += 4;
            imageBounds.Y += (imageBounds.Height - 16) / 2;
            imageBounds.Height = 16;
            imageBounds.Width = 16;

            System.Drawing.Color textColor = System.Drawing.SystemColors.WindowText;

            context.Graphics.DrawImage(FeatureIconDefault, imageBounds);

            IndependentText.DrawText(context.Graphics, FeatureItem.ToString(), context.Font, textBounds, textFormats[0], textColor);
        }

        /// <inheritdoc />
        protected override System.Drawing.Image GetCellImage(GridColumn column)
        {
            // Only the shape column shows the feature icon, and all other columns fall back to the
            // base image.
            if (column != GridSetup.ColumnShape) return base.GetCellImage(column);
            return FeatureIconDefault;
        }

        /// <summary>
        /// Get the default icon for locations
        /// </summary>
        private static System.Drawing.Image FeatureIconDefault
        {
            get { return m_FeatureIconDefault ?? (m_FeatureIconDefault = ConfigurationResources.feature_instance_16); }
        }
    }
}
