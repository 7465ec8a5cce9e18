/*
 * Grid row for a free-shape location that cannot be edited and shows a temporary boundary overlay
 * in the model while the row is hot. The overlay is created on the first hot change, added to the
 * model's temporary objects, and then switched on and off by later hot changes. Invalidating or
 * releasing the row removes and disposes the overlay, so the next hot state builds a new one.
 */
using System;
using Cyvovo.Core.Model;
using Cyvovo.Novapoint.Core.UI.Properties;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.UI;

namespace Cyvovo.Beldalio.Core.UI
{
    /// <summary>
    /// Grid Row for QuadriLocationFreeShape
    /// </summary>
    internal sealed class FreeShapeGridRow : LocationGridRowBase
    {
        /// <summary>
        /// Null means no overlay is currently registered with the model.
        /// </summary>
        private TempBoundaryObject m_BoundaryObj;

        /// <inheritdoc />
        public FreeShapeGridRow(ModelQuerySetup setup, QuadriLocationFreeShape freeShape) : base(setup, freeShape)
        {
        }

        /// <inheritdoc />
        public new QuadriLocationFreeShape Shape => (QuadriLocationFreeShape)base.Shape;

        /// <inheritdoc />
        public override object Description => $"{TypeText} {Index + 1}";

        /// <inheritdoc />
        public override string TypeText => Resources.LocationShapeTypeFree;

        /// <inheritdoc />
        public override bool AllowEditing { get => false; set { /* Do nothing */ } }

        /// <inheritdoc />
        public override void ApplyFilter(string filterText, Divelements.SandGrid.GridColumn groupColumn, bool showEmptyRows)
        {
            // A null or empty filter keeps the row visible; otherwise only the type text is
            // matched, case-sensitively.
            var containsFilterText = string.IsNullOrEmpty(filterText) || TypeText.Contains(filterText);
            SetFilteredOut(!containsFilterText);
        }

        #region Overrides

        /// <inheritdoc />
        public override void InvalidateShapeVisualization()
        {
            base.InvalidateShapeVisualization();
            // Dropping the overlay here makes the next hot state rebuild it from the current shape
            // points.
            ReleaseTempObject();
        }

        #endregion
        
        protected override void OnHotChanged()
        {
            base.OnHotChanged();

            if (Hot)
            {
                // Fewer than three points cannot outline an area, so no overlay is made.
                if (Shape?.Shape == null || Shape.Shape.Count < 3)
                {
                    return;
                }

                if (m_BoundaryObj == null)
                {
                    // It is created disabled and enabled just below, so both the first and later
                    // hot changes enable it the same way.
                    m_BoundaryObj = new TempBoundaryObject(Setup.Model, Shape.Shape) { Enabled = false };
                    Setup.Model.TemporaryObjects.AddTemporaryObject(m_BoundaryObj);
                }

                m_BoundaryObj.Enabled = true;
            }
            else if (m_BoundaryObj != null)
            {
                m_BoundaryObj.Enabled = false;
            }
        }

        /// <inheritdoc />
        protected override void ReleaseManagedResources()
        {
            base.ReleaseManagedResources();
            ReleaseTempObject();
        }

        /// <summary>
        /// Release the temporary boundary object
        /// </summary>
        private void ReleaseTempObject()
        {
            var model = Setup.Model;

            // When the model is missing or disposed, nothing is removed and the field keeps its
            // object.
            if (m_BoundaryObj != null && model != null && !model.IsDisposed)
            {
                Setup.Model.TemporaryObjects.RemoveTemporaryObject(m_BoundaryObj);
                m_BoundaryObj.Dispose();
                m_BoundaryObj = null;
            }
        }
    }
}
